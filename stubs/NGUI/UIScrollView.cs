// Stand-in for NGUI's scroll view and UIDragScrollView (a replacement that really moves the panel, not the real NGUI).
using UnityEngine;

// A drag moves the panel along its one axis; its clipping moves back by as much, so the clipped area stays where it was.
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public Movement movement = Movement.Horizontal;

    /// <summary>
    /// Moves at once with no momentum or bounds, unlike NGUI.
    /// </summary>
    public void Drag(Vector2 delta)
    {
        Vector3 d = movement == Movement.Vertical ? new Vector3(0, delta.y, 0) : new Vector3(delta.x, 0, 0);
        transform.localPosition += d;
        UIPanel panel = GetComponent<UIPanel>();
        panel.clipOffset = new Vector2(panel.clipOffset.x - d.x, panel.clipOffset.y - d.y);
    }
}

// On a row of the list: dragging the row drags its scroll view by the drag's delta.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        scrollView.Drag(delta);
    }
}
