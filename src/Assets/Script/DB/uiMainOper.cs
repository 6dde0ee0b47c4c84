/*
 * In-game button bar. ShowGameOper chooses which of the eight buttons in btnArr are visible for a
 * round state and desk type. The click handlers send ready, leave or back-to-hall messages, reset
 * the game with G_Init and hide the bar. All of this acts only while MessageLogic.m_LoginState is
 * 3; otherwise the bar hides. haveClickJixu links sm_Ready_Click to the next ShowGameOper(1): on a
 * desk other than RoukDesk, that call then skips the buttons and starts the round directly.
 */
using UnityEngine;

public class uiMainOper : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] btnArr;//0开始，1继续，2离开，3返回大厅,4分享按钮，5快充按钮，6VIP图标，7语音按钮
        [SerializeField]
        private UILabel btnTxtArr;//1,2,3,4的文字显示。

        private GameObject objSelf;

        /// <summary>
        /// Set by sm_Ready_Click; cleared by GameBegin and by type 2 in ShowGameOper.
        /// </summary>
        private bool haveClickJixu = false;

        /// <summary>
        /// The first instance to wake becomes Self, and later ones do not replace it.
        /// </summary>
        private static uiMainOper self = null;

        public static uiMainOper Self
        {
            get
            {
                return uiMainOper.self;
            }
        }

        private void Awake()
        {
            if (self == null)
            {
                self = this;
            }
            objSelf = gameObject;
            Hide();
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        public void GameBegin()
        {
            haveClickJixu = false;
            Hide();
        }

        /// <summary>
        /// 1继续/开始,2离开/返回大厅，3房主的开始
        /// </summary>
        /// <param name="type"></param>
        public void ShowGameOper(byte type)
        {
            objSelf.SetActive(true);
            if (MessageLogic.m_LoginState == 3)
            {
                // Type 1: RoukDesk shows quick-charge button 5 instead of start button 0 and VIP
                // icon 6. Other desks show start and VIP unless continue was already clicked.
                if (type == 1)
                {
                    if (Desk.DeskType == (byte)Desk_Type.RoukDesk)
                    {
                        btnArr[0].SetActive(false);
                        btnArr[5].SetActive(true);
                        btnArr[6].SetActive(false);
                    }
                    else
                    {
                        if (haveClickJixu)
                        {
                            // Auto-start path: sm_Begin_Click runs its state logic and hides the
                            // bar, then OnLeaveDesk shows the ready state and sends 3_1 with 1.
                            // The return skips the button setup below.
                            sm_Begin_Click();
                            OnLeaveDesk();
                            return;
                        }
                        else
                        {
                            btnArr[0].SetActive(true);
                            btnArr[5].SetActive(false);
                            btnArr[6].SetActive(true);
                        }
                    }
                    btnArr[1].SetActive(false);
                    btnArr[2].SetActive(false);
                    btnArr[3].SetActive(false);
                    btnArr[4].SetActive(true);
                    btnArr[7].SetActive(true);
                }
                else if (type == 2)
                {
                    if (Desk.DeskType == (byte)Desk_Type.RoukDesk)
                    {
                        // The single label shared by buttons 1 to 4 takes its text from the desk
                        // type.
                        btnTxtArr.text = GameString.cnString.btn_QuitDesk;
                    }
                    else
                    {
                        btnTxtArr.text = GameString.cnString.btn_ChangeDesk;
                    }
                    btnArr[0].SetActive(false);
                    btnArr[1].SetActive(true);
                    btnArr[2].SetActive(true);
                    btnArr[3].SetActive(false);
                    btnArr[4].SetActive(true);
                    btnArr[5].SetActive(false);
                    btnArr[6].SetActive(false);
                    btnArr[7].SetActive(true);
                    haveClickJixu = false;
                    // The countdown (mode 3, 10) starts on DeskType 0, or when the local player is
                    // not Desk.Owner.
                    if (Desk.DeskType == 0 || Desk.Owner != Desk.Players[0].Uid)
                    {
                        uiDaojishi.Self.ShowOper(3, 10);
                    }
                }
                else if (type == 3)
                {
                    // Type 3 shows only back-to-hall button 3; button 7 keeps whatever state it
                    // had.
                    btnArr[0].SetActive(false);
                    btnArr[1].SetActive(false);
                    btnArr[2].SetActive(false);
                    btnArr[3].SetActive(true);
                    btnArr[4].SetActive(false);
                    btnArr[5].SetActive(false);
                    btnArr[6].SetActive(false);
                }
            }
            else
            {
                Hide();
            }
        }

        public void Hide()
        {
            // Hide also hides the countdown and ends its auto state. HideSelf below only ends the
            // auto state and leaves the countdown as it is.
            if (uiDaojishi.Self != null)
            {
                uiDaojishi.Self.Hide();
                uiDaojishi.Self.IsAutoState = false;
            }
            objSelf.SetActive(false);
        }
        

        /// <summary>
        /// AI，胡牌此时隐藏，继续按钮出现博友界面显示
        /// </summary>
        public void HideSelf()
        {
            if (uiDaojishi.Self != null)
            {
                uiDaojishi.Self.IsAutoState = false;
            }
            objSelf.SetActive(false);
        }

        /// <summary>
        /// /分享
        /// </summary>
        public void sm_share_click()
        {
            uiBtnFunction.Self.sm_share_click();
            lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_share");
        }
        /// <summary>
        /// 快充
        /// </summary>
        public void sm_kuaichong_click()
        {
            UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], (int)EPayType.EPT_GAME, Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex));
        }

        private void OnLeaveDesk()
        {
            uiGameBegin.Self.ShowReady();
            MessageLogic.SendMsg_3_1(1, 0, 0);
        }
        /// <summary>
        /// 开始按钮
        /// </summary>
        public void sm_Begin_Click()
        {
            lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_Gamestart");
            // The player's state picks the message. Be sends 3_1 with 1, and Ready sends nothing.
            // Any other state sends 4_1 on DeskType 0; on other desks it sends 3_1 with 2 and
            // 2_11, then shows the strNoLeave tip while IsInGameing is true, or else calls
            // LeaveGame.
            if (MessageLogic.m_LoginState == 3)
            {
                GameRun.Self.G_Init(true);
                if (Desk.Players[0].State == (byte)GameSate.Be)
                {
                    uiGameBegin.Self.ShowReady();
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
                else if (Desk.Players[0].State != (byte)GameSate.Ready)
                {
                    if (Desk.DeskType == 0)
                    {
                        uiGameBegin.Self.ShowReady();
                        GameMsg.Self.SendMsg_4_1(true);
                    }
                    else
                    {
                        MessageLogic.SendMsg_3_1(2, 0, 0);
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                        if (MessageLogic.IsInGameing)
                        {
                            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strNoLeave, 1);
                        }
                        else
                        {
                            UIManage.Self.LeaveGame();
                        }
                    }
                }
            }
            Hide();
        }
        /// <summary>
        /// 继续游戏
        /// </summary>
        public void sm_Ready_Click()
        {
            lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoOnGame");
            if (MessageLogic.m_LoginState == 3)
            {
                // Marks continue, so the next ShowGameOper(1) on a desk other than RoukDesk starts
                // the round without showing buttons.
                haveClickJixu = true;
                GameRun.Self.G_Init(true);
                uiGameBegin.Self.ShowReady();
                if (Desk.Players[0].State == (byte)GameSate.Be)//第二局不用在点为继续，服务自己于下一局自动开始
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
                else if (Desk.Players[0].State != (byte)GameSate.Ready)
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
            }
            Hide();
        }
        /// <summary>
        /// 离开游戏
        /// </summary>
        public void sm_Leave_Click()
        {
            lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ChangeDesk");
            if (MessageLogic.m_LoginState == 3)
            {
                GameRun.Self.G_Init(true);
                uiGameBegin.Self.ShowReady();
                // In any state but Be, sends 3_1 with 2, then 3_1 with 1 on DeskType 0 or 2_11
                // with the room index on other desks. Be sends only 3_1 with 1.
                if (Desk.Players[0].State != (byte)GameSate.Be)
                {
                    MessageLogic.SendMsg_3_1(2, 0, 0);
                    if (Desk.DeskType == 0)
                    {
                        MessageLogic.SendMsg_3_1(1, 0, 0);
                    }
                    else
                    {
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                    }
                }
                else if(Desk.Players[0].State==(byte)GameSate.Be)
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
            }
            Hide();
        }

        /// <summary>
        /// 手动取消AI
        /// </summary>
        public void sm_UnAuto_Click()
        {
            HideSelf();
        }

        /// <summary>
        /// 回到大厅
        /// </summary>
        public void sm_back_click()
        {
            lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoBackHall");
            // Be, or any state other than Ready, leaves straight away; only Ready first sends 4_1
            // with false.
            if (Desk.Players[0].State == (byte)GameSate.Be)
            {
                UIManage.Self.LeaveGame();
            }
            else if (Desk.Players[0].State != (byte)GameSate.Ready)
            {
                UIManage.Self.LeaveGame();
            }
            else
            {
                GameMsg.Self.SendMsg_4_1(false);
                UIManage.Self.LeaveGame();
            }
            Hide();
        }
    }
