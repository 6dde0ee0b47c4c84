// The LBS (social) scene of the hall, built as Unity's scene loading would.
using UnityEngine;

public static partial class Scene
{
    public static GameObject BuildLbs()
    {
        Lbs = new GameObject("Lbs");
        Lbs.SetActive(false);
        return Lbs;
    }
}
