using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandsPai : PaiArr
{
    public event MjClick eventsHandsPai;
    public bool CanChupai { get; set; }
    public void Init() { }
    public void ReConncet(byte[] a0, List<byte> a1, byte a2) { }
    public void SetPlayerHandsPai(byte a0, List<byte> a1) { }
    public void SetLeftPai(List<byte> a0) { }
    public void SetLeftPai(List<byte>[] a0, byte a1) { }
    public void SortHandsPai(byte a0, bool a1) { }
    public void Setroundtrun(bool a0, bool a1) { }
    public void OpenEvents(bool a0) { }
    public void tingpai(byte a0, bool a1) { }
    public void ActiveOperPai(byte a0, PaiOper a1) { }
    public void LockOperPai(PlayerOper a0) { }
    public void HideOperPai(byte a0, PaiOper a1, byte a2) { }
    public void Qipai(byte a0, PaiOper a1, byte a2) { }
    public void Chupai(byte a0, byte a1) { }
    public void Fapai(byte a0, int a1, int a2) { }
    public void Fapai(byte a0, int a1) { }
    public void To3DD(byte a0) { }
    public void SetLaiziFlg(byte a0) { }
    public void PlayerHuAni(byte a0, byte a1) { }
    public void PlayDaoPaiAnim(int a0) { }
    public Majiang GetLookAtPai() { throw new System.NotImplementedException(); }
    public Majiang GetHupaiLookAt(byte a0) { throw new System.NotImplementedException(); }
    public Majiang GetMyHandRandomPai() { throw new System.NotImplementedException(); }
    public void FindPaiChangecol(List<Majiang> a0, byte a1) { }
    public List<byte> GetPlayerPai(byte a0) { throw new System.NotImplementedException(); }
    public void djtingpai(sbyte[] a0) { }
}
