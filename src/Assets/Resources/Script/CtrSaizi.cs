/*
 * Rolls two dice: each starts spun, tweens over time seconds to the rotation that puts its value
 * face up, and both are hidden one second after the tween ends.
 */
using System.Collections;
using UnityEngine;

//两个骰子
public class CtrSaizi : MonoBehaviour
{
    [SerializeField]
    private Transform[] saizi = new Transform[2];
    //点数 1..6 朝上时的角度
    private static readonly Vector3[] faceRot = { new Vector3(0, 0, 0), new Vector3(-90, 0, 0), new Vector3(0, 0, 90),
        new Vector3(0, 0, -90), new Vector3(90, 0, 0), new Vector3(180, 0, 0) };

    //丢骰子: 转 time 秒, 停在点数上, 过一秒隐藏
    public void Play(byte s0, byte s1, float time)
    {
        StartCoroutine(play(new byte[] { s0, s1 }, time));
    }

    private IEnumerator play(byte[] val, float time)
    {
        for (int i = 0; i < 2; i++)
        {
            saizi[i].gameObject.SetActive(true);
            saizi[i].localRotation = Quaternion.Euler(720, 720, 0);
            // val must be 1..6 because faceRot is indexed by val − 1; a roll of 3 uses faceRot[2].
            TweenRotation.Begin(saizi[i].gameObject, time, Quaternion.Euler(faceRot[val[i] - 1]));
        }
        yield return new WaitForSeconds(time + 1f);
        for (int i = 0; i < 2; i++) saizi[i].gameObject.SetActive(false);
    }
}
