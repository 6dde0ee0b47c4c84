/*
 * Singleton component, set in Awake, that hands out resources by name. Each call builds a new
 * object: a blank 64x64 texture or an empty GameObject named after the request.
 */
using UnityEngine;

//资源: 美术资源不在这里, 特效和头像是按名字生成的空白占位
public class ResHelper : MonoBehaviour
{
    private static ResHelper self = null;
    public static ResHelper Self { get { return self; } }

    void Awake()
    {
        self = this;
    }

    //内置头像
    public Texture2D GetHeadImg(string head)
    {
        Texture2D tex = new Texture2D(64, 64);
        tex.name = head;
        return tex;
    }

    //新的特效物体
    public GameObject GetEffect(EffectNameIndex idx)
    {
        return new GameObject("eff" + idx);
    }
}
