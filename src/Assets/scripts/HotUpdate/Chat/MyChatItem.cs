/*
 * Renders one chat line from a packed message string. Entries with no ToOrRecive use the left
 * bubble. Other entries use the right bubble with the local player's head. Voice messages keep
 * their payload in Voice. A tap downloads that payload in a coroutine, then unzips and plays it
 * and relabels both bubbles.
 */
using UnityEngine;
using System;

public class MyChatItem : MonoBehaviour
{
	[SerializeField]
	private GameObject SMS0;
	[SerializeField]
	private UILabel lbsms0;
	[SerializeField]
	private UITexture texturefhead0;
	[SerializeField]
	private UILabel lbtime0;

	[SerializeField]
	private GameObject SMS1;
	[SerializeField]
	private UILabel lbsms1;
	[SerializeField]
	private UITexture texturefhead1;
	[SerializeField]
	private UILabel lbtime1;

	private string Voice = string.Empty;

	public void showSmsbtn(smstotime val)
	{
		if(val == null)
		{
			gameObject.SetActive(false);
			return;
		}
		// Splitting on any of the separator characters must yield exactly ten fields. Index 1 is
		// the head name, 4 the text or voice payload, 5 the sender uid, 8 the type ("2" means
		// voice) and 9 the downloadable head.
		string[] v = val.msg.Split("υσξ".ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
		if(v.Length == 10)
			gameObject.SetActive(true);
		else
		{
			gameObject.SetActive(false);
			return;
		}
		if(val.ToOrRecive==null)
		{
			SMS0.SetActive(true);
			SMS1.SetActive(false);
			if(v[8] != "2")
			{
				lbsms0.text = v[4];
				Voice = string.Empty;
			}
			else
			{
				lbsms0.text = ConstString.Constring.strBoFangYuYin;
				Voice = v[4];
			}

			lbtime0.text = OperWWW.Self.showTimestr(val.stime,0);
			texturefhead0.mainTexture = ResHelper.Self.GetHeadImg(v[1]);

			// int.Parse on field 5 can throw. The error is only logged, and the default head
			// stays.
			try
			{
				if(v[9]!="null")
				GameWWW.GetHeadImg(v[9],int.Parse(v[5]),cb_loadHead0);
			}
			catch(System.Exception ex)
			{
				Debug.LogError(ex.Message);
			}
		}
		else
		{
			SMS1.SetActive(true);
			SMS0.SetActive(false);
			if(v[8] != "2")
			{
				lbsms1.text = v[4];
				Voice = string.Empty;
			}
			else
			{
				lbsms1.text = ConstString.Constring.strBoFangYuYin;
				Voice = v[4];
			}

			lbtime1.text = OperWWW.Self.showTimestr(val.stime,0);
			// Outgoing lines always show the head of Desk.Players[0], not a head from the message
			// fields.
			Player p = Desk.Players[0];
			texturefhead1.mainTexture =  ResHelper.Self.GetHeadImg(p.HeadImgName);
			
			if(p.Newhead!=string.Empty)
			{
				GameWWW.GetHeadImg(p.Newhead,p.m_Uid,cb_loadHead1);
			}

		}

	}

	void cb_loadHead0(int ret,Texture2D Tex,object uid)
	{
		if(ret == 0)
			texturefhead0.mainTexture = Tex;
	}

	void cb_loadHead1(int ret,Texture2D Tex,object uid)
	{
		if(ret == 0)
			texturefhead1.mainTexture = Tex;
	}

	void OnClick()
	{
		if(Voice!=string.Empty)
		{
			// The coroutine is hosted on MessageLogic.instance, so it keeps running if this item
			// is deactivated or reused.
			MessageLogic.instance.StartCoroutine(GameWWW.LyxWWW(Voice,null,5,10,0,DownLoadSoundFinish,new ChatSoundInfo()));
		}
	}

	void DownLoadSoundFinish(int result, float btime, float etime, float delaytime, WWW www,object callbackArg)
	{
		Debug.Log("url="+www.url+"www.bytes="+www.bytes.Length);
		if(result == 0 && www.error==null)
		{
			if(www.bytes.Length>0)
			{

				SoundHelper.Self.PlaySound(Zip.UnZipDate(www.bytes),false);
				lbsms1.text = ConstString.Constring.strBoFangYuYin1;
				lbsms0.text = ConstString.Constring.strBoFangYuYin1;
			}
		}
	}


	void OnDrag()
	{
		ChatTip.Self.BtnDrag();
	}

	public static int ConvertDateTimeInt(DateTime time)  
	{  
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime( new System.DateTime(1970, 1, 1));

		// Returns the whole seconds between time and the Unix epoch taken as local time. The int
		// cast truncates, so 90.7 seconds gives 90.
		return (int)(time - startTime).TotalSeconds;  
	}
	
}
