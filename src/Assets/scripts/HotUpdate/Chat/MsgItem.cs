/*
 * Shows one friend message row in the mail list. It fills the head, nick, text and time from a
 * MyFriendStore and swaps in a downloaded head when one is given. Taps go to the CtrlTips popup
 * and drags go to the owning Email.
 */
using UnityEngine;

public class MsgItem : MonoBehaviour
{

	[SerializeField]
	private Email myemail;
	[SerializeField]
	private UITexture headimg;
	[SerializeField]
	private UILabel lbnick;
	[SerializeField]
	private UILabel lbmsg;
	[SerializeField]
	private UILabel lbtime;

	private MyFriendStore tempval;

	public void Show(MyFriendStore val)
	{
		if(val!=null)
		{
			this.gameObject.SetActive(true);
			tempval = val;
			headimg.mainTexture = ResHelper.Self.GetHeadImg(val.head);
			if(val.newhead!="null")
			{
				GameWWW.GetHeadImg(val.newhead,int.Parse(val.uid),cb_loadHead);
			}
			lbnick.text = val.nick;
			lbmsg.text= val.msg;
			lbtime.text = val.time;
			if(val.MsgType == 2)
			{
				lbmsg.text = ConstString.Constring.strYuYin;
			}
		}else{
			this.gameObject.SetActive(false);
		}

	}
	
	void cb_loadHead(int ret,Texture2D Tex,object uid)
	{
		// The uid check drops a download that arrives after this row has been reused for another
		// entry.
		if(ret==0 && uid.ToString()==tempval.uid)
		{
			headimg.mainTexture = Tex;
		}
	}
	
	void OnClick()
	{
		CtrlTips.Self.ShowMsgTip(tempval);
	}

	void OnDrag()
	{
		myemail.DragMsg();
	}

}
