// Stand-in for NGUI's widgets and EventDelegate (a replacement holding the values, not the real NGUI; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback call) { callback = call; }
    public void Execute() => callback?.Invoke();

    /// <summary>
    /// No one-shot removal here, unlike NGUI's EventDelegate.Execute.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}

public abstract class UIRect : MonoBehaviour
{
    float rectAlpha = 1f;
    public virtual float alpha { get => rectAlpha; set => rectAlpha = value; }
}

// alpha is color.a, as NGUI.
public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public override float alpha
    {
        get => color.a;
        set { Color c = color; c.a = value; color = c; }
    }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
}

public abstract class UIBasicSprite : UIWidget { }

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f, 1f);
    public bool applyGradient { get; set; }
    protected override string DumpText() => "\"" + text + "\"";
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : UIRect
{
    public Vector2 clipOffset { get; set; }
}

// The label shows the value, or its first text (the default text) while the value is empty.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    string inputValue = "", defaultText;
    public string value
    {
        get => inputValue;
        set
        {
            // Here no onChange or validation runs, unlike NGUI's UIInput.
            inputValue = value ?? "";
            if (label == null) return;
            defaultText ??= label.text;
            label.text = inputValue.Length > 0 ? inputValue : defaultText;
        }
    }
}
