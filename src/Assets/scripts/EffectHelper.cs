/*
 * Shows short-lived visual effects from reusable pools. There is one object list per effect kind,
 * and each list grows on demand through ResHelper. An operation effect is attached to the acting
 * player's key point and hidden again after 1.5 seconds. The separate current-discard marker stays
 * on until it is hidden explicitly.
 */
using UnityEngine;
using System.Collections;
using SevenZip.Compression.LZMA;
using System.Collections.Generic;

public class EffectHelper : MonoBehaviour
{
  [SerializeField]
  private Transform[] KeyPoint;
  private GameObject dachuEffect;
  private Dictionary<EffectNameIndex, List<GameObject>> dicAlleff = new Dictionary<EffectNameIndex, List<GameObject>>();
  private static EffectHelper self = null;
  /// <summary>
  /// Holds the first instance that ran Awake; a later instance does not replace it.
  /// </summary>
  public static EffectHelper Self { get { return self; } }
  private void Awake()
  {
    if (self == null)
    {
      self = this;
    }
    // Creates an empty pool for each of the enum values 0 to 10, so GetEffect can index dicAlleff
    // directly.
    for(int idx = 0 ; idx < 11;idx++)
    {
      dicAlleff.Add((EffectNameIndex)idx, new List<GameObject>());
    }
  }
  public void ShowOperEffect(byte playerIndex, PaiOper oper)
  {
    EffectNameIndex eff = EffectNameIndex.None;
    switch (oper)
    {
      case PaiOper.OPER_CHI_L: 
      case PaiOper.OPER_CHI_M:
      case PaiOper.OPER_CHI_R:
        eff =  EffectNameIndex.Chi; 
        break;
      case PaiOper.OPER_PENG: eff = EffectNameIndex.Peng; break;
      case PaiOper.OPER_MGANG: 
      case PaiOper.OPER_BGANG: 
      case PaiOper.OPER_AGANG:
      case PaiOper.OPER_PIZI:
      case PaiOper.OPER_LAIZIG:
        eff = EffectNameIndex.Gang;
        break;
      case PaiOper.OPER_BUHUA: eff = EffectNameIndex.Hua; break;
      case PaiOper.OPER_TING: eff = EffectNameIndex.Ting; break;
      case PaiOper.OPER_JIABEI: eff = EffectNameIndex.Jiabei; break;
      case PaiOper.OPER_HU: eff = EffectNameIndex.Hu; break;
      case PaiOper.OPER_ZHAHU: break;
      case PaiOper.OPER_HAIDILAO: break;
      case PaiOper.OPER_NULL: default: break;
    }
    if(eff != EffectNameIndex.None)
    {
      var go = GetEffect(eff);
      if(go != null)
      {        
        go.SetActive(true);
        Transform tl = go.transform;
        tl.parent = this.KeyPoint[playerIndex];
        tl.localPosition = Vector3.zero;
        tl.localRotation = Quaternion.identity;
        // Hiding the object returns it to its pool, because GetEffect reuses any inactive object.
        StartCoroutine(laterHide(go, 1.5f));        
      }
    }
  }
  private IEnumerator laterHide(GameObject obj,float time){
    yield return new WaitForSeconds(time);
    obj.SetActive(false);
  }
  private GameObject GetEffect(EffectNameIndex idx)
  {
    GameObject go = null;
    // Picks the last inactive object in the list. The object is not activated here, so a caller
    // must call SetActive(true) before the next GetEffect, or the same object would be handed out
    // twice.
    foreach(var it in dicAlleff[idx]){
      if(!it.activeSelf) go = it;
    }
    if(go == null){
      go = ResHelper.Self.GetEffect(idx);
      // Objects are added to a pool but never removed from it. A null from ResHelper is returned
      // as null, with nothing added.
      if(go != null) dicAlleff[idx].Add(go);
    }
    return go;
  }
  public void ShowCurrDachu(Transform trans)
  {
    if(dachuEffect == null){
      // The marker is drawn from the CurrPai pool only once and is then reused; it stays active
      // until HideCurrDachu, so the pool will not hand it out elsewhere meanwhile.
      dachuEffect = GetEffect(EffectNameIndex.CurrPai);
    }    
    dachuEffect.SetActive(true);
    Transform tl = dachuEffect.transform;
    tl.parent = trans;
    tl.localPosition = Vector3.zero;
    tl.localScale = new Vector3(1,1,1);
    tl.localRotation = Quaternion.identity;
  }
  public void HideCurrDachu()
  {
    if(dachuEffect != null){
      dachuEffect.SetActive(false);
    }
  }
  public void ShowEffect(EffectNameIndex eff, Transform trans, float time)
  {
    // A time of zero or less shows nothing. Only the world position is copied; the effect is not
    // parented to trans.
    if(time > 0f){
      var go = GetEffect(eff);
      if(go != null){
        go.transform.position = trans.position;
        go.SetActive(true);
        StartCoroutine(laterHide(go, time));
      }
    }
  }
}
