/*
 * Runs the Caishen popup. ShowIdx resets it and shows a result for idx 1 or 2, a limit message for
 * 3, or the plain prompt otherwise. The cost is read from GameConfig.LbsCaiShenCost. btnBai starts
 * the spin animation. After one second it either shows the not-enough-money panel or asks LBSOper
 * to spend the cost.
 */
using UnityEngine;
using System.Collections;

public class Caishen : MonoBehaviour {

	[SerializeField]
	private GameObject caishentips;
	[SerializeField]
	private UILabel lbcost;
	[SerializeField]
	private GameObject[] Tipsobj;
	[SerializeField]
	private UILabel lbbingo;
	[SerializeField]
	private GameObject nomoney;
	[SerializeField]
	private UILabel lbnomoeny;
	[SerializeField]
	private UILabel lbZhong;
	[SerializeField]
	private TweenRotation CaishenAni;
	[SerializeField]
	private GameObject btn0;
	[SerializeField]
	private GameObject btn1;


	/// <summary>
	/// Guards btnBai against starting a second coroutine. It is cleared only by ShowIdx or the
	/// insufficient-money path, so after a paid request further taps do nothing until ShowIdx runs
	/// again.
	/// </summary>
	private bool isbai = false;

	private string[] caishencost = new string[]{};

	public void ShowIdx(int idx,string ret)
	{
		this.gameObject.SetActive(true);
		nomoney.SetActive(false);
		caishencost = GameConfig.LbsCaiShenCost.Split('_');
		// The cost string is amount_coinIndex. For example, "500_1" shows 500 followed by
		// CoinName[1].
		lbcost.text =  caishencost[0]+ConstString.CoinName[int.Parse(caishencost[1])];
		isbai=false;
		CaishenAni.transform.localRotation = Quaternion.Euler(Vector3.zero);
		CaishenAni.enabled = false;
		lbbingo.text=string.Empty;
		lbZhong.text = string.Empty;
		switch(idx)
		{
		case 1:
			lbbingo.text = ret;
			lbZhong.text = ConstString.Constring.strCTip0;
			Tipsobj[0].SetActive(false);
			Tipsobj[1].SetActive(true);
			UIManage.Self.GetFrm<UIFrmGetCoin>().Show(ret);
			break;
		case 2:
			lbbingo.text = ret;
			lbZhong.text = ConstString.Constring.strCTip1;
			Tipsobj[0].SetActive(false);
			Tipsobj[1].SetActive(true);
			break;
		case 3:
			cishushangxian();
			break;
		default:
			Tipsobj[0].SetActive(true);
			Tipsobj[1].SetActive(false);
			break;
		}
		caishentips.SetActive(true);

	}

	public void btnBai()
	{
		if(!isbai)
		{
			lbbingo.text=string.Empty;
			lbZhong.text = string.Empty;
			isbai=true;
			CaishenAni.enabled = true;
			StartCoroutine(bai());
		}
	}

	IEnumerator bai()
	{

		yield return new WaitForSeconds(1);


		string[] caishencost = GameConfig.LbsCaiShenCost.Split('_');
		// The cost is re-read at this moment and compared against m_Coin0.
		if(Desk.Players[0].m_Coin0 < long.Parse(caishencost[0]))
		{
			
			isbai=false;
			CaishenAni.transform.localRotation = Quaternion.Euler(Vector3.zero);
			CaishenAni.enabled = false;
			nomoney.SetActive(true);
			btn0.SetActive(true);
			btn1.SetActive(false);
			lbnomoeny.text =  ConstString.CoinName[int.Parse(caishencost[1])]+ConstString.Constring.strBuZu;
		}
		else
		{
			LBSOper.Self.MoneyOper(3,long.Parse(caishencost[0]));
		}
	}
	

	void cishushangxian()
	{
		nomoney.SetActive(true);
		btn0.SetActive(false);
		btn1.SetActive(true);
		// The newline fills the {0} slot of strCTip2.
		lbnomoeny.text = string.Format(ConstString.Constring.strCTip2,"\n");
	}

	public void close()
	{
		gameObject.SetActive(false);

	}

	public void sm_chongzhi()
	{
		UIManage.Self.ShowChongzhi();
	}
	public void sm_moneyclose()
	{
		nomoney.SetActive(false);
	}
}
