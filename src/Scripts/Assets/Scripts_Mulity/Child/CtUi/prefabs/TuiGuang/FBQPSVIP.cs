using UnityEngine;

/// <summary>
/// 棋牌室 VIP: 按序号显示一页
/// </summary>
public class FBQPSVIP : MonoBehaviour
{
    [SerializeField]
    GameObject[] pages;

    public void show(int idx)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == idx);
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
