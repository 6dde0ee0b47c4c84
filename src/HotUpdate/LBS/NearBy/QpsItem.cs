/*
 * A list row like NearItem but without a head image. It shows distance, nick and a VIP tag, plots
 * the position on MapItems and keeps one highlighted row in the static CurrSelect.
 */
using UnityEngine;
using System;

public class QpsItem : MonoBehaviour
{

	[SerializeField]
	private UILabel lbnick;
	[SerializeField]
	private UILabel lbdis;
	[SerializeField]
	private UILabel lbsex;
	
	[SerializeField]
	private UISprite bgimg;

	private MyLBSFrind thisval;

	private static QpsItem CurrSelect = null;


	public void Show(MyLBSFrind val)
	{
		if(val==null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);
		bgimg.spriteName = "gback2";
		thisval = val;
		// Same distance rule as NearItem: 10000 or more is divided by 10000 and shown to one
		// decimal, so 12345 shows 1.2.
		long temp = (long)thisval.distance;
		if(temp>=10000)	
		{
			lbdis.text = Math.Round(temp/10000.0f,1)+ConstString.coinScale[4]+ConstString.Constring.strMi;
		}
		else
		{
			lbdis.text = temp.ToString()+ConstString.Constring.strMi;
		}
		lbnick.text = thisval.nick;
		// A nonzero QPSVIP shows VIP and replaces the nick with ActName.
		if(val.QPSVIP==0)
		{
			lbsex.text = string.Empty;
		}
		else
		{
			lbsex.text = "VIP";
			lbsex.color = dataStore.Color_Nv;
			lbnick.text = thisval.ActName;
		}

		MapItems.Self.ShowPoint(val);
	}
	

	
	public void sm_click()
	{
		if(thisval!=null)
		{
			Show_Select();
			MyFriendPanel.Self.ShowQPSBtns(thisval);

		}
	}
	


	void OnDrag()
	{
		MyFriendPanel.Self.DragQPS();
	}	

	private void Show_Select()
	{
		bgimg.spriteName = "gback1";
		if(CurrSelect!=null && CurrSelect!=this)
		{
			CurrSelect.Hide_Select();
		}
		CurrSelect=this;
	}
	
	private void Hide_Select()
	{
		bgimg.spriteName = "gback2";
	}

}
