/*
 * Keeps a count per tile value for player 0's hand and for tiles seen on the table, and from those
 * counts works out which chi, peng, gang, ting and hu operations player 0 can take. Init,
 * ReConncet, SetLaizi, AddPai, Oper and Re_Oper change the stored state. Each Check* method clears
 * CurrOper and then refills it with PlayerOper entries. The hu tests copy the counts into scratch
 * arrays and run the recursive hu23333 search, in which slot ANYTHING_MAJIANG holds wildcards that
 * can fill any gap. A found hu is not final: checkHu sets the asking flag and sends a request, and
 * AskHuCallBack later removes or keeps the HU entry and clears the flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class MJHelper
{
	/// <summary>
	/// These are the candidate values that djhupai, uiHupai and JcTingpai try when they list which
	/// added tile would complete a hand. Only these sixteen values are ever tested there.
	/// </summary>
	byte[] allmj =  new byte[]{1,2,3,4,5,6,7,21,22,23,24,25,26,27,28,29};

	/// <summary>
	/// Holds player 0's count of each tile value, indexed by the value itself. The analysis copies
	/// reuse slot ANYTHING_MAJIANG as a wildcard counter.
	/// </summary>
	sbyte[] MyHandsPai = new sbyte[CNT_STRING_MAX_MAJIANG];
	/// <summary>
	/// Counts the copies of each value seen on the table. Oper and Re_Oper add to it, and
	/// GetDeskNoShow reads it to estimate how many copies are still unseen.
	/// </summary>
	sbyte[] DeskShow = new sbyte[CNT_STRING_MAX_MAJIANG];

	/// <summary>
	/// The caller's lists are kept by reference. checkChi and checkAngang zero the values in either
	/// list before they test. checkLzgang and checkPzgang offer only values from these lists.
	/// </summary>
	List<byte> CurrLaizi = null;
	List<byte> CurrGangpai = null;
	
	/// <summary>
	/// Holds player 0's recorded melds, rebuilt by ReConncet and extended by Oper. Any entry here
	/// disables the all-even hu in checkHu and checkTing, and checkBugang looks for PENG entries
	/// here.
	/// </summary>
	List<PlayerOper> MyOper = new List<PlayerOper>();
	public List<PlayerOper> CurrOper = new List<PlayerOper>();

	/// <summary>
	/// Set when checkHu sends a hu request, and cleared by AskHuCallBack or Init.
	/// </summary>
	bool flgAskingServerHu = false;

	public bool IsAskingHu
	{
		get { return flgAskingServerHu; }
	}
	
	/// <summary>
	/// Compared with the GetHuaseNum index, getPaiHuase and Majiang.Huase. With the default of 0,
	/// the checks based on GetHuaseNum never exclude anything, because that method always leaves
	/// index 0 at zero.
	/// </summary>
	byte queHuase = 0;
	public byte QueHuase
	{
		set{ queHuase = value; }
	}

	/// <summary>
	/// Sets the size of every count array. Tile values are used directly as indexes, so every value
	/// must be below 54.
	/// </summary>
	const int CNT_STRING_MAX_MAJIANG = 54;
	const int ANYTHING_MAJIANG = 43;	//任意牌
	const int AA_MAJIANG = 2; //对子或将
	const int AAA_MAJIANG = 3; //对子或将
	const int ABC_MAJIANG = 1; //对子或将
	
	const int MAX_HAND_CARD_MAJIANG = 14; //最大手牌数
	 
	/// <summary>
	/// Everything must be reset before the counts are rebuilt, because AddPai and Oper only add to
	/// or subtract from the existing arrays.
	/// </summary>
	public void Init(){
		for(int i=0;i<CNT_STRING_MAX_MAJIANG;i++){
			MyHandsPai[i] = 0;
			DeskShow[i] = 0;
		}
		MyOper.Clear ();
		CurrOper.Clear ();
		flgAskingServerHu = false;

		CurrLaizi = null;
		CurrGangpai = null;
		
		CurrCanhuPai = null;
		queHuase = 0;
	}
	
	public byte[] GetHuaseNum()
	{
		return GetHuaseNum (MyHandsPai);
	}

	/// <summary>
	/// Sums the positive counts by range: 1–9 into [1], 10–20 into [2], 21–31 into [3] and 32–40
	/// into [4]. Index [0] stays zero, and slots above 40 are not counted. For example, two copies
	/// of 3 and one copy of 25 give {0,2,0,1,0}.
	/// </summary>
	public byte[] GetHuaseNum(sbyte[] hands)
	{
		byte[] arr = new byte[5];
		for (byte i = 1; i < 10; i++) {
			if(hands[i]>0) arr[1]+=(byte)hands[i];
		}
		for (byte i = 10; i < 21; i++) {
			if(hands[i]>0) arr[2]+=(byte)hands[i];
		}
		for (byte i = 21; i < 32; i++) {
			if(hands[i]>0) arr[3]+=(byte)hands[i];
		}
		for (byte i = 32; i <= 40; i++) {
			if(hands[i]>0) arr[4]+=(byte)hands[i];
		}
		return arr;
	}
	
	/// <summary>
	/// Reads operpai and opertype as parallel lists, driven by operpai.Count. A BGANG entry only
	/// upgrades an earlier PENG record for the same tile, so it must come after that PENG, or it
	/// changes nothing.
	/// </summary>
	public void ReConncet(List<byte> laiziarr, List<byte> gangArr,List<byte> pai,List<byte> operpai, List<PaiOper> opertype)
	{
		CurrLaizi = laiziarr;
		CurrGangpai = gangArr;
		AddPai(pai);
		for (int i=0;i<operpai.Count;i++) {
			if(opertype[i] != PaiOper.OPER_BGANG){
				MyOper.Add(new PlayerOper(0,opertype[i],operpai[i]));
			}else{ //额外处理补杠
				foreach(PlayerOper op in MyOper){
					if(op.Oper == PaiOper.OPER_PENG && op.Pai == operpai[i]){
						op.Oper = opertype[i];
						break;
					}
				}
			}
		}
	}
	
	public void SetLaizi(List<byte> laiziarr, List<byte> gangArr)
	{
		CurrLaizi = laiziarr;
		CurrGangpai = gangArr;
	}
	
	/// <summary>
	/// Counts the tiles in handpai, takes lastpai back out when it is non-zero, and then tries each
	/// allmj value that has fewer than four copies. For each one it adds a copy, tests jiahu and
	/// removes the copy again.
	/// </summary>
	public List<byte> djhupai(List<byte> handpai,byte lastpai)
	{
		List<byte> hupai = new List<byte>();

		sbyte[] tempStr = new sbyte[CNT_STRING_MAX_MAJIANG];
		for (int i = 0; i < tempStr.Length; i++) {
			tempStr[i] = 0;
		}
		
		foreach (byte val in handpai) {
			tempStr[val]++;
		}
		if(lastpai!=0) tempStr[lastpai]--;
		
		foreach(byte val in allmj){
			if(tempStr[val]<4) {
				tempStr[val]++;
				if(jiahu(tempStr)>0) hupai.Add(val);
				tempStr[val]--;
			}
		}
		return hupai;
	}

	/// <summary>
	/// Returns 0, 1 or 2. It scores 1 if hu23333 succeeds, and 1 more if exactly fourteen tiles are
	/// present and every slot holds an even count. Callers only test for a result above zero.
	/// </summary>
	private int jiahu(sbyte[] hands){
		int check = 0;
		if(hu23333(hands)) check++;
		
		int totalcnt = 0;
		for (int i = 0; i < CNT_STRING_MAX_MAJIANG; i++) {
			totalcnt+=hands[i];
		}
		
		if(totalcnt == MAX_HAND_CARD_MAJIANG){ // 牌数达到14张
			// Walks all 54 slots, including the wildcard slot and slots 46 and up.
			foreach(byte num in hands){
				if(num%2!=0) return check;
			}
			check++;
		}
		return check;
	}
	
	public void AddPai(List<byte> pai)
	{
		foreach (byte val in pai) {
			MyHandsPai [val] ++;
		}
	}
	
	public void AddPai(PaiOper oper,byte pai)
	{
		MyHandsPai [pai] ++;
	}

	/// <summary>
	/// Starts from four copies and subtracts the table count, player 0's count and, while
	/// haveTingpai[0] is set, hupaisy(val). For example, 1 on the table and 2 in hand leave 1. A
	/// negative result is returned as 0.
	/// </summary>
	public int GetDeskNoShow(byte val){
		int leftcnt = 4 - DeskShow[val] - MyHandsPai [val];
		if(GameRun.Self.currDeskData.haveTingpai[0])
			leftcnt -= GameRun.Self.hupaisy(val);
		if(leftcnt>0){
			return  (byte)leftcnt;
		}else{
			return 0;
		}
	}

	/// <summary>
	/// Adds every tile of a meld, including the tile taken from the table, while Oper leaves that
	/// tile out. For example, a PENG adds 3 here but 2 in Oper.
	/// </summary>
	public void Re_Oper(byte playerindex, PaiOper oper, byte pai,byte type)
	{
		switch (oper) {
		case PaiOper.OPER_CHUPAI:
			DeskShow [pai] ++;
			break;
		case PaiOper.OPER_CHI_L:
		case PaiOper.OPER_CHI_M:
		case PaiOper.OPER_CHI_R:
			DeskShow [pai] ++;
			DeskShow [pai+1] ++;
			DeskShow [pai+2] ++;
			break;
		case PaiOper.OPER_PENG:
			DeskShow [pai] += 3;
			break;
		case PaiOper.OPER_MGANG:
			DeskShow[pai] += 4;
			break;
		case PaiOper.OPER_BGANG:
			DeskShow [pai] += 1;
			break;
		case PaiOper.OPER_AGANG:
			DeskShow [pai] += 4;
			break;
		case PaiOper.OPER_PIZI:
		case PaiOper.OPER_LAIZIG:
		case PaiOper.OPER_BUHUA:
			DeskShow [pai] += 1;
			break;
		case PaiOper.OPER_HU:
			if(type == 4)
				DeskShow [pai] += 1;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only player 0's hand and melds change; for other players only DeskShow moves. For chi, pai
	/// is the lowest tile of the run, as checkChi builds it. Each removal from the hand is guarded
	/// so a count can't drop below zero. When too few copies are held, nothing is removed, but the
	/// meld is still recorded.
	/// </summary>
	public void Oper(byte playerindex, PaiOper oper, byte pai,byte type)
	{
		switch (oper) {
		case PaiOper.OPER_CHUPAI:
			if (playerindex == 0 && MyHandsPai [pai] > 0)
				MyHandsPai [pai] -= 1;
			DeskShow [pai] ++;
			break;
		case PaiOper.OPER_CHI_L:
			// With CHI_L, the table tile is pai, and the hand gives up pai+1 and pai+2.
			if(playerindex == 0){
				if(MyHandsPai [pai+1] > 0) MyHandsPai [pai+1] -= 1;
				if(MyHandsPai [pai+2] > 0) MyHandsPai [pai+2] -= 1;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow [pai+1] ++;
			DeskShow [pai+2] += 1;
			break;
		case PaiOper.OPER_CHI_M:
			// With CHI_M, the table tile is pai+1.
			if(playerindex == 0){
				if(MyHandsPai [pai] > 0) MyHandsPai [pai] -= 1;
				if(MyHandsPai [pai+2] > 0) MyHandsPai [pai+2] -= 1;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow [pai] ++;
			DeskShow [pai+2] += 1;
			break;
		case PaiOper.OPER_CHI_R:
			// With CHI_R, the table tile is pai+2.
			if(playerindex == 0){
				if(MyHandsPai [pai] > 0) MyHandsPai [pai] -= 1;
				if(MyHandsPai [pai+1] > 0) MyHandsPai [pai+1] -= 1;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow [pai] ++;
			DeskShow [pai+1] += 1;
			break;
		case PaiOper.OPER_PENG:
			if(playerindex == 0){
				if(MyHandsPai [pai] > 1) MyHandsPai [pai] -= 2;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow [pai] += 2;
			break;
		case PaiOper.OPER_MGANG://小心
			if(playerindex == 0){
				if(MyHandsPai [pai] > 2) MyHandsPai [pai] -= 3;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow[pai] += 3;
			break;
		case PaiOper.OPER_BGANG:
			// Upgrades the first matching PENG record in place rather than adding a new meld, so
			// the meld count stays the same.
			if(playerindex == 0){
				if(MyHandsPai [pai] > 0) MyHandsPai [pai] -= 1;
				foreach(PlayerOper op in MyOper){
					if(op.Oper == PaiOper.OPER_PENG && op.Pai == pai){
						op.Oper = oper;
						break;
					}
				}
			}
			DeskShow [pai] += 1;
			break;
		case PaiOper.OPER_AGANG:
			if(playerindex == 0){
				if(MyHandsPai [pai] > 3) MyHandsPai [pai] -= 4;
				MyOper.Add(new PlayerOper(0,oper,pai));
			}
			DeskShow [pai] += 4;
			break;
		case PaiOper.OPER_PIZI:
		case PaiOper.OPER_LAIZIG:
		case PaiOper.OPER_BUHUA:
			if(playerindex == 0 && MyHandsPai [pai] > 0)
				MyHandsPai [pai] -= 1;
			DeskShow [pai] += 1;
			break;
		case PaiOper.OPER_TING:
			if(playerindex ==0){
				// Stores pai as the ting tile in the desk data, and then removes it from the hand
				// like a discard.
				GameRun.Self.currDeskData.TingHuVal = pai;
				if (MyHandsPai [pai] > 0)
					MyHandsPai [pai] -= 1;
			}
			DeskShow [pai] += 1;
			break;
		case PaiOper.OPER_HU:
			// Only a hu of type 4 adds the tile to the table counts.
			if(type == 4)
				DeskShow [pai] += 1;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// A null list counts as empty.
	/// </summary>
	private bool IsLaiziPizi(byte val){
		if(CurrLaizi != null){
			foreach(byte laizi in CurrLaizi){
				if(val == laizi) return true;
			}
		}
		if(CurrGangpai != null){
			foreach(byte gang in CurrGangpai){
				if(val == gang) return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks a tile that another player has shown. Chi, peng and gang are checked only while tiles
	/// remain and haveTingpai[0] is unset. Hu is always checked.
	/// </summary>
	public void CheckOper(Majiang pai,int leftNum)
	{
		CurrOper.Clear();
		GameRun.Self.Tingpai.Clear();

		if (leftNum > 0 && !GameRun.Self.currDeskData.haveTingpai [0]) {
			checkChi (pai);
			checkPeng (pai);
			checkMgang (pai);
		}

		checkHu(pai);
	}
	
	public void CheckOperQG(Majiang pai)
	{
		CurrOper.Clear ();
		
		checkHu (pai);
	}
	
	/// <summary>
	/// Handles val after player 0 has drawn it. val is already counted in the hand, which is why
	/// checkHu(byte) doesn't add it again.
	/// </summary>
	public void CheckOperZimo(byte val,int leftNum)
	{
		CurrOper.Clear();
		GameRun.Self.Tingpai.Clear();

		if (leftNum > 0 && !GameRun.Self.currDeskData.haveTingpai [0]) {
			checkAngang();
			checkBugang (val);
			checkTing(val);
		}
		
		checkHu (val);
	}

	public void CheckHaidinao(byte val)
	{
		CurrOper.Clear ();
		checkHu(val);
	}
	
	/// <summary>
	/// Never checks hu. checkTing runs even when left is zero.
	/// </summary>
	public void CheckOperNoHu(int left)
	{
		CurrOper.Clear();
		GameRun.Self.Tingpai.Clear();

		if (left > 0) {
			checkBuhua ();
			checkAngang ();
			checkBugang (0);
			checkPzgang ();
		}

		checkTing(0);
	}
	
	/// <summary>
	/// Works on a copy with the laizi and gang values zeroed, so they never fill a run. Only tiles
	/// with Owner 1 and a value from 8 to 42 qualify. Each offer stores the lowest tile of the run.
	/// For example, with 23 shown: holding 21 and 22 offers CHI_R 21, holding 22 and 24 offers
	/// CHI_M 22, and holding 24 and 25 offers CHI_L 23.
	/// </summary>
	private void checkChi(Majiang pai){
		byte temp = pai.PaiVal;
		sbyte[] hand = new sbyte[CNT_STRING_MAX_MAJIANG];

		Array.Copy (MyHandsPai, hand, CNT_STRING_MAX_MAJIANG);
		
		if (CurrLaizi != null) {
				foreach (byte laizi in CurrLaizi) {
					hand [laizi] = 0;
				}
		}
		
		if (CurrGangpai != null) {
				foreach (byte gang in CurrGangpai) {
					hand [gang] = 0;
				}
		}
		
		if (pai.Owner == 1 && temp > 7 && temp < (CNT_STRING_MAX_MAJIANG-11)) {
			if (hand [temp - 2] > 0 && hand [temp - 1] > 0)
				CurrOper.Add (new PlayerOper (0, PaiOper.OPER_CHI_R, (byte)(temp - 2)));
			if (hand [temp - 1] > 0 && hand [temp + 1] > 0)
				CurrOper.Add (new PlayerOper (0, PaiOper.OPER_CHI_M, (byte)(temp - 1)));
			if (hand [temp + 1] > 0 && hand [temp + 2] > 0)
				CurrOper.Add (new PlayerOper (0, PaiOper.OPER_CHI_L, temp));
		}
	}
	
	/// <summary>
	/// Needs at least two copies in hand, and the tile must not be in the queHuase group.
	/// </summary>
	private void checkPeng(Majiang pai){
		byte temp = pai.PaiVal;
		if(queHuase == pai.Huase){
			return;
		}

		if(MyHandsPai [temp] > 1){
			CurrOper.Add (new PlayerOper (0, PaiOper.OPER_PENG, temp));
		}
	}
	
	/// <summary>
	/// Needs at least three copies in hand.
	/// </summary>
	private void checkMgang(Majiang pai){
		byte temp = pai.PaiVal;
		if(queHuase == pai.Huase){
			return;
		}

		if(MyHandsPai [temp] > 2){
			CurrOper.Add (new PlayerOper (0, PaiOper.OPER_MGANG, temp));
		}
	}
	
	/// <summary>
	/// Offers every value held exactly four times, after zeroing the laizi and gang values.
	/// getPaiHuase returns 0 for values of 41 and above, so when queHuase is 0 those values are
	/// never offered.
	/// </summary>
	private void checkAngang(){
		sbyte[] hand = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy (MyHandsPai, hand, CNT_STRING_MAX_MAJIANG);
		
		if (CurrLaizi != null) {
			foreach (byte laizi in CurrLaizi) {
				hand [laizi] = 0;
			}
		}
		
		if (CurrGangpai != null) {
			foreach (byte gang in CurrGangpai) {
				hand [gang] = 0;
			}
		}

		for (int i=1; i<CNT_STRING_MAX_MAJIANG; i++) {
			if(hand [i] == 4 && getPaiHuase((byte)i) != queHuase){
				CurrOper.Add (new PlayerOper (0, PaiOper.OPER_AGANG, (byte)i));
			}
		}
	}
	
	/// <summary>
	/// Maps values 1–7 to 1, 8–18 to 2, 19–29 to 3 and 30–40 to 4, and all others to 0.
	/// </summary>
	private byte getPaiHuase(byte val)
	{
		byte huase = 0;
		if (val < 8) huase =1;
		else if (val < 19 ) huase =2;
		else if(val < 30) huase =3;
		else if(val < 41) huase =4;
		
		return huase;
	}

	/// <summary>
	/// Returns the highest value from 46 up that is held, or 0 if none is held. It adds nothing to
	/// CurrOper.
	/// </summary>
	public byte checkBuhua(){
		byte buf = 0;
		for (byte i = 46; i < CNT_STRING_MAX_MAJIANG; i++) {
			if(MyHandsPai[i] > 0){
				buf = i;
			}
		}
		return buf;
	}
	
	/// <summary>
	/// Adds one BGANG entry for each PENG meld whose tile is still in hand.
	/// </summary>
	private void checkBugang(byte val){

		foreach (PlayerOper op in MyOper) {
			if (op.Oper == PaiOper.OPER_PENG) {
				if (MyHandsPai[op.Pai] > 0)
					CurrOper.Add (new PlayerOper (0, PaiOper.OPER_BGANG, op.Pai));
			}
		}
	}
	
	/// <summary>
	/// Offers only the first laizi that is held, then stops.
	/// </summary>
	private void checkLzgang(){
		if (CurrLaizi != null) {
			foreach (byte laizi in CurrLaizi) {
				if (MyHandsPai[laizi] > 0) {
					CurrOper.Add (new PlayerOper (0, PaiOper.OPER_LAIZIG, laizi));
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Offers only the first gang value that is held, then stops.
	/// </summary>
	private void checkPzgang(){
		if (CurrGangpai != null) {
			foreach (byte gang in CurrGangpai) {
				if (MyHandsPai[gang] > 0) {
					CurrOper.Add (new PlayerOper (0, PaiOper.OPER_PIZI, gang));
					return;
				}
			}
		}
	}

	/// <summary>
	/// Tests a tile shown by another player by adding it to a copy of the hand.
	/// </summary>
	private void checkHu(Majiang pai){
		sbyte[] hand = new sbyte[CNT_STRING_MAX_MAJIANG];
		
		Array.Copy (MyHandsPai, hand, CNT_STRING_MAX_MAJIANG);
		hand [pai.PaiVal] ++;
		checkHu(hand, pai.PaiVal);
	}

	private void checkHu(byte val){
		sbyte[] hand = new sbyte[CNT_STRING_MAX_MAJIANG];
		
		Array.Copy (MyHandsPai, hand, CNT_STRING_MAX_MAJIANG);
		checkHu(hand, val);
	}

	/// <summary>
	/// Any count in slots 46 and up blocks a hu. Otherwise hu23333 is tried first. If it fails, the
	/// hand is still accepted with no recorded melds when every slot is even. On success the
	/// request message is sent and HU is offered for val; AskHuCallBack handles the reply.
	/// </summary>
	private void checkHu(sbyte[] hands,byte val){
		bool flg = false;
		sbyte[] cnt = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy (hands, cnt, CNT_STRING_MAX_MAJIANG);
		
		for (int i = 46; i < CNT_STRING_MAX_MAJIANG; i++) { //46~52 hua
			if(cnt [i] > 0)
				return;
		}

		if (hu23333 (cnt)) {
			flg = true;
		} else {
			if (MyOper.Count > 0) {
				return;
			}
			// Has the same contents as cnt, because hu23333 works on its own copy.
			foreach (sbyte num in hands) { // check qi xiao dui
				if (num % 2 != 0)
					return;
			}
			flg = true;
		}
		
		if (flg) {
			flgAskingServerHu = true;
			GameMsg.Self.SendMsg_4_22();
			CurrOper.Add (new PlayerOper (0, PaiOper.OPER_HU, val));
		}
	}

	/// <summary>
	/// A ret of 2 removes every HU offer. When FlgNeedGuoZhuang is set, a total that is not above
	/// LastHuFanShu also removes the offers; a higher total becomes the new LastHuFanShu. For
	/// example, with a last total of 3, a new 3 is removed, while a new 5 is kept and stored.
	/// </summary>
	public void AskHuCallBack(byte ret, long hutype0, long hutype1,long hutype2)
	{
		bool isHu = false;
		if(ret == 2)
			isHu = true;
		if(GameRun.Self.currDeskData.FlgNeedGuoZhuang)
		{
			GameHuRet huinfo = new GameHuRet();
			huinfo.Init(hutype0,hutype1,hutype2);
			if(huinfo.zongfanshu <= GameRun.Self.currDeskData.LastHuFanShu)
				isHu = true;
			else
				GameRun.Self.currDeskData.LastHuFanShu = huinfo.zongfanshu;
		}
		if (isHu) {
			for (int i = CurrOper.Count - 1; i > -1; i--) {
				if (CurrOper [i].Oper == PaiOper.OPER_HU) {
					CurrOper.RemoveAt (i);
				}
			}
		}
		flgAskingServerHu = false;
		uiGameOper.Self.HuInfo(ret,hutype0,hutype1);
	}
	
	/// <summary>
	/// Uses player 0's own hand, or for another player the array filled by djtingpai. It removes
	/// val and then tests each allmj candidate with jiahu.
	/// </summary>
	public List<byte> uiHupai(byte player,byte val)
	{
		List<byte> hupai = new List<byte>();

		sbyte[] tempStr = new sbyte[CNT_STRING_MAX_MAJIANG];
		if (player == 0) {
			Array.Copy (MyHandsPai, tempStr, CNT_STRING_MAX_MAJIANG);
		} else {
			GameRun.Self.playerHandsPai.djtingpai(tempStr);
		}

		sbyte[] tempStr2 = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy (tempStr, tempStr2, CNT_STRING_MAX_MAJIANG);
		tempStr2 [val]--;
		
		foreach(byte pai in allmj){
			if(tempStr2[pai]<4){
				tempStr2[pai]++;
				if(jiahu(tempStr2)>0){
					hupai.Add(pai);
				}
				tempStr2[pai]--;
			}
		}
		return hupai;
	}

	
	/// <summary>
	/// Removes one run from the lowest non-empty slot, using a wildcard for each missing tile. It
	/// then tries to finish the rest both ways: dealAAA on a copy and dealABC on the original. A
	/// slot below 10 can't start a run, so that branch fails. For example, 22, 23 and 24 once each
	/// with no wildcards are emptied by one run, and the next call returns true.
	/// </summary>
	private bool dealABC(sbyte[] ABCString, int begin, int end)
	{
		int now;
		int flgTemp = 0;
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		
		// Treats slots at or below zero as empty, including slots pushed negative by earlier
		// wildcard use.
		for (; ABCString [begin] <= 0 && begin <= end; begin++)
						;//处理以value开头的3张牌的情况
		
		if (begin > end)
						return true;

		if (begin < 10) 
			return false;
		
		for (int i = 0; i < 3; i++) {
			now = begin + i;
			ABCString [now]--;
			// Leaves the slot negative and charges the shortfall to the wildcard slot. The branch
			// fails below, once the wildcard count is under zero.
			if (ABCString [now] < 0) {
				ABCString [ANYTHING_MAJIANG]--;
			} 
		}
		if (ABCString [ANYTHING_MAJIANG] < 0) {
			return false;
		}
		
		Array.Copy(ABCString, tempString, CNT_STRING_MAX_MAJIANG);
		
		//一番牌分析，先判断用万能牌替代的情况，然后判断不用万能牌替代的情况。
		if (dealAAA(tempString, begin, end))
			flgTemp++;
		if (dealABC(ABCString, begin, end))
			flgTemp++;
		
		if (flgTemp > 0)
			return true;
		else
			return false;
	}
	
	//处理以value开头的3张牌的情况
	private bool dealAAA(sbyte[] AAAString,int begin, int end)
	{
		int flgTemp = 0;
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		
		for (; AAAString [begin] <= 0 && begin <= end; begin++)
						;//处理以value开头的3张牌的情况
		if (begin > end)
						return true;

		// Takes three copies from the lowest non-empty slot, adding any shortfall to the wildcard
		// count. For example, one copy with two wildcards leaves -2 in the slot and 0 wildcards,
		// which still passes.
		AAAString [begin] -= AAA_MAJIANG;
		if (AAAString [begin] < 0) {
			AAAString [ANYTHING_MAJIANG] += AAAString [begin];
		}
		
		if (AAAString [ANYTHING_MAJIANG] < 0) {
			return false;
		}
		
		// The copy lets the run branch start from the same state that the triplet branch gets.
		Array.Copy(AAAString, tempString, CNT_STRING_MAX_MAJIANG);
		
		if (dealAAA(AAAString, begin, end))
			flgTemp++;
		
		if (dealABC(tempString, begin, end))
			flgTemp++;
		
		if (flgTemp > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Returns true if either the triplet-first try on a copy or the run-first try on the original
	/// uses up every slot from begin to end.
	/// </summary>
	private bool dealAAA_ABC(sbyte[] cardString, int begin, int end)
	{
		int flgTemp = 0;
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy(cardString, tempString, CNT_STRING_MAX_MAJIANG);
		
		if (dealAAA(tempString, begin, end))
			flgTemp++;
		
		if (dealABC(cardString, begin, end))
			flgTemp++;
		
		if (flgTemp > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	/* 
	 *  4 huase     9 nums for per huase    eyes: 2
	 */
	public bool hu23333(sbyte[] cntString)
	{
		int dan_position = 0;   //  the first current cards
		int end_position = 40;    // 10-20 wan   20-30 bing    30-40  tiao    40 wan neng
		
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy(cntString, tempString, CNT_STRING_MAX_MAJIANG);

		// Finds the lowest non-empty slot up to the wildcard slot. If that slot is the wildcard
		// slot, only wildcards are left and the hand passes. An all-zero array leaves dan_position
		// at 0, the pair loop finds nothing, and the method returns false.
		for (int i = 1; i <= ANYTHING_MAJIANG; i++) {
			if(tempString[i] > 0){
				dan_position = i;
				break;
			}
		}
			
		if (dan_position == ANYTHING_MAJIANG){
			//this is done because all is anything          
			return true;
		}

		//循环找将牌 可能只有最少的是对子
		for (int i = dan_position; i <= end_position; i++) {
			//如果有两张
			if (tempString[i] > 0) {
				//两张 中间只有两种情况 1将 2在ABC里
				tempString[i] -= AA_MAJIANG;
				//这里是解决成为将牌后的剩余牌是否会导致万能牌到负数
				if (tempString[i] + tempString[ANYTHING_MAJIANG] < 0) {
					// Even the wildcards can't cover the pair here, so the pair is put back and
					// the next slot is tried.
					tempString[i] += AA_MAJIANG;
					continue;
				}
					
				//将TEMPSTRING的数量按照使用掉的万能牌数目做一个修改
				if (tempString[i] < 0){
					// For example, one copy plus one wildcard leaves the slot at -1 and uses one
					// wildcard.
					tempString[ANYTHING_MAJIANG] += tempString[i];
				}
				// For example, with 21 twice and 22, 23 and 24 once each, 21 becomes the pair. The
				// triplet branch then fails at 22, and the run branch removes 22 to 24 and
				// succeeds. Only slots holding a real tile are tried as the pair.
				if(!dealAAA_ABC(tempString, dan_position, end_position)){
					//失败的话，就还原成未设置将牌的旧系牌珠。
					Array.Copy(cntString, tempString, CNT_STRING_MAX_MAJIANG); 
					// The failed attempt may have changed any slot, so the whole array is reloaded
					// from the input before the next pair.
					continue;
				}
				return true;
			}
		}
		return false;
	}
	
	private bool Is258Jiang(byte val)
	{
		// Casts the raw tile value to MajiangVal and checks it against the nine listed values.
		MajiangVal mjVal = (MajiangVal)val;
		if (mjVal == MajiangVal.ERTIAO_MAJIANG
		    || mjVal == MajiangVal.WUTIAO_MAJIANG
		    || mjVal == MajiangVal.BATIAO_MAJIANG
		    || mjVal == MajiangVal.ERTONG_MAJIANG
		    || mjVal == MajiangVal.WUTONG_MAJIANG
		    || mjVal == MajiangVal.BATONG_MAJIANG
		    || mjVal == MajiangVal.ERWAN_MAJIANG
		    || mjVal == MajiangVal.WUWAN_MAJIANG
		    || mjVal == MajiangVal.BAWAN_MAJIANG)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Runs the same candidate scan as uiHupai, but appends to the caller's list.
	/// </summary>
	private void JcTingpai(sbyte[] handpai, List<byte> hupai ,byte Tinpai)
	{
		sbyte[] tempStr2 = new sbyte[CNT_STRING_MAX_MAJIANG];
		
		Array.Copy (handpai, tempStr2, CNT_STRING_MAX_MAJIANG);
		tempStr2 [Tinpai]--;
		
		foreach(byte pai in allmj){
			if(tempStr2[pai]<4){
				tempStr2[pai]++;
				if(jiahu(tempStr2)>0){
					hupai.Add(pai);
				}
				tempStr2[pai]--;
			}
		}
	}

	/// <summary>
	/// 乱副胡分析算法
	/// </summary>
	/// <returns>The luanfj.</returns>
	/// <param name="cntString">Cnt string.</param>
	private int huLuanfj(sbyte[] cntString){
		// Returns 0 when the queHuase group is present or any chi meld exists. It returns 1 when
		// every meld tile and every hand tile is 7 or lower, or when all of them pass Is258Jiang.
		// With no melds, the meld flags stay true, so the hand alone decides.
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy(cntString, tempString, CNT_STRING_MAX_MAJIANG);

		if (GetHuaseNum (cntString) [queHuase] > 0) {
			return 0;
		}

		// Index 0 tracks the melds and index 1 tracks the hand, and both must hold.
		bool[] fanGui = {true,true};
		bool[] f258 = {true,true};
		foreach (PlayerOper op in MyOper) {
			if(op.Oper == PaiOper.OPER_CHI_L ||
			   op.Oper == PaiOper.OPER_CHI_M ||
			   op.Oper == PaiOper.OPER_CHI_R)
			{
				return 0;
			}
			if(op.Pai > 7) fanGui[0] = false;
			if(!Is258Jiang(op.Pai)) f258[0] = false;
		}

		for (byte i = 1; i < ANYTHING_MAJIANG; i++) {
			if(tempString[i]>0){
				if(i>7) fanGui[1] = false;
				if(!Is258Jiang(i)) f258[1] = false;
			}
		}

		if((fanGui[0] && fanGui[1]) || (f258[0] && f258[1]))
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// A slot with more than two copies is taken as two pairs of four, and a slot with one or two
	/// copies as one pair; any shortfall comes from the wildcard slot. Returns 1 for exactly seven
	/// pairs, -1 when the wildcards run out or the count differs, and 0 when the queHuase group is
	/// present. For example, three copies with one wildcard use up that wildcard and count as two
	/// pairs.
	/// </summary>
	private int hu7Dui(sbyte[] cntString)
	{
		sbyte[] tempString = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy(cntString, tempString,CNT_STRING_MAX_MAJIANG);

		if (GetHuaseNum (cntString) [queHuase] > 0) {
			return 0;
		}
		
		int cntdui = 0;
		for(int i = 0; i < CNT_STRING_MAX_MAJIANG ; i++){
			if(tempString[i] > 2){
				tempString[i] -= 4;
				cntdui += 2;
			}else if(tempString[i] > 0){
				tempString[i] -= 2;
				cntdui ++;
			}
			if(tempString[i] < 0)
				tempString[ANYTHING_MAJIANG] += tempString[i];
			if(tempString[ANYTHING_MAJIANG] < 0)
				return -1;
		}
		if(cntdui != 7)
			return -1;

		return 1;
	}
	
	/// <summary>
	/// For each held value i, it removes one copy, adds one wildcard and tests both patterns. When
	/// a pattern passes, the real completing tiles are stored under key i. Both patterns can add to
	/// the same key, so a list may repeat a value. A non-empty result goes to retHu and is offered
	/// as TING with val.
	/// </summary>
	private void checkTing(byte val)
	{
		Dictionary<byte,List<byte>> ret = new Dictionary<byte, List<byte>> ();
		sbyte[] hand = new sbyte[CNT_STRING_MAX_MAJIANG];

		sbyte[] tempHand = new sbyte[CNT_STRING_MAX_MAJIANG];

		GameRun.Self.currDeskData.retHu.Clear ();
		
		bool flgHu23333 = true;	//普通胡牌牌型
		bool flgHu7Dui = true;	//七对胡牌牌型

		if (MyOper.Count > 0 )
			flgHu7Dui = false;

		Array.Copy (MyHandsPai, hand, CNT_STRING_MAX_MAJIANG);
		sbyte[] Near = getNearPai ();
		for (byte i = 0; i < CNT_STRING_MAX_MAJIANG; i++) {
			if (hand [i] > 0) {
				if (flgHu7Dui) {
					Array.Copy (hand, tempHand, CNT_STRING_MAX_MAJIANG);
					tempHand [i]--;
					// The single wildcard stands in for the next tile, so a pass means removing i
					// leaves a one-tile wait.
					tempHand [ANYTHING_MAJIANG] = 1;
					if (hu7Dui (tempHand) == 1) {
						Array.Copy (hand, tempHand, CNT_STRING_MAX_MAJIANG);
						tempHand [i]--;
						if (!ret.ContainsKey (i)) {
							ret.Add (i, getTing7Dui (tempHand));
						} else {
							ret [i].AddRange (getTing7Dui (tempHand));
						}
					}
				}

				if(flgHu23333){
					Array.Copy (hand, tempHand, CNT_STRING_MAX_MAJIANG);
					tempHand [i]--;
					tempHand [ANYTHING_MAJIANG] = 1;
					if (hu23333 (tempHand)) {
						Array.Copy (hand, tempHand, CNT_STRING_MAX_MAJIANG);
						tempHand [i]--;
						Debug.LogError("hu2333");
						if (!ret.ContainsKey (i)) {
							ret.Add (i, getTingHu23333 (tempHand, Near));
						} else {
							ret [i].AddRange (getTingHu23333 (tempHand, Near));
						}
					} 
				}
			}
		}

		if (ret.Keys.Count > 0) {
			PlayerOper op = new PlayerOper (0, PaiOper.OPER_TING, val);
			op.tingPaiDic = ret;
			foreach(KeyValuePair<byte,List<byte>> list in op.tingPaiDic){
				Debug.LogError(list.Key + " " + list.Value);
			}
			GameRun.Self.currDeskData.retHu = ret;
			CurrOper.Add (op);
		}
	}
	
	/// <summary>
	/// Returns only the first value held once or three times, which is the unpaired tile.
	/// </summary>
	private List<byte> getTing7Dui(sbyte[] cnstring)
	{
		List<byte> ret = new List<byte> ();
		for (byte i = 0; i < CNT_STRING_MAX_MAJIANG; i++) {
			if(cnstring[i] == 1 || cnstring[i] == 3){
				ret.Add(i);
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Tests each marked value by adding one copy to a fresh copy of the hand.
	/// </summary>
	private List<byte> getTingHu23333(sbyte[] hands,sbyte[] near)
	{
		List<byte> ret = new List<byte> ();
		sbyte[] tempHand = new sbyte[CNT_STRING_MAX_MAJIANG];
		for (byte i = 0; i < CNT_STRING_MAX_MAJIANG; i++) {
			if(near[i] > 0){
				Array.Copy(hands,tempHand,CNT_STRING_MAX_MAJIANG);
				tempHand[i]++;
				if(hu23333(tempHand)){
					ret.Add(i);
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// A held value from 1 to 7 marks only itself, in line with dealABC refusing runs below 10. A
	/// held value of 10 or more marks itself and both neighbours. The listed slots are then
	/// cleared, which drops any marks spilling past the end of a range.
	/// </summary>
	private sbyte[] getNearPai()
	{
		sbyte[] ret = new sbyte[CNT_STRING_MAX_MAJIANG];
		for (byte i = 1; i <8; i++) {
			if(MyHandsPai[i] > 0){
				ret[i] = 1;
			}
		}
		for (byte i = 10; i <CNT_STRING_MAX_MAJIANG; i++) {
			if(MyHandsPai[i] > 0){
				ret[i-1] = 1;
				ret[i] = 1;
				ret[i+1] = 1;
			}
		}
		ret[8] = 0;
		ret[9] = 0;
		ret[19] = 0;
		ret[20] = 0;
		ret[30] = 0;
		ret[31] = 0;
		ret[41] = 0;
		ret[42] = 0;
		return ret;
	}
	
	/// <summary>
	/// Set to null by Init.
	/// </summary>
	public List<byte> CurrCanhuPai = null;
	
	/// <summary>
	/// Returns null when player 0's stored hand holds the queHuase group; this check reads
	/// MyHandsPai, not hands. One wildcard stands in for the next tile. If either pattern then
	/// passes, the real completing tiles are gathered, with the seven-pair tile added only once. An
	/// empty result is also returned as null.
	/// </summary>
	private List<byte> GetCanHuPai(sbyte[] hands)
	{
		if (GetHuaseNum () [queHuase] > 0) {
			return null;
		}
		
		List<byte> ret = new List<byte> ();
		sbyte[] tempHand = new sbyte[CNT_STRING_MAX_MAJIANG];
		sbyte[] tempHand2 = new sbyte[CNT_STRING_MAX_MAJIANG];
		Array.Copy (hands, tempHand, CNT_STRING_MAX_MAJIANG);
		tempHand [ANYTHING_MAJIANG]++;
		if (hu23333 (tempHand)) {
			Array.Copy (hands, tempHand2, CNT_STRING_MAX_MAJIANG);
			ret.AddRange (getTingHu23333 (tempHand2, getNearPai ()));
		}
		
		if (hu7Dui (tempHand) == 1) {
			Array.Copy (hands, tempHand2, CNT_STRING_MAX_MAJIANG);
			foreach (byte val in getTing7Dui (tempHand2)) {
				if (!ret.Contains (val)) {
					ret.Add (val);
				}
			}
		}
		if (ret.Count > 0) {
			return ret;
		} else {
			return null;
		}
	}
}

/// <summary>
/// Pairs an operation with a tile value.
/// </summary>
public class OPERRet
{
	public PaiOper Oper;
	public byte Pai;
	
	public OPERRet(PaiOper oper, byte pai)
	{
		Oper = oper;
		Pai = pai;
	}
}
