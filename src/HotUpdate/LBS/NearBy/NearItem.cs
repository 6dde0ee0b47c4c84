/*
 * Shows one nearby player with distance, head, nick and sex, and plots them on MapItems while the
 * row is filled. A static CurrSelect keeps one highlighted row across instances, and a tap opens
 * MyFriendPanel's nearby buttons.
 */
using UnityEngine;
using System;

public class NearItem : MonoBehaviour
{

	[SerializeField]
	private UITexture txhead;
	[SerializeField]
	private UILabel lbnick;
	[SerializeField]
	private UILabel lbdis;
	[SerializeField]
	private UILabel lbsex;
	
	[SerializeField]
	private UISprite bgimg;

	private MyLBSFrind thisval;

	private static NearItem CurrSelect = null;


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
		// Distance is truncated to whole units. From 10000 up it is divided by 10000 and rounded
		// to one decimal, so 25400 shows 2.5 followed by coinScale[4] and strMi, while 9999 shows
		// as is.
		long temp = (long)thisval.distance;
		if(temp>=10000)
		{
			lbdis.text = Math.Round(temp/10000.0f,1)+ConstString.coinScale[4]+ConstString.Constring.strMi;
		}
		else
		{
			lbdis.text = temp.ToString()+ConstString.Constring.strMi;
		}
		txhead.mainTexture = ResHelper.Self.GetHeadImg(val.head);
		if(val.newhead!=string.Empty)
		{
			GameWWW.GetHeadImg(val.newhead,int.Parse(val.uid),cb_loadHead);
		}
		lbnick.text = thisval.nick;
		if(val.sex == 1)
		{
			lbsex.text = ConstString.Constring.strNan;
			lbsex.color = dataStore.Color_Nan;
		}
		else
		{
			lbsex.text =  ConstString.Constring.strNv;
			lbsex.color = dataStore.Color_Nv;
		}

		MapItems.Self.ShowPoint(val);
	}

	void cb_loadHead(int ret,Texture2D Tex,object uid)
	{
		// Ignores a download that lands after the row was reused for another player.
		if(ret==0 && uid.ToString()==thisval.uid)
		{
			txhead.mainTexture = Tex;
		}
	}

	public void sm_click()
	{
		if(thisval!=null)
		{
			MyFriendPanel.Self.ShowNearBtns(thisval);
			Show_Select();
		}
	}
	

	void OnDrag()
	{
		MyFriendPanel.Self.DragNear();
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
