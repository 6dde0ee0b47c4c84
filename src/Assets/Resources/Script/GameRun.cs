/*
 * Runs the client side of a two-seat mahjong table. Server results arrive through MessageLogic
 * events and the public G_ methods. These update the shared currDeskData and the mjHelper rule
 * state, then start coroutines that animate the hand, discard, meld, flower and desk-wall
 * components found on the same GameObject. Clicks on the local hand come back through
 * playerHandsPai_eventsHandsPai, which sends discard or ting messages via GameMsg and animates the
 * discard at once. A round runs through G_Begin, G_Fanlaizi, repeated G_Qipai and G_Oper calls,
 * and ends in G_Hupai/G_Suanfen. G_ReConnect rebuilds the same state from a server action log, and
 * seat index 0 is treated as the local player throughout.
 */
using UnityEngine;
using System.Collections;
using ClientSocket;
using System;
using LitJson;
using System.Collections.Generic;
using static ConstString;
/// <summary>
/// Same shape as playerHandsPai_eventsHandsPai, where way 0 plays the tile, 1 marks it selected and
/// 2 unmarks it.
/// </summary>
public delegate void MjClick(Majiang val, int way);

/// <summary>
/// Table controller reached through the static Self. It owns no tile data itself and forwards work
/// to the sibling components fetched in Start.
/// </summary>
public class GameRun : MonoBehaviour 
{

	DeskPai playerDeskPai;
	public HandsPai playerHandsPai;
    /// <summary>
    /// Winning tile recorded by G_Oper on OPER_HU. G_SetLeftPai hands it on when the remaining
    /// hands are laid open, so it stays 0 until someone wins.
    /// </summary>
    public byte hulastpai = 0;

	DachuPai playerDachupai;
    /// <summary>
    /// Opponent's last tile as given by G_ReConnect (lastpai1). G_Tingpai uses it to work out the
    /// opponent's winning tiles.
    /// </summary>
    byte djlast = 0;
	public CpgPai playerCpgPai;

	/// <summary>
	/// Set by the first instance to run Start; later instances leave it unchanged.
	/// </summary>
	private static GameRun self = null;

	/// <summary>
	/// Winning-tile lists indexed by player index (0 local, 1 opponent). Each element stays null
	/// until mjHelper.uiHupai or djhupai fills it.
	/// </summary>
	public List<byte>[] Hupai = new List<byte>[2];
	/// <summary>
	/// While true, a played tile is first checked against the ting options in mjHelper.CurrOper,
	/// and hovering previews the winning tiles.
	/// </summary>
	public bool TingpaiClick = false;
    public List<byte> tingpai = new List<byte>();
	
	public BuhuaPai playerBuhuaPai;

	[SerializeField]
	private CtrSaizi ctrSaizi;
	[SerializeField]
	private CtrDeskSeat deskSeat;
	[SerializeField]
	private CameraAni ctrCamera;
	public bool chaTingClick;
    /// <summary>
    /// True while more doublings are allowed. For example, YiJiab 1 with Jbcishu 2 gives true; 2 of
    /// 2 gives false.
    /// </summary>
    public bool playerjbci
    {
        get 
        {
            if (currDeskData.YiJiab < currDeskData.Jbcishu)
            {
                return true;
            }
            else
                return false;
        }
    }
	public DeskData currDeskData = new DeskData();
	[HideInInspector]
	public MJHelper mjHelper = new MJHelper();
	public List<byte> Tingpai { get { return tingpai; } set { this.tingpai = value; } }
	public static GameRun Self
	{
		get{ return self; }
	}
    
	/// <summary>
	/// Registers the singleton, caches the five tile components, and subscribes to the hand click
	/// event and four MessageLogic events. Then it tries to load an advertising texture.
	/// </summary>
	void Start()
	{	
        
		if(self == null)
		{
			self = this;
		}
		playerDeskPai = GetComponent<DeskPai>();
		playerHandsPai = GetComponent<HandsPai>();
		playerDachupai = GetComponent<DachuPai>();
		playerCpgPai = GetComponent<CpgPai>();
		playerBuhuaPai = GetComponent<BuhuaPai>();

		playerHandsPai.eventsHandsPai += playerHandsPai_eventsHandsPai;

		MessageLogic.event_DecodeMsg_2_11 += MessageLogic_event_DecodeMsg_2_11;
		MessageLogic.event_Desk += MessageLogic_event_Desk;
		MessageLogic.event_DeskPlayerChangeInfo += MessageLogic_event_DeskPlayerChangeInfo;
		MessageLogic.event_DecodeMsg_2_75 += MessageLogic_event_DecodeMsg_2_75; //送礼物回包
        
       
        // A file name of "false" turns the advert off, so no request is made.
        string strFileName = OperWWW.Room_AdName[3];
        string strUrl = string.Format(GameConfig.URL_GameAdPic, GameConfig.GameId, strFileName);
        if (strFileName != "false")//false表示不加载广告，
        {
            Texture2D tex = null;
            // The advert can show in two ways: a texture returned directly here, or GetimgCallback
            // running later. An exception just leaves tex null and the advert hidden.
            try{
                tex = GameWWW.GetTexture(GameConfig.ImgDataPath + strFileName, strUrl, 3, GetimgCallback);
            }
            catch(System.Exception)
            {
                tex = null;
            }

            if (tex != null)
            {
                ad_Material.material.mainTexture = tex;
                ad_Material.gameObject.SetActive(true);
            }
        }        

	}

	[SerializeField]
	private Renderer ad_Material = null;

	/// <summary>
	/// Accepts only a successful load (ret 0) whose argument equals 3, the value passed to
	/// GetTexture in Start.
	/// </summary>
	void GetimgCallback(int ret, Texture2D Tex, object arg)
	{
		if (ret == 0 && (int)arg == 3)
		{
			ad_Material.material.mainTexture = Tex;
			ad_Material.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the table to the begin state after settlement and refreshes both seat panels. If
	/// rec4_100Cmd is 1 it sends 4.100; any other value shows the begin button. For example,
	/// MessageLogic_event_Desk sets it to 2 when a start arrives during settlement, which lands in
	/// the else branch.
	/// </summary>
	public void G_SuanFenOver()
	{
		currDeskData.CurrGameState = (int)MJGameState.GAMESTATE_BEGIN;
		MessageLogic.OnSuanFenOver();
		MessageLogic.OnGameOver_NoTick();
		for(byte i=0; i<2; i++)
		{
			uiUserinfo.Self.SetUserInfo(i);
		}

		if (currDeskData.rec4_100Cmd == 1)
		{
			GameMsg.Self.SendMsg_4_100();
		}
		else
		{
			long tmin = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].limitMin;
			uiMainOper.Self.ShowGameOper((byte)GameDef.GAMEOPER.OPER_BEGIN);
		}
	}
    /// <summary>
    /// Only acts when the local player's Coin0 is below the current room's minimum and the room's
    /// coinType is 0. The loop skips rooms with a negative RoomState and stops at the first room
    /// checkCanEnterRoom accepts; after that the pay frame opens for the current room type.
    /// </summary>
    public void showPay()
    {
        long tmin = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].limitMin;
        if (Desk.Players[0].m_Coin0 < tmin && Room.currRoomInfo.coinType == (byte)0)
        {
            bool flgHasMutipleRoom = true;
            List<RoomType> roomList = Room.RoomList;
            Player tmpPlayer = Desk.Players[0];
            for (int i = 0; i < roomList.Count; ++i)
            {
                if (roomList[i].RoomState < 0)
                {
                    continue;
                }
                if (Room.checkCanEnterRoom(tmpPlayer, roomList[i], true) == true)
                {
                    flgHasMutipleRoom = false;
                    break;
                }
            }
            UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], (byte)0, Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex));
        }
    }
	public void G_CameraAni()
	{
		ctrCamera.Begin();
	}
	/// <summary>
	/// 送礼物
	/// </summary>
	/// <param name="itemid">1=卖萌 1001=sygx 2=emo 2002=mrtt 3=喇叭 4=鲜花 5=积成就币 6=金币</param>
	/// <param name="num">个数</param>
	/// <param name="effictid">效果位置 1=效果在对方位置 2=效果在自己位置</param>
	/// <param name="use_uid">自己uid</param>
	/// <param name="usetarget_uid">送谁的uid</param>
	/// <param name="cointype">货币类型 0=金币 1=积成就币</param>
	/// <param name="coinval">货币值</param>
	/// <param name="len">jsonlen</param>
	/// <param name="desc">json</param>
	void MessageLogic_event_DecodeMsg_2_75(int itemid, int num, int effictid, int use_uid, int usetarget_uid, int cointype, int coinval, int len, string desc)
	{
		// Either uid may not belong to anyone at the desk. Its seat index then stays -1, and that
		// -1 goes on to ShowEff.
		Player player = Desk.GetPlayerByID(use_uid);
		Player touser = Desk.GetPlayerByID(usetarget_uid);
		int siteidx = -1;
		int siteidx2 = -1;
        if (player != null)
		{
			siteidx = player.PlayerIndex;
		}
        if (touser != null)
        {
			siteidx2 = touser.PlayerIndex;
        }
		// Items 1, 1001 and 2 return at once, so they have no effect at the table.
		if(itemid == (int)GameConfig.SendGiftType.TYPE_MENG)//1=卖萌
		{
            return; //暂时去掉卖萌
		}
		else if(itemid == (int)GameConfig.SendGiftType.TYPE_SYGX)//1001=sygx
		{
            return; //暂时去掉 烧香
		}
		else if (itemid == (int)GameConfig.SendGiftType.TYPE_BIAOQ)//2=emo
		{
            return;
		}
		else if (itemid == (int)GameConfig.SendGiftType.TYPE_LANBA)//3=喇叭
		{
			// The horn item stores num as the sender's doubling value. It is skipped when the
			// sender is not seated.
			if (siteidx > -1)
			{
				currDeskData.JiaBeiVal[siteidx] = num;
			}
		}
		else if (itemid == (int)GameConfig.SendGiftType.TYPE_HUA)//4=鲜花
		{
			//播放特效
			if (usetarget_uid == Desk.Players[0].Uid)
			{
				UIFrmGameChat.Self.NoChat(1, player);
			}
			uiEffObj.Self.ShowEff(siteidx, siteidx2, itemid, 0);
		}
		else if (itemid == (int)GameConfig.SendGiftType.TYPE_JF)//5=积成就币
		{
			//播放特效
			uiEffObj.Self.ShowEff(siteidx, siteidx2, itemid, coinval);
		}
		else if (itemid == (int)GameConfig.SendGiftType.TYPE_COIN)//6=金币
		{
			//播放特效
            uiEffObj.Self.ShowEff(siteidx, siteidx2, itemid, coinval);
		}
	}

	#region SendGift
	/// <summary>
	/// Shows the given text as a success tip using the horn panel type.
	/// </summary>
	void Rec_Gift(string desc)
	{

		UIManage.Self.ShowAllSuccesTips(desc, (int)GameConfig.SendGiftPanelType.LANBA);
	}
	#endregion

  
	/// <summary>
	/// Handles local hand input. Way 0 plays a tile only when CanChupai is true. The discard is
	/// animated here immediately, so G_Oper does not animate the local player's OPER_CHUPAI a
	/// second time.
	/// </summary>
	void playerHandsPai_eventsHandsPai(Majiang val, int way)
	{
		if(way == 0)
		{	
			uiGameOper.Self.Hide();
			if(playerHandsPai.CanChupai)	//轮到玩家出牌
			{
				// In ting mode the tile counts as a ting discard only if some OPER_TING option
				// lists it in tingPaiDic. Otherwise ting highlighting is cleared and a plain
				// discard is sent.
				if (TingpaiClick)
				{
					bool bTing = false;
					foreach (var item in mjHelper.CurrOper)
					{
						if (item.Oper == PaiOper.OPER_TING && item.tingPaiDic.ContainsKey(val.PaiVal))
						{
							bTing = true;
						}
					}
					if (bTing)
					{
						GameMsg.Self.SendMsg_4_21(PaiOper.OPER_TING, val.PaiVal, 0);
						// Works out the local winning tiles for this discard before the animation
						// starts.
						Hupai[0] = mjHelper.uiHupai(0, val.PaiVal);
                        StartCoroutine(playDapaiAni(0, val.PaiVal));
					}
					else
					{
						playerHandsPai.tingpai(0, false);
						PaiArr.ReColor();
						PaiArr.UnLockColor();

						GameMsg.Self.SendMsg_4_21(PaiOper.OPER_CHUPAI, val.PaiVal, 0);
                        StartCoroutine(playDapaiAni(0, val.PaiVal));
					}
					TingpaiClick = false;
					TingpaiClick = false;
				}
				else
				{
					GameMsg.Self.SendMsg_4_21(PaiOper.OPER_CHUPAI, val.PaiVal, 0);
                    StartCoroutine(playDapaiAni(0, val.PaiVal));
				}
				
			}
		}
		else if(1 == way)
		{
			// Hovering highlights matching tiles in the discard pile and the melds. In ting mode
			// it also shows the winning tiles that discarding this tile would leave.
			val.ISelected = true;
            SoundHelper.Self.PlaySound("mouseIn");
			playerDachupai.FindPaiChangecol(val.PaiVal);
			playerCpgPai.FindPaiChangecol(val.PaiVal);
			if (TingpaiClick)
			{
				foreach (var item in mjHelper.CurrOper)
				{
					if (item.Oper == PaiOper.OPER_TING && item.tingPaiDic.ContainsKey(val.PaiVal))
					{
						Hupai[0] = mjHelper.uiHupai(0, val.PaiVal);
						uiGameOper.Self.showTingArr(Hupai[0]);
					}
				}
			}
		}
		else if(2 == way)
		{
			// Leaving the tile restores hand colours and hides the ting preview.
			val.ISelected = false;
			PaiArr.ReColor();	//手上的牌全部回复正常颜色
            uiGameOper.Self.HideShowTing();
		}
	}

	/// <summary>
	/// Reacts only to a successful join reply whose option is create-desk.
	/// </summary>
	void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
	{
		if (ret == (int)GameConfig.ReturnType.RETURN_TYPE_SUCCESS && opt == (int)GameConfig.FuncJoinRoomType.FUNC_JOIN_ROOM_TYPE_CREATE_DESK)
		{
            uiMainOper.Self.Hide();
            uiDaojishi.Self.Hide();
			UIManage.Self.GetFrm<UIFrmTips>().Hide();	//创建房间成功，隐藏等待提示
		}
	}
	
	/// <summary>
	/// Observer changes hide a seat panel (never the local one, index 0) and seat-id changes show
	/// one; both apply only at friend desks. State changes refresh the panel unless settlement is
	/// in progress.
	/// </summary>
	void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
	{
		if (type == (byte)GameDef.INFO_CHANGE_TYPE.OBSERVER)//观众进入离开房间
		{
			if (Desk.DeskType == (byte)GameDef.DESKTYPE.FRIEND)
			{
				if (p.PlayerIndex != 0)
				{
					uiUserinfo.Self.HideUser(p.PlayerIndex);
				}
			}
		}
		else if (type == (byte)GameDef.INFO_CHANGE_TYPE.DESK_SETID)
		{
			if (Desk.DeskType == (byte)GameDef.DESKTYPE.FRIEND)
			{
				uiUserinfo.Self.ShowUserInfo(p.PlayerIndex);
			}
		}
		else if (type == (byte)GameDef.INFO_CHANGE_TYPE.STATE)//更换状态
		{
			// 处理准备状态
			if (MessageLogic.IsInSuanFen == false)
			{
				uiUserinfo.Self.SetUserInfo(p.PlayerIndex);
			}
		}
	}
	
	/// <summary>
	/// Desk event types: 1 created, 2 reconnected, 4 start, 5 dissolved; any other type is ignored.
	/// </summary>
	void MessageLogic_event_Desk(int type, string desc)
	{
		if (type == 1)//创建房间
		{
			// If settlement left this client away from its own desk, it asks to return first.
			if ((MJSuanFenState)MessageLogic.G_SuanFenOverState == MJSuanFenState.SUANFEN_DESKISNOTME)
			{
				//回到自己桌子
				GameMsg.Self.SendMsg_4_1(true);
			}
			
			if (Desk.DeskType == 0)
			{
                uiMainOper.Self.Hide();
			}
			else
			{
				UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(Constring.strCreateDeskTip, Desk.DeskPwd));
                uiMainOper.Self.ShowGameOper((byte)GameDef.GAMEOPER.OPER_BEGIN);
			}
		}
		else if (type == 2)//重连
		{
			//回到自己桌子
			GameMsg.Self.SendMsg_4_1(true);
			UIManage.Self.GetFrm<UIFrmTips>().Hide();
		}
		else if (type == 4)//开始
		{
			// A start arriving during settlement is deferred. Setting rec4_100Cmd to 2 makes
			// G_SuanFenOver show the begin button instead of sending 4.100.
			if ((GameState)currDeskData.CurrGameState != GameState.GAMESTATE_SUANFEN)	//小结算前提前开始了准备
			{
				uiMainOper.Self.ShowGameOper((byte)GameDef.GAMEOPER.OPER_BEGIN);
			}
			else
			{
				currDeskData.rec4_100Cmd = 2;
				//等到小结算界面回去以后 处理自动重新开始
			}
		}
		else if (type == 5)//解散
		{
			if (uiMainOper.Self != null)
			{
				uiMainOper.Self.Hide();
			}
		}
	}
    /// <summary>
    /// Mirrors the hand component's discard permission; DaojishiOver and the click handler rely on
    /// the same flag.
    /// </summary>
    public bool CanChupai
	{
		get{ return playerHandsPai.CanChupai; }
	}
    
    

    	/// <summary>
    	/// A ting option locks tiles through the whole option object; any other operation only
    	/// activates its one tile.
    	/// </summary>
    	public void ActiveOperPai(PlayerOper oper)
	{
        if (oper.Oper != PaiOper.OPER_TING)
        {
            playerHandsPai.ActiveOperPai(oper.Pai, oper.Oper);
        }
        else
        {
            playerHandsPai.LockOperPai(oper);
        }
	}
    
	public void G_Open3DAni(bool val)
	{
		//玩家牌面
		ctrCamera.Open_Acc_Camera(val);
	}

	public Majiang GetHupaiLookAt(byte playerindex)
	{
		return playerHandsPai.GetHupaiLookAt(playerindex);
	}

	/// <summary>
	/// Countdown expiry. It leaves ting mode, then plays a random hand tile through the way-0 click
	/// path, so nothing is sent unless CanChupai is true.
	/// </summary>
	public void DaojishiOver()
	{
        if (TingpaiClick)
        {
            TingpaiClick = false;
            playerHandsPai.tingpai(0, false);
        }
		//出牌
		playerHandsPai_eventsHandsPai(playerHandsPai.GetMyHandRandomPai(), 0);
	}
    /// <summary>
    /// Counts the tiles in the local hand equal to val. FindPaiChangecol fills the list, and the
    /// list length is the result.
    /// </summary>
    public int hupaisy(byte val)
    {
        List<Majiang> PaiVal = new List<Majiang>();
         playerHandsPai.FindPaiChangecol(PaiVal,val);
        return PaiVal.Count;
    }
	#region 开始游戏
	/// <summary>
	/// Resets every tile component and the rule helper. currDeskData is reset only when caifu is
	/// true; G_Begin passes false, so values already stored (such as those from G_SetCaifu)
	/// survive. Ting flags and YiJiab are cleared either way.
	/// </summary>
	public void G_Init(bool caifu)
	{

		//桌子 发光
		playerDeskPai.Init();
		//自己手牌
		playerHandsPai.Init();
		//牌池
		playerDachupai.Init();
		//碰杠
		playerCpgPai.Init();

		playerBuhuaPai.Init();

		//判断辅助类
		mjHelper.Init();

		if(caifu)
		{
			currDeskData.Init();
		}
		deskSeat.Init();

        currDeskData.haveTingpai[0] = false;
        currDeskData.haveTingpai[1] = false;
		uiGameOper.Self.Hide();
        currDeskData.YiJiab = 0;
		uiLaizi.Self.Init();
		// The seat panels are reinitialised here only at desk type 0 when the local player has no
		// desk id yet.
		if (Desk.DeskType == 0)
		{
            if (Desk.Players[0].Deskid <= 0)
            {
			    uiUserinfo.Self.Init();
            }
		}
	}

	public void G_PlayerReady(byte playerindex, byte state)
	{
		Desk.Players[playerindex].State = state;
	}

	/// <summary>
	/// Re-initialises only if the state is not already START. It then marks the round PLAYING,
	/// loads the dealt tiles into mjHelper and the hand, and starts the deal animation, which ends
	/// by sending 4.10.
	/// </summary>
	public void G_Begin(byte zhuangIdx, byte[] saizi, List<byte> paiArr)
	{
        if (currDeskData.CurrGameState != (int)MJGameState.GAMESTATE_START)
        {
            G_Init(false);
        }
		uiUserinfo.Self.Init();
        UIFrmGameChat.Self.NoChat(0, null);
        MessageLogic.OnGameStart();
		uiMainOper.Self.GameBegin();

		UIManage.Self.GetFrm<UIFrmTips>().Hide();
		// A reconnecting player skips the intro panel and camera move.
		if(Desk.Players[0].IsReConnect == false)
		{
			uiGameBegin.Self.Show();
			ctrCamera.LaiziEnd(0.5f);
		}

		currDeskData.CurrGameState = (int)MJGameState.GAMESTATE_PLAYING;
		mjHelper.AddPai(paiArr);
		playerDeskPai.SetSaiziArr(zhuangIdx, saizi);

        playerHandsPai.SetPlayerHandsPai(0, paiArr);
        DayTaskWWW.Self.Begin();
        StartCoroutine(playFapaiAni(zhuangIdx, saizi));
        
	}
	
	/// <summary>
	/// Stores the wild tiles and kong tiles in PaiArr, mjHelper and currDeskData. G_Suanfen later
	/// reads LaiziArr[0] from currDeskData. The animation ends by sending 4.11.
	/// </summary>
	public void G_Fanlaizi(byte pizi, List<byte> laiziArr, List<byte> gangArr)
	{
	
		PaiArr.SetLaizi(laiziArr, gangArr);
		mjHelper.SetLaizi(laiziArr, gangArr);
		currDeskData.LaiziArr = laiziArr;
		currDeskData.GangArr = gangArr;
		currDeskData.LaiziPi = pizi;

		StartCoroutine(playFanlaiziAni(pizi));
	}

	/// <summary>
	/// The desk base stake is the room base multiplied by caifu. For example, diJin 100 with caifu
	/// 3 gives 300.
	/// </summary>
	public void G_SetCaifu(int caifu, int jbci)
	{
		currDeskData.CaifuPower = caifu;
        currDeskData.Jbcishu = jbci;
		currDeskData.DeskDijin = Room.currRoomInfo.diJin * caifu;
	}
	#endregion
	/// <summary>
	/// 处理补花
	/// </summary>
	/// <param name="playerIndex">补花玩家</param>
	/// <param name="opt">0:轮到自己补花 1:通知补花</param>
	/// <param name="pai">被补的牌</param>
	public void G_BuHua(byte playerIndex, byte opt, byte pai)
	{
		if(playerIndex == 0 && opt == 0)//轮到自己中补花,处理补花,发补花或者告诉自己补花完成
		{
			byte pai1 = mjHelper.checkBuhua();
			if(pai1 != 0)
			{
				GameMsg.Self.SendMsg_4_13((byte)BuhuaArg.SEND, pai1);
			}
			else 
			{
				GameMsg.Self.SendMsg_4_13((byte)BuhuaArg.NOTIFY, pai1);
			}
		}
		if(opt == 1)//通知大厅补花
		{
			G_Oper(playerIndex, PaiOper.OPER_BUHUA, pai, 0);
		}
	}
    //处理后端返回的补花牌数据
	public void G_BuhuaFapai(byte playerIndex, byte pai)
	{
        if (playerIndex == 0 && pai != 0)
        {
            mjHelper.AddPai(PaiOper.OPER_BUHUA, pai);
        }
       
        StartCoroutine(playBuhuaAnim(playerIndex, pai));
	}

    /// <summary>
    /// Acts only for the opponent's index. It lays open their hand and concealed kongs and sets
    /// haveTingpai[0]. When haveTingpai[1] is also set, it computes Hupai[1] from the revealed hand
    /// and djlast.
    /// </summary>
    public void G_Tingpai(byte playerindex, List<byte> djhandpai, List<byte> angang, byte clian)
    {
        if (playerindex != 0)
        {
            playerHandsPai.SetLeftPai(djhandpai);
            playerHandsPai.SortHandsPai(playerindex, false);
            // clian 0 passes true as the second Setroundtrun argument; any other value passes
            // false.
            if (clian == 0)
            {
                playerHandsPai.Setroundtrun(true, true);
            }
            else
            {
                playerHandsPai.Setroundtrun(true, false);
            }
            playerCpgPai.SetLeftPai(angang);
            playerHandsPai.tingpai(0, true);
            currDeskData.haveTingpai[0] = true;
            if (currDeskData.haveTingpai[1] == true)
            {
                Hupai[1] =mjHelper.djhupai (djhandpai, djlast);
            }
        }

    }

	#region 执行每步操作
	/// <summary>
	/// Handles a draw. It updates the wall count and current seat, and for the local player's
	/// nonzero tile it adds the tile to mjHelper and clears FlgNeedGuoZhuang.
	/// </summary>
	public void G_Qipai(byte playerIndex, PaiOper oper, byte pai, int leftnum)
	{
		currDeskData.DeskLeftPai = leftnum;
		currDeskData.CurrPaiVal = 0;

        currDeskData.CurrPlayerIndex = playerIndex;
		deskSeat.ShowLeft(currDeskData.DeskLeftPai);
		deskSeat.ShowOper(playerIndex);

		if(playerIndex == 0 && pai != 0)
		{
			currDeskData.FlgNeedGuoZhuang = false;
			mjHelper.AddPai(oper, pai);
		}
		
		// A tile value of 0 means no draw animation: input opens at once. For the local player,
		// self-draw options are checked and an 8-second discard countdown starts.
		if(pai == 0)
		{
            
			playerDeskPai.Hide();
				
			playerHandsPai.OpenEvents(true);
			
			if(playerIndex == 0)
			{
				mjHelper.CheckOperZimo(0, currDeskData.DeskLeftPai);
				uiGameOper.Self.CheckOper(false, pai);
                
				uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU, 8f);
			}
		}
		else
		{
			StartCoroutine(playQipaiAni(playerIndex, oper, pai));
		}
	}
    	/// <summary>
    	/// Shared steps run for every operation first (helper state, effect, sound, seat highlight,
    	/// daily task), then the switch adds what each operation needs.
    	/// </summary>
    	public void G_Oper(byte playerIndex, PaiOper oper, byte pai, byte hold)
	{
        int times = 0;
		uiDaojishi.Self.Hide();
        
		mjHelper.Oper(playerIndex, oper, pai,hold);
        EffectHelper.Self.ShowOperEffect(playerIndex, oper);
		SoundHelper.Self.PlayOper(playerIndex, oper, pai);
		deskSeat.ShowOper(playerIndex);	//显示操作玩家头像

		DayTaskWWW.Self.Oper(playerIndex, oper, pai);
		//摄像机震动
		if(playerIndex == 0) ctrCamera.Shake(oper);
		
		#region 具体操作
		switch(oper)
		{
		case PaiOper.OPER_CHUPAI:
            // The local player's discard was animated by the click handler. hold 1 only clears
            // ting highlighting.
            if (playerIndex != 0)
			{
				StartCoroutine(playDapaiAni(playerIndex, pai));
			}
			else
			{
                if (hold == 1)
                {
                    playerHandsPai.tingpai(0, false);
                }
			}
			
			break;
            
		case PaiOper.OPER_CHI_L://算两张牌
		case PaiOper.OPER_CHI_M:
		case PaiOper.OPER_CHI_R:
		case PaiOper.OPER_PENG://算两张
		case PaiOper.OPER_MGANG:
		case PaiOper.OPER_BGANG:
		case PaiOper.OPER_AGANG:
			StartCoroutine(playOperAni(playerIndex, oper, pai));
			// An added kong keeps its tile in CurrPaiVal so a robbing-kong check can find it.
			if(oper == PaiOper.OPER_BGANG)//算明杠
			{
				currDeskData.CurrPaiVal = pai;	//用于补杠查询
			}
			break;
		 
		case PaiOper.OPER_PIZI:
		case PaiOper.OPER_LAIZIG:
		case PaiOper.OPER_BUHUA:
			SoundHelper.Self.PlaySound("gangpai");	//杠牌 补花
			StartCoroutine(playLzgangAni(playerIndex, oper, pai));
			break;
        case PaiOper.OPER_TING:
            currDeskData.haveTingpai[playerIndex] = true;
            // times starts at 0 on each call, so it reaches 1 here and the ting sound plays every
            // time.
            times = times + 1;
            if (times < 2)
            {
                SoundHelper.Self.PlaySound("ting");
                SoundHelper.Self.SetBackSound(0.01f, 1f);
                times = 0;
            }
            // For the opponent's ting, the discarded tile is animated and their winning tiles are
            // computed only if the local player has already declared ting. For the local player,
            // the countdown switches to auto.
            if (playerIndex != 0)
            {
                uiGameOper.Self.objtingArr[1].SetActive(true);
                if (currDeskData.haveTingpai[0] == true)
                {
                    Hupai[playerIndex] = mjHelper.uiHupai(playerIndex, pai);
                }
                StartCoroutine(playDapaiAni(playerIndex, pai));
            }
            else
            {
                uiDaojishi.Self.IsAutoState = true;
                uiGameOper.Self.objtingArr[0].SetActive(true);
            }
            StartCoroutine(playTingAni(playerIndex));
            break;
        case PaiOper.OPER_JIABEI:
            // hold carries the doubling count shown on the label. For the local player it is also
            // stored as YiJiab.
            uiGameOper.Self.lblJbCi[playerIndex].text = hold.ToString();
            if (playerIndex == 0 )
            {
                currDeskData.YiJiab = hold;
                // Restarts the countdown after a local doubling. If it is the local player's turn,
                // the discard countdown starts, in auto mode when ting is declared. Otherwise the
                // operation countdown starts, but only if an operation is pending.
                if (Self.playerHandsPai.CanChupai == true)
                {
                    if (currDeskData.haveTingpai[0] == true)
                    {
                        uiDaojishi.Self.IsAutoState = true;
                    }
                    uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU, 8f);
                }
                else if (currDeskData.CurrOper > PaiOper.OPER_BEGIN)
                {
                    uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_OPER, 8f);
                }
                
            }
            StartCoroutine(playJiaBeiAni(playerIndex));
            break;
		// Marks the winner, plays the win on the hand, stores the tile for G_SetLeftPai, and
		// clears every ting marker and colour lock.
		case PaiOper.OPER_HU:
			currDeskData.HaveHupai[playerIndex] = true;
			playerHandsPai.ActiveOperPai(pai, oper);
            playerHandsPai.PlayerHuAni(playerIndex, pai);
            hulastpai = pai;//保存胡牌的牌为游戏最后一张牌
			playerDachupai.Hide(true);
			PaiArr.ReColor();	//手上的牌全部回复正常颜色
			PaiArr.UnLockColor();	//手上的牌全部解锁
            playerHandsPai.tingpai(0, false);

            uiGameOper.Self.ShowTingBtn(false);
            for (int n = 0; n < uiGameOper.Self.objtingArr.Length; n++)
            {
                uiGameOper.Self.objtingArr[n].SetActive(false);
            }
            break;
        // Falls into default and does nothing.
        case PaiOper.OPER_ZHAHU:
            
		default:
			break;
		}
		#endregion
	}

    #endregion
    /// <summary>
    /// Shows the ting banner for one second: objtingArr[3] for the opponent, [4] for the local
    /// player.
    /// </summary>
    IEnumerator playTingAni(byte playerIdx)
    {
        if (playerIdx != 0)
        {
            uiGameOper.Self.objtingArr[3].SetActive(true);
            yield return new WaitForSeconds(1.0f);
            uiGameOper.Self.objtingArr[3].SetActive(false);
        }
        else
        {
            uiGameOper.Self.objtingArr[4].SetActive(true);
            yield return new WaitForSeconds(1.0f);
            uiGameOper.Self.objtingArr[4].SetActive(false);
        }
    }
    /// <summary>
    /// The doubling icon appears, the count label follows 0.5 s later, and the icon hides after
    /// another second while the label stays visible.
    /// </summary>
    IEnumerator playJiaBeiAni(byte palyeridx)
    {
        uiGameOper.Self.objBeiArr[palyeridx].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        uiGameOper.Self.lblJbCi[palyeridx].gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        uiGameOper.Self.objBeiArr[palyeridx].SetActive(false);
    }
    //==========结算显示=============
	public void G_Hupai(GameHuRet ret)
	{
        StartCoroutine(laterShowHu(ret));
	}
    IEnumerator laterShowHu(GameHuRet ret)
    {
        yield return new WaitForSeconds(2.0f);
        uiSuanfen.Self.ShowHupai(ret);
    }
	/// <summary>
	/// Starts settlement and sets the state to SUANFEN, which MessageLogic_event_Desk checks for
	/// type 4. On a win, the winner's hand, flowers and melds are copied into sf. A drawn game runs
	/// huanzhaung, which ends in G_SuanFenOver.
	/// </summary>
	public void G_Suanfen(SuanfenRet sf)
	{
        uiGameOper.Self.Hide();
        uiGameOper.Self.ShowTingBtn(false);
        playerHandsPai.Setroundtrun(false, false);
		MessageLogic.OnGameSuanFen();
		currDeskData.CurrGameState = (int)MJGameState.GAMESTATE_SUANFEN;
		DayTaskWWW.Self.Suanfen(sf);
		uiLaizi.Self.Init() ;
        if (sf.isHuangzhuang == false)
        {
            sf.hands = playerHandsPai.GetPlayerPai(sf.WinnerIndex);
            sf.buhua = playerBuhuaPai.GetPlayerPai(sf.WinnerIndex);
            sf.cpg = playerCpgPai.GetPlayerPai(sf.WinnerIndex);
            // Counts nonzero flower entries as bs.
            int bs = 0;
            foreach (var idx in sf.buhua)
            { 
                if (idx > 0)
                {
                    bs++;
                }
            }
            // Counts tiles equal to LaiziArr[0] in the winner's hand and melds. For example, two
            // in hand and one in a meld give 3. A count above 0 for a local win reports Daibaipai;
            // LaiziArr must hold at least one entry here.
            int dblpcount = 0;
            foreach (var i in sf.hands)
            {
                if (i == currDeskData.LaiziArr[0])
                {
                    dblpcount++;
                }
            }
            foreach (var i in sf.cpg)
            {
                if (i == currDeskData.LaiziArr[0])
                {
                    dblpcount++;
                }
            }
            if (sf.WinnerIndex == 0 && dblpcount > 0)
            {
                DayTaskWWW.Self.Daibaipai();
            }
            sf.AddStringAnim(bs, dblpcount);
            
        }
        uiMainOper.Self.Hide();
        if (sf.isHuangzhuang == false)
        {
            StartCoroutine(playSuanfenAni(sf));
        }

        else
        {
            StartCoroutine(huanzhaung());
        }
            
        uiBtnFunction.Self.Init();
	}
	#region ReSet牌局数据
	/// <summary>
	/// Rebuilds a round from server data. Each dachuArr record is [operation, site id, tile], and
	/// site ids are mapped to player indices through siteidxs. Melds spread over several records
	/// are folded into one meld, and the follow-on records are marked OPER_BEGIN so the loop skips
	/// them.
	/// </summary>
	public void G_ReConnect(byte[] hands, List<byte> mypai,byte leftNum, byte zhuangidx, byte[] saizi, byte pizi, List<byte> laiziArr, List<byte> gangArr, int caifu,
		List<byte[]> dachuArr, byte waitfor,byte jbci,byte yijbci,byte ting0,byte ting1,byte lastpai, byte lastpai1)
	{
        int dctotal = dachuArr.Count;
		int gangcount = 0;
        djlast = lastpai1;
		MessageLogic.OnGameStart();	//最先执行
		uiMainOper.Self.Hide();

		uiUserinfo.Self.Reconnect();
		uiLaizi.Self.Show(laiziArr, gangArr);

		PaiArr.SetLaizi(laiziArr, gangArr);
		currDeskData.GangArr = gangArr;
		currDeskData.LaiziArr = laiziArr;
		currDeskData.CaifuPower = caifu;
		currDeskData.DeskDijin = Room.currRoomInfo.diJin * caifu;
        byte[] siteidxs = new byte[2];
        if (ting0 != 0 || ting1 != 0)
        {
            SoundHelper.Self.PlaySound("ting");
            SoundHelper.Self.SetBackSound(0.01f, 1f);

        }
        // Site ids 0 and 1 are mapped to player indices, and each player's doubling count and mute
        // flag are copied.
        for (byte i = 0; i < 2; i++)
        {
            siteidxs[i] = Desk.GetPlayerIndexBySiteId(i);
            
            currDeskData.JiaBeiVal[siteidxs[i]] = Desk.Players[siteidxs[i]].JiabeiNum;
            currDeskData.JinYan[siteidxs[i]] = Desk.Players[siteidxs[i]].JinYan;
        }
        // A muted local player gets chat turned off.
        if (Desk.Players[0].JinYan == 1)
        {
            UIFrmGameChat.Self.NoChat(1, null);
        }
        uiUserinfo.Self.ReShowUserBei(currDeskData.JiaBeiVal);
		uiBtnFunction.Self.ReShow();
		G_CameraAni();

		UIManage.Self.GetFrm<UIFrmTips>().Hide();
		deskSeat.ShowZhuang(zhuangidx);
		
		List<byte>[] dapai = new List<byte>[4];	//玩家的出牌
		List<byte>[] buhua = new List<byte>[4];	//玩家的补花
		List<byte>[] cpgpai = new List<byte>[4];	//玩家的碰杠的牌
		List<PaiOper>[] cpgOper = new List<PaiOper>[4];	//玩家的碰杠操作(和前面对应)
		for(int i=0; i<4; ++i)
		{
			dapai[i] = new List<byte>();
			buhua[i] = new List<byte>();
			cpgpai[i] = new List<byte>();
			cpgOper[i] = new List<PaiOper>();
		}
		
		//处理数据
		for(int i=0; i<dctotal; ++i)
		{
			// Skips bookkeeping records and records already consumed by an earlier meld.
			if(dachuArr[i][0] <= (int)PaiOper.OPER_BEGIN)
			{
				continue;
			}
			
			PaiOper OPER = (PaiOper)dachuArr[i][0];
			byte siteidx = siteidxs[dachuArr[i][1]];
			byte siteidx1;
			byte pai = dachuArr[i][2];
			switch(OPER)
			{
			case PaiOper.OPER_CHUPAI:	//出牌
				dapai[siteidx].Add(pai);
				mjHelper.Re_Oper(siteidx, OPER, pai, 0);
				break;
				
			case PaiOper.OPER_CHI_L:
			case PaiOper.OPER_CHI_M:
			case PaiOper.OPER_CHI_R:
			case PaiOper.OPER_PENG:
				// Chi or peng uses the next two records. The owner is the seat in record i+1, and
				// the meld is stored by its smallest tile. For example, tiles 5, then 4, then 6
				// give min(4, 5) = 4, and 6 is not ≤ 4, so 4 is stored.
				siteidx1 = siteidxs[dachuArr[i+1][1]];
                byte pengpai;
                if (dachuArr[i+1][2] <= pai)
                {
                    pengpai = dachuArr[i+1][2];
                }
                else
                {
                    pengpai = pai;
                }
                if (dachuArr[i + 2][2] <= pengpai)
                {
                    pengpai = dachuArr[i + 2][2];
                }
                cpgpai[siteidx1].Add(pengpai);
				cpgOper[siteidx1].Add(OPER);
				dachuArr[i+1][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				dachuArr[i+2][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				mjHelper.Re_Oper(siteidx1, OPER, pengpai, 0);
				break;
				
			case PaiOper.OPER_MGANG:
				// An exposed kong takes its owner from record i+1 and consumes the next three
				// records.
				siteidx1 = siteidxs[dachuArr[i+1][1]];
				cpgpai[siteidx1].Add(pai);
				cpgOper[siteidx1].Add(OPER);
				dachuArr[i+1][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				dachuArr[i+2][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				dachuArr[i+3][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				++gangcount;
				mjHelper.Re_Oper(siteidx1, OPER, pai, 0);
				break;
				
			// An added kong is a single record owned by its own seat.
			case PaiOper.OPER_BGANG:
				cpgpai[siteidx].Add(pai);
				cpgOper[siteidx].Add(OPER);
				++gangcount;
				mjHelper.Re_Oper(siteidx, OPER, pai, 0);
				break;
				
			// A concealed kong is owned by its own seat and consumes the next three records.
			case PaiOper.OPER_AGANG:
				cpgpai[siteidx].Add(pai);
				cpgOper[siteidx].Add(OPER);
				dachuArr[i+1][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				dachuArr[i+2][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				dachuArr[i+3][0] = (int)PaiOper.OPER_BEGIN;	//这条操作忽略
				++gangcount;
				mjHelper.Re_Oper(siteidx, OPER, pai, 0);
				break;
				
			// Flowers and wild kongs go to the flower area and are counted in gangcount, which is
			// passed to playerDeskPai.ReConncet with leftNum.
			case PaiOper.OPER_PIZI:
			case PaiOper.OPER_LAIZIG:
			case PaiOper.OPER_BUHUA:
				buhua[siteidx].Add(pai);
				++gangcount;
				mjHelper.Re_Oper(siteidx, OPER, pai, 0);
				break;
				
			default:break;
			}
		}
		currDeskData.Jbcishu = jbci;
        currDeskData.YiJiab = yijbci;
        // Restores ting markers. Only the local player's winning tiles are recomputed, from mypai
        // and lastpai, and stored in retHu under TingHuVal.
        if (ting1 != 0)
        {
            currDeskData.haveTingpai[1] = true;
            uiGameOper.Self.objtingArr[1].SetActive(true);
        }
        if (ting0 != 0)
        {
            currDeskData.haveTingpai[0] = true;
            uiGameOper.Self.objtingArr[0].SetActive(true);
            Hupai[0] = mjHelper.djhupai(mypai, lastpai);
            currDeskData.retHu[currDeskData.TingHuVal] = Hupai[0];
        }
		// The discard pile gets 100 when waitfor is 0 or 1. Above 1, it gets the seat of the last
		// record in the log.
		byte dclast = 100;
		if(waitfor > 1)
		{
			dclast = siteidxs[dachuArr[dachuArr.Count-1][1]];	//最后一次出牌的siteid
		}	
		
		//初始化HandsPai
		playerHandsPai.ReConncet(hands, mypai, lastpai);
       
        
		//碰杠
		playerCpgPai.ReConnect(cpgpai, cpgOper);
		playerBuhuaPai.ReConncet(buhua);
		playerDeskPai.ReConncet(zhuangidx, saizi, leftNum, gangcount, pizi);
		playerDachupai.ReConncet(dapai, dclast);
		
		//判断辅助工具
		mjHelper.ReConncet(laiziArr, gangArr, mypai, cpgpai[0], cpgOper[0]);

		currDeskData.DeskLeftPai = leftNum;
		// waitfor 1 means it is the local turn: a pending flower is sent if tiles remain,
		// otherwise the discard countdown starts. waitfor 2 means another player discarded, and a
		// pass (GUO) is sent. Other values send nothing.
		if(waitfor == 1)
		{
			byte pai = mjHelper.checkBuhua();
			if(pai != 0 && leftNum > 0)//自己补花且剩余牌数不等于0 发送补花
            {
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_BUHUA, pai, 0);
			}
			else//自己轮到出牌
			{
				uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU, 8f);
			}
		}
		else if(waitfor == 2)//别人出牌
		{
			GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
		}
    }
    /// <summary>
    /// Win reveal: 1 s to settle sounds, 3 s of camera focus on the winning hand, 1.5 s for the
    /// tiles to fall, then the settlement panel. That is about 5.5 s in total.
    /// </summary>
    IEnumerator playSuanfenAni(SuanfenRet sf)
    {
		
        playerCpgPai.To3D();
        playerHandsPai.Setroundtrun(false, false);
        SoundHelper.Self.PlayStop();
        SoundHelper.Self.PlayBackSound();
        SoundHelper.Self.SetBackSound(0.3f, 1f);
        yield return new WaitForSeconds(1.0f);
		
		playerHandsPai.PlayDaoPaiAnim(1);
		ctrCamera.LaiziBegin(playerHandsPai.GetLookAtPai().transform, 0.5f);
        yield return new WaitForSeconds(3.0f);
		
        ctrCamera.LaiziEnd2(0.5f); //摄像机动画 还原
		
		uiUserinfo.Self.HideUser(0);	//先隐藏头像
		
		playerHandsPai.PlayDaoPaiAnim(2);

        PaiArr.ReColor();	//手上的牌全部回复正常颜色
        PaiArr.UnLockColor();	//手上的牌全部解锁
        yield return new WaitForSeconds(1.5f);
        uiSuanfen.Self.ShowSuanfen(sf,true);
        SoundHelper.Self.PlaySound("hupai");
		
    }
	#endregion
	#region 处理除玩家以外的牌
	/// <summary>
	/// Lays open the wall, the other hands and their concealed kongs. hulastpai is passed so the
	/// hand view knows the winning tile.
	/// </summary>
	public void G_SetLeftPai(List<byte>[] PlayerHandpai, List<byte>[] PlayeragangPai, List<byte> DeskPai, byte[] lastpai)
	{
        playerDeskPai.SetLeftPai(DeskPai);
        
		playerHandsPai.SetLeftPai(PlayerHandpai,hulastpai);
        
		playerCpgPai.SetLeftPai(PlayeragangPai);
		
	}

	/// <summary>
	/// Drawn-game path: clears every ting marker, shows the draw effect for 5 s, drops the hands
	/// after 1 s, and closes settlement 2 s later.
	/// </summary>
	IEnumerator huanzhaung()
	{
        for (int i = 0; i < uiGameOper.Self.objtingArr.Length; i++)
        {
            uiGameOper.Self.objtingArr[i].SetActive(false);
        }
        SoundHelper.Self.PlayStop();
        SoundHelper.Self.PlayBackSound();
        SoundHelper.Self.SetBackSound(0.3f, 1f);
        uiGameOper.Self.objtingArr[1].SetActive(false);
        playerCpgPai.To3D();
        playerHandsPai.Setroundtrun(false, false);
       
		EffectHelper.Self.ShowEffect(EffectNameIndex.Huang, gameObject.transform,5f);
		
		playerHandsPai.tingpai(0, false);
		PaiArr.ReColor();	//手上的牌全部回复正常颜色
		PaiArr.UnLockColor();	//手上的牌全部解锁
		yield return new WaitForSeconds(1f);
		playerHandsPai.PlayDaoPaiAnim(3);
		yield return new WaitForSeconds(2f);
		G_SuanFenOver();
	}
    #endregion

    #region 赖皮Ani
    /// <summary>
    /// Flips the indicator tile at the wall head, zooms the camera on it for 2 s, marks and
    /// re-sorts the local hand's wild tiles, then sends 4.11. The whole sequence takes about 3.8 s.
    /// </summary>
    IEnumerator playFanlaiziAni(byte pizi)
    {
        float aniDeltaTime = 0.7f;

        Transform headpos = playerDeskPai.Head.transform;
        playerDeskPai.Fapai(1,true);

        playerDeskPai.LaiziPi.PaiVal = pizi;
        playerDeskPai.LaiziPi.transform.position = headpos.position;
        playerDeskPai.LaiziPi.transform.rotation = headpos.rotation;
        playerDeskPai.LaiziPi.Visible = true;
        playerDeskPai.LaiziPi.PlayAni(MjAni.mjTurnOverAni, true);
        yield return new WaitForSeconds(aniDeltaTime);
        playerDeskPai.UpdateLaiziPos(true);

        yield return new WaitForSeconds(0.1f);

        ctrCamera.LaiziBegin(playerDeskPai.LaiziPi.transform, 0.5f);  //镜头突出

        yield return new WaitForSeconds(2.0f);

        ctrCamera.LaiziEnd(0.5f);                   //镜头转回
        yield return new WaitForSeconds(0.5f);
        playerHandsPai.SetLaiziFlg(0);
        playerHandsPai.SortHandsPai(0, true);
        uiLaizi.Self.Show(currDeskData.LaiziArr, currDeskData.GangArr);
		yield return new WaitForSeconds(0.5f);
        GameMsg.Self.SendMsg_4_11();
        playerDeskPai.Hide();



	}
    #endregion


	#region 开始 Ani
	//开始发牌动画
	IEnumerator playFapaiAni(byte zhuangIdx, byte[] saizi)
	{
		float aniDeltaTime = 0.1f;

        yield return new WaitForSeconds(5.0f);
        uiGameBegin.Self.Hide();
        yield return new WaitForSeconds(1.0f);
        uiUserinfo.Self.ShowUserBei(currDeskData.JiaBeiVal);
        yield return new WaitForSeconds(1.0f);
		deskSeat.ShowZhuang(zhuangIdx);

		SoundHelper.Self.PlaySound("begin");	//开始音效
		yield return new WaitForSeconds(0.5f);
		
		playerDeskPai.Show();
		ctrSaizi.Play(saizi[0], saizi[1], 1.5f);	//丢骰子
		SoundHelper.Self.PlaySound("saizi");
		yield return new WaitForSeconds(1.5f);
		
		//发牌
		for(int i=0; i<3; ++i)
		{
			for(int j=0; j<2; ++j)
			{
				playerDeskPai.Fapai(4, true);	//桌子上面的牌减少
				playerHandsPai.Fapai(zhuangIdx, (i*4+1) , 4);
				zhuangIdx = (byte)((zhuangIdx + 1) % 2);
				yield return new WaitForSeconds(aniDeltaTime);
			}
			
			playerHandsPai.To3DD(zhuangIdx);	//摆成3D状态
		}
		
		playerDeskPai.Fapai(0);
		playerDeskPai.Fapai(3);
		
		// The dealer then receives slots 13 and 0, and the other seat receives slot 13 in the loop
		// below.
		playerHandsPai.Fapai(zhuangIdx, 13);
		playerHandsPai.Fapai(zhuangIdx, 0);
		zhuangIdx = (byte)((zhuangIdx + 1) % 2);
		yield return new WaitForSeconds(aniDeltaTime);
		//补最后一张牌
		for(int i=0; i<1; ++i)
		{
			playerDeskPai.Fapai(1, true);
			playerHandsPai.Fapai(zhuangIdx, 13);
			zhuangIdx = (byte)((zhuangIdx + 1) % 2);
			yield return new WaitForSeconds(aniDeltaTime);
		}
		
		//告诉后台牌局开始，发发牌完成消息：4.10
		GameMsg.Self.SendMsg_4_10();

		yield return new WaitForSeconds(1f);
	}

    #endregion
	#region 处理杠 补花 痹子
	/// <summary>
	/// Moves a replacement tile from the wall to the flower player's hand. For the local player it
	/// checks for another flower and either sends it or sends NOTIFY, so the chain keeps going
	/// until the hand has no flowers left.
	/// </summary>
	IEnumerator playBuhuaAnim(byte palyeridx, byte pai)
	{
		playerDeskPai.Fapai(1, false);
		playerDeskPai.UpdateLaiziPos(true);
		
		playerHandsPai.Qipai(palyeridx, PaiOper.OPER_BUHUA, pai);
		yield return new WaitForSeconds(0.5f);
		playerHandsPai.SortHandsPai(palyeridx, false);
		
		if(palyeridx == 0)	//轮到自己
		{
			byte paival = mjHelper.checkBuhua();
			if(paival != 0)
			{
				GameMsg.Self.SendMsg_4_13((byte)BuhuaArg.SEND, paival);	//继续补花
			}
			else
			{
				GameMsg.Self.SendMsg_4_13((byte)BuhuaArg.NOTIFY, paival);	//告诉后台自己补花完成
			}
		}
		yield return 1;
	}
    #endregion
	#region 其他玩家的操作
	/// <summary>
	/// Draw animation. It clears the last-discard highlight, then takes a tile from the wall head
	/// for a normal draw or the last tile, and from the back after a kong or flower. The local
	/// player's input stays closed until the checks below finish.
	/// </summary>
	IEnumerator playQipaiAni(byte palyeridx, PaiOper oper, byte pai)
	{
        playerDachupai.ClearDachu();
        yield return 1;
		if(oper == PaiOper.OPER_NULL)//非最后一张牌
		{
			playerDeskPai.Fapai(1, true);
			
			playerHandsPai.Qipai(palyeridx, oper, pai);
		}
		else if(oper == PaiOper.OPER_HAIDILAO)//海底捞
		{
			playerDeskPai.Fapai(1, true);
			
			playerHandsPai.Qipai(palyeridx, oper, pai);
			if(palyeridx == 0)//操作是自己
			{
				playerHandsPai.OpenEvents(false);
			}
		}
        else if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG ||
			oper == PaiOper.OPER_PIZI || oper == PaiOper.OPER_LAIZIG || oper == PaiOper.OPER_BUHUA)
		{
			//又两个操作从桌子补一张到手上。。
			playerDeskPai.Fapai(1, false);
			playerDeskPai.UpdateLaiziPos(true);
			
			playerHandsPai.SortHandsPai(palyeridx, false);
			playerHandsPai.Qipai(palyeridx, oper, pai);
			if(palyeridx == 0)	//操作是自己
			{
				playerHandsPai.OpenEvents(false);
				yield return new WaitForSeconds(0.3f);
			}
		}
		
		// The local player's next step: a flower is sent first, except on the last tile. Otherwise
		// the last tile or a declared ting uses the CheckHaidinao path, where auto mode stays on
		// only if ting is declared and no option exists. Any other draw checks self-draw options.
		if(palyeridx == 0)	//操作玩家是自己
		{
			byte buhuapai = mjHelper.checkBuhua();
			if(buhuapai != 0 && oper != PaiOper.OPER_HAIDILAO)
			{
				yield return new WaitForSeconds(0.3f);
                
				GameMsg.Self.SendMsg_4_21(PaiOper.OPER_BUHUA, buhuapai, 0);
			}
			else
			{
				if(oper == PaiOper.OPER_HAIDILAO || currDeskData.haveTingpai[0] == true)
				{
					mjHelper.CheckHaidinao(pai);
					uiGameOper.Self.CheckOper(false, pai);
                    if (mjHelper.CurrOper.Count > 0)
                    {
                        uiDaojishi.Self.IsAutoState = false;
                    }
                    else if (currDeskData.haveTingpai[0] == true)
                    {
                        uiDaojishi.Self.IsAutoState = true;
                    }
                    else
                    {
                        uiDaojishi.Self.IsAutoState = false;
                    }
				}
				else
				{
					mjHelper.CheckOperZimo(pai, currDeskData.DeskLeftPai);
                    yield return 1;
					uiGameOper.Self.CheckOper(false, pai);
				}
				uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU, 8f);

				// Input reopens 0.2 s after the countdown starts.
				yield return new WaitForSeconds(0.2f);
				playerHandsPai.OpenEvents(true);
			}
		}
	}
    /// <summary>
    /// Moves meld tiles from the hand into the meld area and re-sorts the hand. Every meld except
    /// an added kong hides the discard pile.
    /// </summary>
    IEnumerator playOperAni(byte playIndex, PaiOper oper, byte pai)
    {	
		playerHandsPai.HideOperPai(playIndex, oper, pai);
		if (playIndex == 0 && oper == PaiOper.OPER_PENG && playerHandsPai.GetPlayerPai(0).Contains(pai)) currDeskData.BugangPaiNoFen.Add(pai);	//碰的时候手里还有第四张, 补杠不算分
		playerCpgPai.ShowOper(playIndex, oper, pai);
		playerHandsPai.SortHandsPai(playIndex, false);

        if (oper != PaiOper.OPER_BGANG)
        {
            playerDachupai.Hide();
        }

        yield return 1;

        // After the local player's own meld, options are checked without win and the discard
        // countdown starts. An opponent's added kong instead checks whether the local player can
        // rob it, using PaiArr.CurrDachuPai.
        if (playIndex == 0 && playerHandsPai.CanChupai == true)//轮到自己
        {
            mjHelper.CheckOperNoHu(currDeskData.DeskLeftPai);
            uiGameOper.Self.CheckOper(false, pai);

            uiDaojishi.Self.ShowOper((byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU, 8f);

        }
        else if ((playIndex != 0) && (oper == PaiOper.OPER_BGANG))//别人杠牌执行，允许抢杠
        {
            mjHelper.CheckOperQG(PaiArr.CurrDachuPai);
            uiGameOper.Self.CheckOper(true, pai);
        }
    }
	/// <summary>
	/// Moves a tile from the hand to the discard pile and records it in CurrPaiVal.
	/// </summary>
	IEnumerator playDapaiAni(byte playIndex, byte val)
	{
		currDeskData.CurrPaiVal = val;
		playerHandsPai.Chupai(playIndex, val);
		playerDachupai.Chupai(playIndex, val);
		
		yield return new WaitForSeconds(0.1f);
        // While the local player has declared ting, the second SortHandsPai argument is always
        // false; otherwise it is true only for the opponent.
        if (currDeskData.haveTingpai[0] == true)
        {
            playerHandsPai.SortHandsPai(playIndex, false);
		}
        else
        {
            playerHandsPai.SortHandsPai(playIndex, !(playIndex == 0));
		}
		if(playIndex != 0)	//不是自己出牌
		{
            // An opponent's discard is checked for claims. If the local player is in ting and a
            // claim exists, auto mode is switched off so they can choose.
            mjHelper.CheckOper(PaiArr.CurrDachuPai, currDeskData.DeskLeftPai);
            if (currDeskData.haveTingpai[0] == true && mjHelper.CurrOper.Count > 0)
            {
                uiDaojishi.Self.IsAutoState = false;
            }
			uiGameOper.Self.CheckOper(true, val);
		}
	}

    /// <summary>
    /// Moves a flower or wild-kong tile from the hand to the flower area and re-sorts that hand.
    /// </summary>
    IEnumerator playLzgangAni(byte playIndex, PaiOper oper, byte pai)
    {
        playerHandsPai.HideOperPai(playIndex, oper, pai);
        playerBuhuaPai.ShowOper(playIndex, oper, pai);
        playerHandsPai.SortHandsPai(playIndex, false);
        yield return 1;
    }
	#endregion


	/// <summary>
	/// Delegates to mjHelper for tile value val.
	/// </summary>
	public int GetDeskNoShow(byte val)
	{
		return mjHelper.GetDeskNoShow(val);
	}

	/// <summary>
	/// Deactivating the GameObject also stops coroutines started by this component.
	/// </summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
