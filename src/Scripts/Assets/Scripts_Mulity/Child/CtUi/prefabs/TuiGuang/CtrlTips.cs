/*
 * Frame that owns the friend, chat, gift, map-tip and email sub-panels and routes server replies
 * to them. Init registers handlers on OperWWW: chat replies are dispatched by operation code, with
 * 5 going to ChatTip, 2 for add, 3 for delete, 6 for uid lookup into AddUid, and 10 opening the
 * email panel on success. Gift replies store the gift list and refresh the info panel. The Show
 * methods record the currently selected friend or map entry in the temp fields, and listIdx
 * records which of them is current. Most panel-opening methods call CloseAll first, so only one
 * sub-panel is open at a time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class CtrlTips : UIFrmBase
{
    private static CtrlTips self = null;
    [SerializeField]
    InfoTip myInfoTip;
    [SerializeField]
    ChatTip myChatTip;
    [SerializeField]
    Confirm myConfirm;
    [SerializeField]
    AddUid myadduid;
    [SerializeField]
    LeiDaUp myLeiDaUp;
    [SerializeField]
    Gift myGift;
    [SerializeField]
    Caishen myCaishen;
    [SerializeField]
    Email myEmail;
    [SerializeField]
    MsgTip myMsgTip;
    [SerializeField]
    GiftTip myGiftTip;
    [SerializeField]
    QPSTip myQPSTip;
    [SerializeField]
    HDTip myHDTip;
    /// <summary>
    /// The selected friend; ShowMsg, ShowConfirm(0) and ShowGift read it, so
    /// ShowInfo(MyFriendStore) must run before them.
    /// </summary>
    MyFriendStore tempval = null;
    MyLBSFrind tempLBSval = null;
    MyLBSFrind tempQPSval = null;
    MyLBSFrind tempHDval = null;
    gameid tempGameval = null;
    [SerializeField]
    LbsbtnActivity myFBHD;
    [SerializeField]
    FBQPSVIP myFBQPS;
    /// <summary>
    /// 开关信息
    /// </summary>
    int listIdx = 0;
    /// <summary>
    /// 礼物列表
    /// </summary>
    List<giftrec> giftval;

    /// <summary>
    /// Recipient for SendGift, set by ShowGift or ShowGift_List; it stays empty until one of them
    /// runs.
    /// </summary>
    string Gift_List_uid = string.Empty;
    string Gift_List_nick = string.Empty;
    public static CtrlTips Self
    {
        get { return CtrlTips.self; }
    }
    protected override void Init()
    {
        base.Init();

        if (self == null)
        {
            self = this;
        }

        // Registered once per Init, with no matching removal shown here.
        OperWWW.Self.event_mygetgiftoper += new MyGetGiftOper(Self_event_mygetgiftoper);
        OperWWW.Self.event_mychatoper += Self_event_mychatoper;
        objSelf.SetActive(true);
        // CloseAll also closes MyFriendPanel.Self, so that panel must already exist when Init
        // runs.
        CtrlTips.Self.CloseAll();
        CloseTip();
        // Height over width near 0.75, as with 768 / 1024 on 4:3 screens, shrinks the frame to
        // 0.8; AniTime serves as the tolerance.
        float buili = (float)normalScreenHeight / normalScreenWidth;
        if (Math.Abs(buili - 0.75f) < AniTime)
        {
            objSelf.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        base.Show();
    }


    public void CloseSelf()
    {
        CloseAll();
        Hide();
    }

    /// <summary>
    /// 推广聊天
    /// </summary>
    /// <param name="jsontext"></param>
    /// <param name="oper"></param>
    void Self_event_mychatoper(string jsontext,int oper,string fuid,string sms)
    {
        if (oper == 5)
        {
            // Operation 5 is handled by the chat panel, which checks the sender itself.
            myChatTip.ResoloveJson(jsontext, oper,fuid,sms);
        }
        else if (oper == 2) //加好友
        {
            BaseJsonObj obj = null;
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception )
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissConnaction);
                return;
            }
            // result "0" is success; both add and delete then refresh the friend list through
            // MyFriendPanel.Self.Show(0).
            if (obj.result == "0")//添加好友成功
            {
                UIManage.Self.ShowAllSuccesTips(obj.msg,5);
                MyFriendPanel.Self.Show(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, obj.msg);
            }
        }
        else if (oper == 3) //删除好友
        {
            BaseJsonObj obj = null;
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception )
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissConnaction);
                return;
            }
            if (obj.result == "0")//删除好友成功
            {
                UIManage.Self.ShowAllSuccesTips(obj.msg,5);
                MyFriendPanel.Self.Show(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, obj.msg);
            }
        }
        else if (oper == 6)//获取玩家信息验证
        {
            jdUidinfor obj = null;
            try
            {
                obj = JsonMapper.ToObject<jdUidinfor>(jsontext);
            }
            catch (Exception e)
            {
                // On a parse failure, the exception text goes into the third argument, the one
                // used for the nick on success.
                myadduid.setinfo(string.Empty, string.Empty, e.ToString(), string.Empty);
                return;
            }
            if (obj.result == "0")
            {
                if (obj.arr8 != null)
                {
                    string newhead = string.Empty;
                    if (obj.arr8[0].headindx != null)
                    {
                        // A head index above zero builds the name "uid_index", so uid "123" with
                        // index "4" gives "123_4"; zero or less keeps it empty.
                        if (int.Parse(obj.arr8[0].headindx) >0)
                        {
                            newhead = obj.arr8[0].uid + "_" + obj.arr8[0].headindx; 
                        }
                    }
                    myadduid.setinfo(obj.arr8[0].head, newhead, obj.arr8[0].nick, obj.arr8[0].uid);
                }
                else
                {
                    myadduid.setinfo(string.Empty, string.Empty, obj.msg, string.Empty);
                }
            }
            else
            {
                myadduid.setinfo(string.Empty, string.Empty, obj.msg, string.Empty);
            }
        }
        else if (oper == 10)//发送消息
        {
            BaseJsonObj obj = null;
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception )
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissConnaction);
                return;
            }
            if (obj.result == "0")//发送消息成功
            {
                UIManage.Self.ShowAllSuccesTips(obj.msg,5);
                self.ShowEmail(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, obj.msg);
            }
        }
    }
    /// <summary>
    /// 好友礼物返回
    /// </summary>
    /// <param name="eventid"></param>
    /// <param name="ret"></param>
    /// <param name="desc"></param>
    /// <param name="val"></param>
    void Self_event_mygetgiftoper(int eventid, int ret, string desc, List<giftrec> val)
    {
        if (eventid == 2)
        {
            // Both outcomes store the gift list and redraw, so ret does not change the result; the
            // lock is cleared either way.
            UiFrmNewLBS.isLock = false;
            if (ret == 1)
            {
                giftval = val;
                ShowInfo();
            }
            else
            {
                giftval = val;
                ShowInfo();
            }
        }
    }
    public void ShowInfo(MyFriendStore val)
    {
        this.tempval = val;
        this.listIdx = 0;
    }
    public void ShowLBSInfo(MyLBSFrind val)
    {
        tempLBSval = val;
        listIdx = 1;
    }

    public void ShowQPSInfo(MyLBSFrind val)
    {
		this.tempQPSval = val;
        this.listIdx = 2;
        // Converts the entry's coordinates to map position using the player's own position, the
        // map scale and the screen width, then marks it with its distance.
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
        MapItems.Self.ShowPos(val.posV2,val.distance);
        myQPSTip.show(val);
    }
    public void ShowHDInfo(MyLBSFrind val)
    {
        this.tempHDval = val;
        this.listIdx = 3;
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
        MapItems.Self.ShowPos(val.posV2, val.distance);
        myHDTip.show(val);
    }
    public void ShowGameInfo(gameitem val)
    {
        tempGameval = val.item;
        this.listIdx = 4;
        Player player = Desk.Players[0];

        // Only Android is handled; a null raw class pointer means the class was not found, and the
        // method returns.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jo = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jo.GetRawClass().ToInt32() == 0)
                {
                    return;
                }
                try
                {
                    // Skips the call when the selected game is the one the player is already in; a
                    // non-numeric id throws and is logged.
                    if (Desk.Players[0].Gameid != int.Parse(tempGameval.id))
                    {
                        jo.CallStatic("get_Game", player.Uid.ToString(), player.sp.ToString(), tempGameval.id, player.Userid,player.pwdMd5);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }
    }
    void ShowInfo()
    {
        // listIdx 0 shows the friend and 1 shows the nearby entry; other values show nothing.
        if (listIdx == 0 && tempval != null)
        {
            myInfoTip.Showinfo(tempval,giftval);

        }
        else if (listIdx == 1 && tempLBSval != null)
        {
            myInfoTip.ShowLBSinfo(tempLBSval, giftval);
        }
    }

    public void ShowMsg()
    {
        myChatTip.Show(tempval);
    }

    public void ShowConfirm(int idx)
    {
        // idx 0 deletes the stored friend; any other value adds the stored nearby entry.
        if (idx == 0)
        {
            myConfirm.Show(tempval.uid, 0,tempval.nick);
        }
        else
        {
            myConfirm.Show(tempLBSval.uid, 1,tempLBSval.nick);
        }
    }
    public void ShowConfirm(string uid,string nick)
    {
        myConfirm.Show(uid, 1,nick);
    }

    public void ShowAddUid()
    {
        CloseAll();
        myadduid.Show();
    }

    public void ShowFbHd(int idx)
    {
        CloseAll();
        myFBHD.show(idx);
    }
    public void ShowQPSfb(int idx)
    {
        CloseAll();
        myFBQPS.show(idx);
    }

    /// <summary>
    /// 手动推广
    /// </summary>
    /// <param name="msg"></param>
    public void btnPromotional(string msg, string failuretime)
    {
        if (msg != string.Empty)
        {
            // Prefixes the sender's nick with the field separator; an empty message sends nothing.
            msg = Desk.Players[0].Nick + "υσξ" + msg;
            LBSOper.Self.lbsDateOper(1, msg,failuretime);
        }
    }
    public void ShowLeidaUp(int idx)
    {
        CloseAll();
        myLeiDaUp.Show(idx);
    }
    public void ShowLeidaUpTo1()
    {
        CloseAll();
        myLeiDaUp.Show(1);
    }
    public void ShowGift()
    {
        CloseAll();
        myGift.Show(false,tempval.nick);
        Gift_List_uid = tempval.uid;
        Gift_List_nick = tempval.nick;
    }
    public void ShowGift_List(string uid,string nick)
    {
        CloseAll();
        myGift.Show(true,nick);
        Gift_List_uid = uid;
        Gift_List_nick = nick; 
    }

    /// &=>送从礼物列表送出的礼物
    public void SendGift_List(ItemSrc val)
    {
        SendGift(val);
    }
    public void SendGift(ItemSrc val)
    {
        if (!UiFrmNewLBS.isLock)
        {
            // A gift already in the bag is sent directly; otherwise it has to be bought or sent as
            // a paid hidden gift.
            ItemSrc i = Desk.Players[0].Bag.FindItem(val.Srcid);
            if (i != null && i.Count > 0)
            {
                OperWWW.Self.get_send_giftOper(5, i,Gift_List_uid,Gift_List_nick);
            }
            else
            {
                ShopItem shopitem = ShopConfig.GetShopItemByID(val.Srcid);
                if (shopitem != null)
                {
                    // Items that are not type 4 open the buy dialog, using the coin-type-0 listing
                    // for the same id when there is one.
                    if (shopitem.ShopType != 4)
                    {
                        ShopItem physical = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 0, val.Srcid); 
                        if (physical == null)
                        {
                            UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopitem);
                        }
                        else
                        {
                            UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(physical); 
                        }
                    }
                    else if (shopitem.CoinType == 0)
                    {
                        if (Desk.Players[0].m_Coin0 < shopitem.CoinVal)
                        {
                            UIManage.Self.ShowChongzhi(); 
                        }
                        else
                        {
                            OperWWW.Self.Send_HiddenGift(5, shopitem, Gift_List_uid, Gift_List_nick);
                        }
                    }
                    else if (shopitem.CoinType == 1)
                    {
                        if (Desk.Players[0].m_Coin1 < shopitem.CoinVal)
                        {
                            UIManage.Self.ShowChongzhi();
                        }
                        else
                        {
                            OperWWW.Self.Send_HiddenGift(5, shopitem, Gift_List_uid, Gift_List_nick);
                        }
                    }
                }
            }
        }
    }

    public void ShowEmail(int idx)
    {
        CloseAll();
        UiFrmNewLBS.Self.HaveMsg();//点了邮件默认表示已经查看了消息
        myEmail.Show(idx);
    }
    public void ShowMsgTip(MyFriendStore val)
    {
        myMsgTip.Show(val);
    }
    public void ShowGiftTip(GiftList val)
    {
        myGiftTip.Show(val);
    }
    public void ShowCaishen(int idx, string ret)
    {
        myCaishen.ShowIdx(idx,ret);
    }

    public void BaicaishenRet(bool isBingo, string ret)
    {
        CloseAll();
        if (isBingo)
        {
            // ret has the form "amount_index", so "500_0" shows "500" followed by CoinName[0].
            string[] bingos = ret.Split('_');
            myCaishen.ShowIdx(1, bingos[0] + ConstString.CoinName[int.Parse(bingos[1])]);
        }
        else
        {
            myCaishen.ShowIdx(2, ret);
        }

    }

    public void CloseTip()
    {
        // Passing null to show hides these two map tips.
        myQPSTip.show(null);
        myHDTip.show(null);
    }

    /// <summary>
    /// Closes every sub-panel and the friend panel; the confirm dialog is left as it is.
    /// </summary>
    public void CloseAll()
    {
        myInfoTip.close();
        myChatTip.close();
        myadduid.close();
        myFBHD.close();
        myLeiDaUp.close();
        myGift.close();
        myEmail.close();
        myMsgTip.close();
        myGiftTip.close();
        myCaishen.close();
        myQPSTip.show(null);
        myHDTip.show(null);
        myFBHD.close();
        myFBQPS.close();

        //好友结束
        MyFriendPanel.Self.close();
    }

    public void closecaishen()
    {
        myCaishen.close();
    }
}
