/*
 * Shows the dealer mark and the turn mark for each of the two seats, plus the count of tiles left;
 * Init hides both marks and blanks the count.
 */
using UnityEngine;

//桌子中间: 庄家, 剩余牌数, 轮到谁
public class CtrDeskSeat : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objZhuang = new GameObject[2];     //庄家标记(每个玩家)
    [SerializeField]
    private GameObject[] objOper = new GameObject[2];       //轮到谁(每个玩家)
    [SerializeField]
    private UILabel lblLeft = null;                         //剩余牌数

    public void Init()
    {
        for (int i = 0; i < 2; i++)
        {
            objZhuang[i].SetActive(false);
            objOper[i].SetActive(false);
        }
        lblLeft.text = string.Empty;
    }

    public void ShowLeft(int left)
    {
        lblLeft.text = left.ToString();
    }

    //显示操作玩家
    public void ShowOper(byte player)
    {
        // Only the mark for the matching player stays on; a player value outside 0..1 hides both
        // marks.
        for (int i = 0; i < 2; i++) objOper[i].SetActive(i == player);
    }

    public void ShowZhuang(byte player)
    {
        for (int i = 0; i < 2; i++) objZhuang[i].SetActive(i == player);
    }
}
