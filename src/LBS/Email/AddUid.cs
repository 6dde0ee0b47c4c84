/*
 * Looks up a player by a typed ID and offers to add them. sm_click_find stores the ID and sends
 * friendOper 6, and setinfo fills in the result. sm_click_add passes the stored ID and nick to a
 * confirm dialog.
 */
using UnityEngine;

public class AddUid : MonoBehaviour
{
	[SerializeField]
	private UITexture headimg;
	[SerializeField]
	private UILabel lbnick;
	[SerializeField]
	private UIInput input;
	[SerializeField]
	private GameObject btnadd;

	private string uid = string.Empty;
	private string nick = string.Empty;

	public void Show()
	{
		gameObject.SetActive(true);
		input.label.text = "ID:";
		input.value = string.Empty;
		headimg.gameObject.SetActive(false);
		lbnick.text = string.Empty;
		btnadd.SetActive(false);
	}

	public void setinfo(string head,string newhead,string tnick,string uid)
	{

		// With no head, only the nick text is shown and the add button stays as Show left it. The
		// nick field is not updated in this case.
		if(head == string.Empty)
		{
			headimg.gameObject.SetActive(false);
			lbnick.text = tnick;
		}
		else
		{
			headimg.gameObject.SetActive(true);
			headimg.mainTexture = ResHelper.Self.GetHeadImg(head);
			if(newhead!=string.Empty && newhead != "null")
			{
				// The uid parameter shadows the field, which keeps the ID typed in sm_click_find.
				GameWWW.GetHeadImg(newhead,int.Parse(uid),cb_loadHead);
			}
			nick = tnick;

			lbnick.text =  nick;
			btnadd.SetActive(true);
		}

		
	}

	public void sm_click_find()
	{
		if(!UiFrmNewLBS.isLock)
		{
			if(input.value!=string.Empty)
			{
				uid = input.value;

				OperWWW.Self.friendOper(6,uid,string.Empty,false);
			}

		}
	}

	public void sm_click_add()
	{
		if(!UiFrmNewLBS.isLock)
		{
			if(uid!=string.Empty)
			{
				CtrlTips.Self.ShowConfirm(uid,nick);
			}
		}

		// Closes even when locked or when no ID was searched.
		close();
	}

	public void close()
	{
		gameObject.SetActive(false);
	}

	void cb_loadHead(int ret,Texture2D Tex,object uid)
	{
		if(ret==0)
		{
			headimg.mainTexture = Tex;
		}
	}

}
