/*
 * Shows the win (hu) result panel. Show fills five name/multiplier label pairs from a GameHuRet,
 * the desk's base stake and the doubling value, then starts a coroutine for the score label. The
 * panel hides itself in Awake and becomes visible only through Show. numberAni keeps running after
 * Show returns and writes the label once per frame until every digit has settled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientSocket;
using System.Linq;//排序

public class uiHuPai : MonoBehaviour
    {
        [SerializeField]
        private UILabel[] txtHuname = new UILabel[5];

        [SerializeField]
        private UILabel[] txtHufan = new UILabel[5];
        [SerializeField]
        private UILabel txtDijin;
        [SerializeField]
        private UILabel txtHuType;
        [SerializeField]
        private UILabel txtDefen;

        private GameObject objself;

        private void Awake()
        {
            // Cached before Hide runs, because both Hide and Show act through objself.
            objself = gameObject;
            Hide();
        }

        public void Hide()
        {
            objself.SetActive(false);
        }

        public void Show(GameHuRet ret)
        {
            objself.SetActive(true);
            txtDijin.text = GameRun.Self.currDeskData.DeskDijin.ToString();
            // Every slot starts disabled so only the ones filled for this result show; otherwise
            // slots from a previous result would stay visible.
            foreach (UILabel lable in txtHuname)
            {
                lable.enabled = false;
            }
            foreach (UILabel lable in txtHufan)
            {
                lable.enabled = false;
            }

            // Fan text is read from hufanshu at the same index as the name, so hufanshu needs at
            // least as many entries as are read from huname.
            int hunum = ret.huname.Count;
            if (hunum > 0)
            {
                txtHuname[0].text = ret.huname[0];
                txtHufan[0].text = ret.hufanshu[0];
                txtHuname[0].enabled = true;
                txtHufan[0].enabled = true;
            }
            if (hunum > 1)
            {
                txtHuname[3].text = ret.huname[1];
                txtHufan[3].text = ret.hufanshu[1];
                txtHuname[3].enabled = true;
                txtHufan[3].enabled = true;
            }
            // The multiplier is 2 to the power daigen; for example daigen 3 gives "x8". The name
            // label in slot 1 keeps whatever text it already has.
            if (ret.daigen > 0)
            {
                txtHufan[1].text = "x" + Mathf.Pow(2, ret.daigen).ToString();
                txtHufan[1].enabled = true;
                txtHuname[1].enabled = true;
            }
            // Entry 0 goes to the win-type label, and entries 1 and 2 go to slot 2; huway 2 and 3
            // also show losecount. A huway outside 1 to 5 leaves all three entries null.
            string[] ss=new string[3];
            if (ret.huway == 2)
            {
                ss[0] = GameString.cnString.Sf_zimo + "(" + ret.losecount.ToString() + GameString.cnString.Hu_Jia + ")";
                ss[1] = GameString.cnString.Sf_zimo;
                ss[2] = "+1";
            }
            else if (ret.huway == 1)
            {
                ss[0] = GameString.cnString.sf_dianpao;
                ss[1] = string.Empty;
                ss[2] = string.Empty;
            }
            else if (ret.huway == 3)
            {
                ss[0] = GameString.cnString.Hu_GangKai + "(" + ret.losecount.ToString() + GameString.cnString.Hu_Jia + ")";
                ss[1] = GameString.cnString.Hu_GangKai;
                ss[2] = "x2";
            }
            else if (ret.huway == 4)
            {
                ss[0] = GameString.cnString.Hu_GangPao;
                ss[1] = GameString.cnString.Hu_GangPao;
                ss[2] = "x2";
            }
            else if (ret.huway == 5)
            {
                ss[0] = GameString.cnString.Hu_QiangGang;
                ss[1] = GameString.cnString.Hu_QiangGang;
                ss[2] = "x2";
            }
            txtHuType.text = ss[0];
            txtHuname[2].text = ss[1];
            txtHufan[2].text = ss[2];
            txtHuname[2].enabled = true;
            txtHufan[2].enabled = true;

            //是否加倍
            txtHufan[4].text ="x"+ GameRun.Self.currDeskData.JiaBeiVal[0].ToString();
            // Slot 4 shows only the first JiaBeiVal entry, prefixed with "x".
            txtHufan[4].enabled=true;
            txtHuname[4].enabled = true;
            //赢数
            if (ret.defen > 0)
            {
                StartCoroutine(numberAni(txtDefen, 0, ret.defen, "+", 2.2f));
            }
            else
            {
                // Zero also lands here with a "-" prefix, but numberAni then sees equal numbers
                // and writes a plain "0" with no sign.
                StartCoroutine(numberAni(txtDefen, 0, Math.Abs(ret.defen), "-", 2.2f));
            }
            
        }

        //数字动画
        private IEnumerator numberAni(UILabel lable, long num1, long num2, string flg, float time)
        {
            // Rolls the label from num1 to num2 one digit at a time, last digit first. Both
            // numbers are zero-padded to the same length and the time is split per digit. Each
            // digit spins from its start value toward its end value plus 20, shown mod 10.
            // Example: 0 to 305 pads "0" to "000" and gives each digit 2.2/3 ≈ 0.73 s. The units
            // digit then lerps from 0 to 25 before settling on 5.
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
                // Per-digit share of the time. len0 is at least 1 because a long's ToString is
                // never empty.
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
            // Index of the digit now spinning; it moves from the units digit leftward to 0.
            int currlen = len0 - 1;//当前数字的位置（0位数开始）
            if (num1 == num2)//两个数字相等直接显示
            {
                lable.text = endNum.ToString();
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
                // The loop ends only when a digit's time runs out with no clock reset, which
                // happens after the first digit settles. When the numbers are equal, the loop just
                // waits out one digit time.
                passTime = Time.time - midTime;
                if (bPlayer)
                {
                    string numStr = string.Empty;
                    smoothval = passTime / time;
                    if (passTime < time)
                    {
                        // A spin value of 0 is shown as 1. The start digit is written back right
                        // after the string is built, so bEachNum holds only settled digits.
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
                        // This digit's time is up: it is fixed at its end value, the index moves
                        // left and the clock restarts for the next digit.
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
                        // The first digit gets a fixed 0.4 s instead of the per-digit share; in
                        // the three-digit case above that is 0.4 s instead of 0.73 s.
                        if (currlen == 0)
                        {
                            time = maxNumTime;
                        }
                    }
                    // long.Parse drops the padding, so "005" is shown as "+5" rather than "+005".
                    lable.text = lable_bstr + long.Parse(numStr).ToString();
                }
                // Any yielded value that is not a yield instruction makes Unity resume the
                // coroutine on the next frame, so the label updates once per frame.
                yield return 2;

            }
            yield return 2;
        }
    }
