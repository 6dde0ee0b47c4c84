/*
 * Displays one friend in the friend list and keeps a single highlighted row across all instances
 * through the static CurrSelect. Show resets the row's look each time it is reused, and showtip
 * flags a pending message. A tap clears that flag, opens MyFriendPanel's buttons for the friend
 * and moves the highlight.
 */
using UnityEngine;

public class MyFriendItem : MonoBehaviour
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
	private Animation AniTr;
	[SerializeField]
	private UISprite bgimg;

	private MyFriendStore thisval;

	private static MyFriendItem CurrSelect = null;

	public void Show(MyFriendStore val)
	{
		if(val == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		bgimg.spriteName = "gback2";
		this.gameObject.SetActive(true);
		AniTr.enabled = false;
		thisval = val;
		lbdis.text = string.Empty;
		// Any rotation left on the head by the now disabled animation is reset, so a reused row
		// starts upright.
		txhead.transform.localRotation = Quaternion.Euler(Vector3.zero);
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
			lbsex.text = ConstString.Constring.strNv;
			lbsex.color = dataStore.Color_Nv;
		}
	}

	public void showtip()
	{
		if(thisval.msg!=string.Empty)
		{
			lbdis.text = ConstString.Constring.strNewMsg;
		}

	}

	void cb_loadHead(int ret,Texture2D Tex,object uid)
	{
		// Drops a download that arrives after the row was reused for another friend.
		if(ret==0 && uid.ToString()==thisval.uid)
		{
			txhead.mainTexture = Tex;
		}

	}
	public void sm_click()
	{
		lbdis.text = string.Empty;
		txhead.transform.localRotation = Quaternion.Euler(Vector3.zero);
		if(thisval!=null)
		{
			MyFriendPanel.Self.ShowFriendBtns(thisval);
			Show_Select();
		}
	}

	private void Show_Select()
	{
		bgimg.spriteName = "gback1";
		// Only the previous row's sprite is reset; this row keeps gback1.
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

	void OnDrag()
	{
		MyFriendPanel.Self.DragFriend();
	}

}
