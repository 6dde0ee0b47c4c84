/*
 * Manages the wall of face-down tiles on a two-sided mahjong table. Start builds 72 tile objects
 * across two keyPoint sides, plus a separate Laizipi tile. SetSaiziArr uses the dealer index and
 * two dice to fill PaiIndex with the draw order. The Fapai overloads then hide and remove tiles
 * from the head, the tail or a given position. Head, Tail and UpdateLaiziPos read the same
 * PaiIndex list. Every public action is skipped while the desk is hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeskPai : PaiArr
{
  /// <summary>
  /// Number of columns per side; with two tiles per column, one side holds 18*2 = 36 tiles, which
  /// is why allPaiPos has 36 slots.
  /// </summary>
  private const int cnRowNum = 18;
  private const int cnLayerNum = 2;
  private Majiang Laizipi;
  private List<Majiang> AllPai = new List<Majiang>();
  private Vector3[] allPaiPos = new Vector3[36];
  /// <summary>
  /// Indices into AllPai of the tiles still on the desk, in draw order: entry 0 is drawn from the
  /// head and the last entry from the tail.
  /// </summary>
  private List<int> PaiIndex = new List<int>();
  private bool visible = true;
 

  public Majiang LaiziPi { get { return Laizipi; } }
  public Majiang Head
  {
    get
    {
      if(PaiIndex.Count > 0)
        return AllPai[PaiIndex[0]];
      return null;
    }
  }
  public Majiang Tail
  {
    get
    {
      int leng = PaiIndex.Count;
      if (leng > 0)
      {
        // When the last two entries are consecutive, for example ..., 67, 66, they are the two
        // tiles of one column, and the higher index (67) is taken first; once it is gone, for
        // example ..., 68, 66, the last entry itself is the tail.
        if (leng - 2 > -1 && PaiIndex[leng - 2] - PaiIndex[leng - 1] == 1)
          return AllPai[PaiIndex[leng - 2]];
        return AllPai[PaiIndex[leng - 1]];
      }
      return null;
    }
  }
  private void Start()
  {
    InitAllPos();
    // The outer loop chooses one of the two keyPoint sides, so an AllPai index is side*36 +
    // column*2 + level, and both sides reuse the same 36 local positions.
    for (int layer = 0; layer < cnLayerNum; layer++)
    {
      for (int cow = 0; cow < cnRowNum; cow++)
      {
        for (int row = 0; row < cnLayerNum; row++)
        {
          int idx = cow * cnLayerNum + row;
          Majiang mj = (Instantiate(prefPai) as GameObject).GetComponent<Majiang>();
          mj.SetParent(this.keyPoint[layer]);
          mj.LocalPos = allPaiPos[idx];
          mj.Visible = false;
          AllPai.Add(mj);
        }
      }
    }
    Laizipi = (Instantiate(prefPai) as GameObject).GetComponent<Majiang>();
    Laizipi.SetParent(transform);
    Laizipi.Visible = false;
  }

	private void InitAllPos()
  {
    for (int cow = 0; cow < cnRowNum; cow++)
    {
      for (int layer = 0; layer < cnLayerNum; layer++)
      {
        int idx = cow * cnLayerNum + layer;
        // Level 1 sits one yoffset above level 0, and columns are spaced by xoffset; these offsets
        // come from the base class.
        allPaiPos[idx] = xoffset * cow + yoffset * layer;
        // Adds a small random shift along zoffset, at most 0.03 of it in either direction, so the
        // columns do not line up perfectly.
        allPaiPos[idx] += zoffset * UnityEngine.Random.Range(-1f, 1f)*0.03f;
      }
    }
  }
  public void Init()
  {
    // Only Init sets visible back to true; Show makes the tiles visible but leaves the flag as it
    // is.
    visible = true;
    Laizipi.Visible = false;
    foreach (var it in AllPai){
      it.Visible = false;
    }
  }
  public void Hide()
  {
    visible = false;
    Laizipi.Visible = false;
    foreach (var it in AllPai){
      it.Visible = false;
    }
  }
  public void Show()
  {
    foreach (var it in AllPai){
      it.Visible = true;
    }
  }
  public void ReConncet(byte zhuangIdx, byte[] saizi, int leftpai, int ganpai, byte pizi)
  {
    Hide();
  }

  public void Fapai(int num, bool ishead)
  {
    // While hidden, nothing is removed, so PaiIndex stays as it was.
    if (!visible)
    {
      return;
    }
    if (ishead)
    {
      // If fewer than num tiles remain, the call removes nothing at all, rather than removing only
      // part of them.
      if (PaiIndex.Count >= num)
      {
        for (int i = 0; i < num; i++)
        {
          AllPai[PaiIndex[0]].Visible = false;
          PaiIndex.RemoveAt(0);
        }
      }
    }
    else
    {
      if (PaiIndex.Count >= num)
      {
        for (int i = 0; i < num; i++)
        {
          int leng = PaiIndex.Count;
          // Uses the same column-pair rule as Tail, so each removal takes exactly the tile that
          // Tail would return.
          if (leng - 2 > -1 && PaiIndex[leng - 2] - PaiIndex[leng - 1] == 1)
          {
            AllPai[PaiIndex[leng - 2]].Visible = false;
            PaiIndex.RemoveAt(leng - 2);
          }
          else
          {
            AllPai[PaiIndex[leng - 1]].Visible = false;
            PaiIndex.RemoveAt(leng - 1);
          }
        }
      }
    }
  }
  public void Fapai(int indx)
  {
    if(!visible)
    {
      return;
    }
    // indx is a position in the current draw order, not an AllPai index; an index out of range is
    // ignored.
    if (PaiIndex.Count > indx)
    {
        AllPai[PaiIndex[indx]].Visible = false;
        PaiIndex.RemoveAt(indx);
    }
  }

  public void SetSaiziArr(byte zhuangIdx, byte[] saizi)
  {
    if (!visible)
    {
      return;
    }
    PaiIndex.Clear();
    byte saizie = 0;
    byte minidx = 7;
    saizie = (byte)(saizi[0] + saizi[1]);
    if (minidx > saizi[0])
      minidx = saizi[0];
    if (minidx > saizi[1])
      minidx = saizi[1];
    // Example: dealer 0 with dice 3 and 5 gives sum 8, so the side is (0+8-1)%2 = 1. The smaller
    // die is 3, so pos is 14 and startidx is 36+28+1 = 65.
    int palyeridx = (zhuangIdx + saizie - 1) % 2;
    int pos = 17 - minidx;
    int startidx = palyeridx * cnRowNum * cnLayerNum + pos * cnLayerNum + 1;
    // The list runs from startidx down to 0, then wraps from 71 down to startidx+1, so all 72
    // tiles are listed once. In the example the order is 65..0 then 71..66.
    for (int i = startidx; i > -1; i--)
      PaiIndex.Add(i);
    for (int i = 72 - 1; i > startidx; i--)
      PaiIndex.Add(i);
  }

  public void UpdateLaiziPos(bool playanim)
  {
    if (!visible)
    {
      return;
    }
    if (PaiIndex.Count > 0)
    {
      int leng = PaiIndex.Count;
      // The marker is moved only when at least two tiles remain.
      if (leng - 2 > -1)
      {
        if (PaiIndex[leng - 2] - PaiIndex[leng - 1] == 1)
        {
          Transform tl = Tail.transform;
          LaiziPi.transform.position = tl.position;
          LaiziPi.transform.rotation = tl.rotation;
          if (playanim)
          {
            Tail.PlayAni(MjAni.mjNextAni, true);
          }
          else
          {
            Tail.PlayAni(MjAni.mjNextAni, false);
          }

        }
        else
        {
          // Here the upper tile of the last column is already gone, so the marker takes the pose
          // of index last+1, the slot that tile left.
          Transform tl = AllPai[PaiIndex[leng - 1] + 1].transform;
          LaiziPi.transform.position = tl.position;
          LaiziPi.transform.rotation = tl.rotation;
        }
      }
    }
  }
  public void SetLeftPai(List<byte> DeskPai)
  {
    if (!visible)
    {
      return;
    }
    StartCoroutine(FenLeftPai(DeskPai));
  }
  private IEnumerator FenLeftPai(List<byte> DeskPai)
  {
    int leng = PaiIndex.Count;
    // Assigns one value per frame, in draw order; the list passed in needs at least as many
    // entries as PaiIndex.
    for (int i = 0; i < leng; i++)
    {
      AllPai[PaiIndex[i]].PaiVal = DeskPai[i];
      yield return 1;
    }
  }
  public void FindPaiChangecol(byte val)
  {
    if (!visible)
    {
      return;
    }
    if (Laizipi.PaiVal == val)
      PaiArr.ChangeColor(Laizipi, MjColor.select);
  }
}
