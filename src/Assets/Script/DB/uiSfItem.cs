/*
 * One player's row on the score panel. Awake caches the two labels of each line object. Init
 * resets the row and colours the nick and score labels by whether this row is the winner. The Show
 * methods turn on single parts such as score lines, badges and the doubling text. ShowDefen rolls
 * the final score digit by digit, as the win panel does, but leaves the label untouched when the
 * score is 0.
 */
using UnityEngine;
using System.Collections;

public class uiSfItem : MonoBehaviour {
        [SerializeField]
        private UILabel lbNick;

        [SerializeField]
        private UILabel lbHufen;

        [SerializeField]
        private GameObject flgBaohu;
        [SerializeField]
        private UISprite flgFengding;

        [SerializeField]
        private GameObject[] objItem;

        /// <summary>
        /// Row i holds the "txt00" and "txt01" labels of objItem[i]; with 18 rows, objItem can hold
        /// at most 18 lines.
        /// </summary>
        private UILabel[,] itemArr = new UILabel[18, 2];

        [SerializeField]
        private UILabel txtDefen;

        [SerializeField]
        private UISprite imgDafei;

        [SerializeField]
        private UILabel lbJiabei;//加倍的倍数
        private void Awake()
        {
            Transform tmp = null;
            for (int i = 0; i < objItem.Length; i++)
            {
                tmp = objItem[i].transform;
                // Each line object must have children with these exact names, because the
                // FindChild result is used without a check.
                itemArr[i, 0] = tmp.FindChild("txt00").GetComponent<UILabel>();
                itemArr[i, 1] = tmp.FindChild("txt01").GetComponent<UILabel>();
            }
        }

        public void Init(SuanfenRet ret, int index)
        {
            lbNick.text = ret.userNames;
            foreach (GameObject obj in objItem)
            {
                obj.SetActive(false);
            }
            // The score text is cleared here; ShowDefen with 0 leaves it empty because numberAni
            // writes nothing when both numbers are equal.
            txtDefen.text = string.Empty;
            imgDafei.enabled = false;
            lbJiabei.gameObject.SetActive(false);
            flgBaohu.SetActive(false);
            flgFengding.enabled = false;

            Color backColor;
            Color foreColor;
            Color outLColor;
            // WinnerIndex is compared with this row's index. Non-winners get white text with a
            // blue bottom gradient; the winner gets pale yellow with an orange one.
            if (ret.WinnerIndex != index)
            {
                backColor =new Color32(255,255,255,255);
                foreColor = new Color32(255, 255, 255, 255);
                outLColor = new Color32(0, 69, 163, 255);
            }
            else
            {
                backColor = new Color32(255, 255, 255, 255);
                foreColor = new Color32(255, 254, 154, 255);
                outLColor = new Color32(255, 111, 0, 255);
            }
            lbNick.color = foreColor;
            lbNick.gradientTop = backColor;
            lbNick.gradientBottom = outLColor;
            lbNick.applyGradient = true;
            txtDefen.color = foreColor;
            txtDefen.gradientTop = backColor;
            txtDefen.gradientBottom = outLColor;
            txtDefen.applyGradient = true;
        }

        public void ShowItem(string txt,string fen,int line,bool isWin)
        {
            // line must be below both objItem.Length and 18. ShowItem never hides other lines;
            // only Init hides them again.
            objItem[line].SetActive(true);
           
            Color backColor;
            Color foreColor;
            Color outLColor;
            if (!isWin)
            {
                backColor = new Color32(255, 255, 255, 255);
                foreColor = new Color32(255, 255, 255, 255);
                outLColor = new Color32(0, 69, 163, 255);
            }
            else
            {
                backColor = new Color32(255, 255, 255, 255);
                foreColor = new Color32(255, 254, 154, 255);
                outLColor = new Color32(255, 111, 0, 255);
            }
            itemArr[line, 0].text = txt;
            // Both branches write fen unchanged, so isWin only picks the colours.
            if (isWin)
            {
                itemArr[line, 1].text =  fen ;
            }
            else
            {
                itemArr[line, 1].text =  fen;
            }
            itemArr[line, 0].color =foreColor;
            itemArr[line, 0].gradientTop = backColor;
            itemArr[line, 0].gradientBottom = outLColor;
            itemArr[line, 0].applyGradient = true;

            itemArr[line, 1].color = foreColor;
            itemArr[line, 1].gradientTop = backColor;
            itemArr[line, 1].gradientBottom = outLColor;
            itemArr[line, 1].applyGradient = true;
        }
        public void ShowJiabei(int val)
        {
            lbJiabei.gameObject.SetActive(true);
            lbJiabei.text = val.ToString() + ConstString.Constring.strLoginTip10 + ConstString.Constring.strKaiShi;
        }
        public void ShowBaohu()
        {
            flgBaohu.SetActive(true);
        }
        /// <summary>
        /// The sprite name is "fengd" plus index; index 4 gets an 80x80 size and any other index
        /// 80x40.
        /// </summary>
        public void ShowFengding(int index)
        {
            flgFengding.enabled = true;
            flgFengding.spriteName = "fengd" + index;
            if (index == 4)
            {
                flgFengding.width = 80;
                flgFengding.height = 80;
            }
            else
            {
                flgFengding.width = 80;
                flgFengding.height = 40;
            }
        }
        public void ShowDafei()
        {
            imgDafei.enabled = true;
        }
        public void ShowPaixinfen(string txt)
        {
            lbHufen.text = txt;
        }
        public void ShowDefen(long defen)
        {
            // Zero counts as positive here, but numberAni then writes nothing, so no sign shows.
            string flg = "+";
            if (defen < 0)
            {
                flg = "-";
            }

            SoundHelper.Self.PlaySound("numAdd");
            // The magnitude animates over 1 s. For example, -120 becomes "-" with 0 to 120: three
            // digits at 1/3 s each, except the first digit, which gets 0.4 s.
            StartCoroutine(numberAni(txtDefen, 0, System.Math.Abs(defen), flg, 1f));
        }

        //数字动画
        private IEnumerator numberAni(UILabel lable, long num1, long num2, string flg, float time)
        {
            // Works as on the win panel: the numbers are zero-padded to equal length, the last
            // digit spins first, each digit lerps toward its end value plus 20 shown mod 10, and
            // leading zeros are dropped when written.
            long endNum = num2;
            string lable_bstr = flg;
            float maxNumTime = 0.4f;//最大数字的动画显示时间
            bool bPlayer = false;
            string str1 = num1.ToString();
            string str2 = num2.ToString();
            int len1 = str1.Length;
            int len2 = str2.Length;
            string tmpstr=string.Empty;
            int len0;
            #region 数字对齐
            if (len1 > len2)
            {
                len0 = len1;
                for (int i = 0; i < len0 - len2; i++)
                {
                    tmpstr += "0";
                }
                str2 = tmpstr + str2;
            }
            else
            {
                len0 = len2;
                for (int i = 0; i < len0 - len1; i++)
                {
                    tmpstr += "0";
                }
                str1 = tmpstr + str1;
            }
            #endregion
            //数字转动的速度
            if (len0 > 0)
            {
                time = time / (len0);
            }
            else
            {
                time = 0.3f;
            }

            #region 数字分割对应个十百千万十万百万千万亿位
            int[] bEachNum=new int[len0];
            int[] eEachNum=new int[len0];
            for (int i = 0; i < len0; i++)
            {
                bEachNum[i] = int.Parse(str1[i].ToString());
            }
            for (int i = 0; i < len0; i++)
            {
                eEachNum[i] = int.Parse(str2[i].ToString());
            }
            #endregion
            int currlen = len0 - 1;//当前数字的位置（0位数开始）
            // Unlike the win panel, equal numbers leave the label as it is; the loop below then
            // just waits out one digit time.
            if (num1 == num2)//两个数字相等不做任何处理
            {

            }
            else
            {
                bPlayer = true;
            }
            float passTime = 0f;//时间长度计算器
            float smoothval = 0f;//Lerp参数计数器
            float midTime = Time.time;//定位点
            //数字动画播放器，数字自己折叠的形式前进。
            while (passTime < time)
            {
                passTime = Time.time - midTime;
                if (bPlayer)
                {
                    string numStr = string.Empty;
                    smoothval = passTime / time;
                    if (passTime < time)
                    {
                        // A spin value of 0 is shown as 1, and the settled digit is restored after
                        // the string is built.
                        int mNum = (int)Mathf.Lerp(bEachNum[currlen], (eEachNum[currlen] + 20), smoothval);
                        mNum = mNum % 10;
                        if (mNum == 0)
                        {
                            mNum = 1;
                        }
                        int tmpnum = bEachNum[currlen];
                        bEachNum[currlen] = mNum;
                        for (int i = 0; i < bEachNum.Length; i++)
                        {
                            numStr += bEachNum[i];
                        }
                        bEachNum[currlen] = tmpnum;
                    }
                    else//现阶段数字运动完成，则操作下一个数字
                    {
                        // This digit's time is up: it settles at its end value, and the clock
                        // restarts for the digit to its left.
                        bEachNum[currlen] = eEachNum[currlen];
                        currlen--;
                        if (currlen <= -1)//所有数字动画播放完
                        {
                            numStr = endNum.ToString();
                            bPlayer = false;
                        }
                        else
                        {
                            passTime = 0;
                            midTime = Time.time;
                            for (int i = 0; i < bEachNum.Length; i++)
                            {
                                numStr += bEachNum[i];
                            }
                        }
                        // The first digit spins for a fixed 0.4 s rather than the per-digit share.
                        if (currlen == 0)
                        {
                            time = maxNumTime;
                        }
                    }
                    lable.text = lable_bstr + long.Parse(numStr).ToString();
                }
                // Yielding a plain value resumes the coroutine on the next frame.
                yield return 2;

            }
            yield return 2;
        }
    }
