/*
 * Shows one sent-gift row in the mail list. The item's icon and name come from
 * GameConfig.SrcItemList by the parsed toolid, followed by the recipient and the send time. Drags
 * go to the owning Email.
 */
using UnityEngine;

public class SendGiftItem : MonoBehaviour
{

	[SerializeField]
	private Email myemail;
	[SerializeField]
	private UITexture Icoimg;
	[SerializeField]
	private UILabel lbname;
	[SerializeField]
	private UILabel lbmsg;
	[SerializeField]
	private UILabel lbtime;

	public void Show(SendListItem val)
	{
		if(val!=null)
		{
			this.gameObject.SetActive(true);
			ItemSrc temp = GameConfig.SrcItemList.GetSrcItemById(int.Parse(val.toolid));
			Icoimg.mainTexture = temp.GetItemIco();
			lbname.text = temp.SrcName;
			lbmsg.text = ConstString.Constring.strSendTo+val.ToNick;
			lbtime.text=OperWWW.Self.showTimestr(val.sendt,0);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
	


	void OnDrag()
	{
		myemail.DragSendGift();
	}
}
