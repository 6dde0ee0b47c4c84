/*
 * Shows a chat window with one friend, sends text or recorded-voice messages through OperWWW, and
 * keeps a local history file for that friend. Show resets the view and starts the localjsons
 * coroutine, which loads the friend's history file, adds any new message, drops messages older
 * than seven days, sorts newest first, writes the file back and fills the chat slots. A sent
 * message is written to history only when ResoloveJson gets a successful reply with the sender's
 * own uid. The visible slots show an inclusive window curStartid..curEndid over uidmsg, and
 * BtnDrag moves it by four when the list is dragged past its edges.
 */
using System.IO;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ChatTip : MonoBehaviour {
    private MyFriendStore tempval;
	
	[SerializeField]
    UILabel lbyuyin;
	[SerializeField]
    UILabel daojishi;
    [SerializeField]
    MyChatItem[] mychatItem;
    [SerializeField]
    Transform ChatListT;
    [SerializeField]
    UIPanel ChatListP;
    /// <summary>
    /// Current history for the open friend, sorted newest first by showChatSms; changeShow indexes
    /// into it.
    /// </summary>
    List<smstotime> uidmsg = new List<smstotime>();
    /// <summary>
    /// Inclusive window of uidmsg indexes shown in the slots; 0..7 fills eight slots, and each drag
    /// step shifts both ends by four.
    /// </summary>
    int curStartid;
    int curEndid = 7;

    [SerializeField]
    GameObject wenzi;
    [SerializeField]
    GameObject yuyin;
    [SerializeField]
    UISprite[] wenziyuyin;
    [SerializeField]
    UIInput myInput;
    [SerializeField]
    UISprite SPsendyuyin;
    [SerializeField]
    GameObject shengji;

    RecordSound record;
    bool isBegin = false;
    /// <summary>
    /// Seconds left in the current recording; Update counts it down from RecordSound.MaxSeconds.
    /// </summary>
    float timejishi = RecordSound.MaxSeconds;
    /// <summary>
    /// Last status from the recorder callback; 10 marks a successful start, and only then does
    /// End_RecordSound upload.
    /// </summary>
    int soundstate = 10;
    private static ChatTip self=null;
	public static ChatTip Self{
		get{
			return ChatTip.self;
		}
	}
	/// <summary>
	/// Only the first instance becomes Self; later instances keep their own state but are not
	/// reachable through Self.
	/// </summary>
	void Awake(){
		if (ChatTip.self == null){
			ChatTip.self = this;
		}
        this.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    /// <summary>
    /// A null friend hides the panel; otherwise the window and history list are reset before
    /// anything is loaded.
    /// </summary>
    public void Show(MyFriendStore val)
    {

        if (val != null)
        {
            sm_click_wenzi();
            this.gameObject.SetActive(true);
            tempval = val;
            uidmsg = new List<smstotime>();
            curStartid = 0;
            curEndid = 7;
            // Sends operation code 10 with the friend's uid and "0" as payload.
            OperWWW.Self.friendOper(10, val.uid, "0", false);

            // Empty time and message mean nothing is appended; the coroutine only loads, prunes
            // and shows the stored history.
            StartCoroutine(localjsons(string.Empty, string.Empty));

            lbyuyin.text = ConstString.Constring.strYuYinBtn;
            daojishi.gameObject.SetActive(false);

            shengji.gameObject.SetActive(false);

            // These slot resets run before the history is drawn, because localjsons pauses at its
            // yield before it reads the file.
            foreach (MyChatItem m_item in mychatItem)
            {
                m_item.showSmsbtn(null);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The file sits in a folder named after the local player's uid and is named after the friend's
    /// uid; time is the server send time and sms is the packed record.
    /// </summary>
    IEnumerator localjsons(string time,string sms)
    {
        // Passing a char array splits at each of the separator's three characters separately, and
        // empty pieces are dropped.
        string[] strlist = sms.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        Smsdetail jsonobj = new Smsdetail();
        smstotime temp = new smstotime();
        // A record built by sm_click_SendChat or UploadFile has ten fields, so only 9 or 10 pieces
        // count as a real message; an empty sms gives zero and adds nothing.
        if (strlist.Length==9 || strlist.Length == 10)
        {
            jsonobj.fuid = tempval.uid;
            temp.msg = sms;
            temp.stime = time;
            temp.ToOrRecive = "To";
            jsonobj.msgs.Add(temp);
        }

        string txtName = tempval.uid;
        string folderName = GameConfig.GameDataPath + Desk.Players[0].Uid;
        if (!Directory.Exists(folderName))
        {
			Directory.CreateDirectory(folderName);
        }
        string txtPath = folderName + "//" + txtName;
        FileInfo txtFileInfo = new FileInfo(txtPath);
        // Yielding a plain object makes Unity resume the coroutine on the next frame.
        yield return txtFileInfo;
        // For a new file, jsonobj is written as the first content, but the chat slots are not
        // filled on this path.
        if (!txtFileInfo.Exists)
        {
            StreamWriter txtStreamWriter = txtFileInfo.CreateText();
            if (jsonobj != null)
                txtStreamWriter.WriteLine(JsonMapper.ToJson(jsonobj));
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();
        }
        else
        {
            //读取文件中的数据信息
            FileStream fs = File.OpenRead(txtPath);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)(fs.Length));
            string strFile = System.Text.Encoding.UTF8.GetString(data);
            fs.Close();
            fs.Dispose();

            Smsdetail info = new Smsdetail();
            try
            {
                // An unreadable or null result leaves the empty Smsdetail, so a corrupt file
                // becomes an empty history.
                info = JsonMapper.ToObject<Smsdetail>(strFile) ?? info;
            }
            catch (Exception )
            {
            }

            // The file is deleted before any rewrite; if info.msgs is null, the history is not
            // written back.
            File.Delete(txtPath);
            // temp.stime is set only when the record passed the field-count check.
            if (temp.stime != null)
            {
                info.msgs.Add(temp);
            }
            if (info.msgs != null)
            {
                // Going backwards keeps the indexes valid while entries are removed.
                for (int i = info.msgs.Count - 1; i >= 0; i--)
                {
                    if (GetNoralTime(info.msgs[i].stime))
                    {
                        info.msgs.RemoveAt(i);
                    }
                }
                // Descending by numeric stime, so stimes 100 and 200 end up as 200 then 100. A
                // stime that is not a number throws here.
                info.msgs.Sort((a, b) =>
               {
                   return Int32.Parse(b.stime) - Int32.Parse(a.stime);
               });
                StreamWriter txtStreamWriter = txtFileInfo.CreateText();
                txtStreamWriter.WriteLine(JsonMapper.ToJson(info));
                txtStreamWriter.Close();
                txtStreamWriter.Dispose();
            }
            showChatSms(info);
        }

    }


    void showChatSms(Smsdetail info)
    {
        if (info != null)
        {
            if (info.msgs.Count == 0) { return; }
            uidmsg = info.msgs;
            // At most eight slots are filled; with three messages only slots 0 to 2 are set.
            int showNumber = 8;
            if (info.msgs.Count < 8)
            {
                showNumber = info.msgs.Count;
            }
            for (int i = 0; i < showNumber; i++)
            {
                mychatItem[i].showSmsbtn(info.msgs[i]);
            }
            // Puts the list back at its top scroll position, which matches the 0..7 window reset
            // in Show.
            ChatListT.localPosition = new Vector3(-31, -35, 0);
            ChatListP.clipOffset = new Vector2(0, 60);
        }

    }
    /// <summary>
    /// 滑动
    /// </summary>
    /// <param name="down"></param>
    void changeShow(bool down)
    {
        // j is the slot index, which runs from 0 while i walks the message window.
        int j = 0;
        if (down)
        {
            // Moving back toward newer messages only works when the window is not already at the
            // start.
            if (curStartid != 0)
            {
                curEndid = curEndid - 4;
                curStartid = curStartid - 4;
                ChatListT.localPosition = new Vector3(-31, -200, 0);
                ChatListP.clipOffset = new Vector2(0, 225);
                // With curStartid at 0 and curEndid clamped to 4, only indexes 0 to 4 are redrawn
                // in this pass.
                if (curEndid < 4)
                {
                    curEndid = 4;
                }
                for (int i = curStartid; i <= curEndid; i++)
                {
                    mychatItem[j].showSmsbtn(uidmsg[i]);
                    j++;
                }
            }
        }
        else
        {
            // Moves toward older messages only while entries remain past the window; with 10
            // messages and window 0..7 it becomes 4..11.
            if (curEndid < uidmsg.Count - 1)
            {
                curStartid = curStartid + 4;
                curEndid = curEndid + 4;
                ChatListT.localPosition = new Vector3(-31, -35, 0);
                ChatListP.clipOffset = new Vector2(0, 60);
                for (int i = curStartid; i <= curEndid; i++)
                {
                    // Slots beyond the list end are cleared; in the 4..11 example, indexes 10 and
                    // 11 blank the last two slots.
                    if (i > uidmsg.Count - 1)
                    {
                        mychatItem[j].showSmsbtn(null);
                    }
                    else
                    {
                        mychatItem[j].showSmsbtn(uidmsg[i]);
                    }
                    j++;
                }
            }
        }
    }

    public void BtnDrag()
    {
        // The thresholds sit just outside the y values of -35 and -200 that changeShow sets, so
        // one drag pages once rather than repeatedly.
        if (ChatListT.localPosition.y < -202)
        {
            changeShow(false);
        }
        else if (ChatListT.localPosition.y > -34)
        {
            changeShow(true);
        }
    }

    public void sm_click_wenzi()
    {
        wenzi.SetActive(true);
        yuyin.SetActive(false);

        // The two tab sprites swap names to show which mode is active.
        wenziyuyin[0].spriteName = "gbtn2";
        wenziyuyin[1].spriteName = "gbtn1";
    }

    public void sm_click_yuyin()
    {
        // Voice chat needs VIP info; players without it get the upgrade panel instead.
        if (Desk.Players[0].VipInfo == null)
        {
            shengji.SetActive(true);
        }
        else
        {
            wenzi.SetActive(false);
            yuyin.SetActive(true);

            wenziyuyin[0].spriteName = "gbtn1";
            wenziyuyin[1].spriteName = "gbtn2";
        }
    }

    public void sm_vipClose()
    {
        shengji.SetActive(false);
    }

    public void sm_vipshengji()
    {
        UIManage.Self.ShowChongzhi();
    }

    public void sm_click_SendChat()
    {
        string txt = string.Empty;
        // The separator is removed from typed text so it cannot add fields to the packed record.
        txt = myInput.value.Replace("υσξ", string.Empty);
        if (txt != string.Empty)
        {
            Player player = Desk.Players[0];
            int viplevel = 0;
            if (player.VipInfo != null)
            {
                viplevel = player.VipInfo.VipLevel;
            }
            string newhead = "null";
            if (player.Newhead != string.Empty)
            {
                newhead = player.Newhead;
            }
            // Packs ten fields joined by the separator, in this order: nick, head, VIP level, send
            // time, content, uid, coin0, coin3, operation "1" for text, and new head, or "null"
            // when there is none.
            txt = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ", player.Nick,
                //昵称
                player.TouX, //头像
                viplevel, //vip等级
                OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now), //时间
                txt, //消息内容
                player.Uid, //uid
                player.m_Coin0, //金币
                player.m_Coin3,
                "1", //操作
                newhead//新头像
                );

            myInput.value = string.Empty;
        }
        // Operation 5 sends the message; the history is updated later, when ResoloveJson handles
        // the reply.
        if (tempval.uid != string.Empty && txt != string.Empty)
        {
            OperWWW.Self.friendOper(5, tempval.uid, (txt.Trim()), false);
            txt = string.Empty;
        }
    }
    /// <summary>
    /// 开始录音
    /// </summary>
    public void Begin_RecordSound()
    {
        SoundHelper.Self.SoundOtherBegin();
        // A new recorder is created for each recording, and End_RecordSound clears it once the
        // upload starts.
        record = new RecordSound(audio);
        isBegin = true;

        timejishi = RecordSound.MaxSeconds;
        SPsendyuyin.spriteName = "gbtn2";
        lbyuyin.text = ConstString.Constring.strYuYinBtn2;
        daojishi.gameObject.SetActive(true);
        record.BeginMicrophone(beginCallBack);
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    void Update()
    {
        if ( isBegin)
        {
			daojishi.text = ((int)timejishi).ToString();
            timejishi -= Time.deltaTime;
            // Stops automatically when less than one second remains, so a recording never runs
            // past MaxSeconds.
            if (timejishi < 1)
            {
                End_RecordSound();
            }
        }
    }

    void beginCallBack(int state)
    {
        soundstate = state;
        // A failed start stops the countdown; End_RecordSound then does nothing, because isBegin
        // is false.
        if (state != 10)//录音不成功
        {
            isBegin = false;
            daojishi.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 停止录音并上传语音
    /// </summary>
    public void End_RecordSound()
    {
        if (isBegin)
        {
            SoundHelper.Self.SoundOtherEnd(0.3f);
            isBegin = false;
            SPsendyuyin.spriteName = "gbtn1";
            lbyuyin.text = ConstString.Constring.strYuYinBtn;
            daojishi.gameObject.SetActive(false);
            // The upload runs only for a recorder that reported status 10.
            if (record != null && soundstate == 10)
            {
                UploadFile(record.EndMicrophone());
                record = null;
            }
        }
    }

    void UploadFile(byte[] data)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strChuanSong,-1 ,true);
        Player player=Desk.Players[0];
        // The result comes back through the UploadFile(int, string) overload, which hides the tip
        // shown here.
        GameWWW.UpLoadFile(GameConfig.URL_UpLoadYuYin, player.m_Uid, player.pwdMd5, data, UploadFile);
    }
    void UploadFile(int ret, string fileName)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        // ret 0 means the upload succeeded; fileName then takes the content field of the record,
        // and the operation field is "2" for voice.
        if (ret == 0)
        {
            //接口上传
            string txt = string.Empty;
            if (fileName != string.Empty)
            {
                Player player = Desk.Players[0];
                int viplevel = 0;
                if (player.VipInfo != null)
                {
                    viplevel = player.VipInfo.VipLevel;
                }
                string newhead = "null";
                if (player.Newhead != string.Empty)
                {
                    newhead = player.Newhead;
                }
                txt = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ", player.Nick,//昵称
                    player.TouX,//头像
                    viplevel,//vip等级
                    OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now),//时间
                    fileName,//消息内容
                    player.Uid,//uid
                    player.m_Coin0,//金币
                    player.m_Coin3,
                    "2",//操作
                    newhead//新头像
                    );

                myInput.value = string.Empty;
            }
            if (tempval.uid != string.Empty && txt != string.Empty)
            {
                OperWWW.Self.friendOper(5, tempval.uid, (txt.Trim()), false);
                txt = string.Empty;
            }
        }
        else
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNetBad,3);
        }
    }

    public void ResoloveJson(string json, int oper,string fuid,string tempsms)
    {
        // Replies are handled only while the panel is open; a reply that does not parse is
        // ignored.
        if (oper == 5 && this.gameObject.activeSelf) 
        {
            chatJsonObj chatjson = null;
            try
            {
                chatjson = JsonMapper.ToObject<chatJsonObj>(json);
            }
            catch (Exception )
            {
                return;
            }
            // arr0 echoes the operation code, and arr1 identifies the sender.
            if (oper == int.Parse(chatjson.arr0))
            {
                if (chatjson.arr1 == Desk.Players[0].Uid.ToString())  //发送用户是自己
                {   
                    if (chatjson.result.ToString()=="0")
                    {
                        // Uses the server's send time with the record that was sent, so the local
                        // history uses server timestamps.
                        StartCoroutine(localjsons(chatjson.arr8.stime,tempsms));
                    }
                    else
                    {
                        UIManage.Self.ShowAllSuccesTips(chatjson.msg,5);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 关闭自己
    /// </summary>
    public void close()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true when the message is older than seven days and should be pruned.
    /// </summary>
    bool GetNoralTime(string stime)
    {
        int time = OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now);
        int sendtime = Int32.Parse(stime);
        // 604800 is 7 × 24 × 3600 seconds; with now 1,000,000 and sendtime 300,000 the difference
        // of 700,000 exceeds it, so the message expires.
        if (time - sendtime > 604800)//消息时间超出7天
        {
            return true;
        }
        return false;
    }

}
