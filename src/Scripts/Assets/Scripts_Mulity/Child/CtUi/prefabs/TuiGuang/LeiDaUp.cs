/*
 * Paged popup: Show activates itself and only the page at idx, so an index outside pages leaves
 * every page hidden. show is a lowercase alias.
 */
using UnityEngine;

/// <summary>
/// 雷达升级: 按序号显示一页 (发布活动、棋牌室 VIP 也是这样的分页框)
/// </summary>
public class LeiDaUp : MonoBehaviour
{
    [SerializeField]
    GameObject[] pages;

    public void Show(int idx)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == idx);
        }
    }

    public void show(int idx)
    {
        Show(idx);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
