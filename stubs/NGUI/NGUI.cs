// Stand-in for NGUI's widgets, anchor, button and tweens: only the members the game's scripts call.
// Nothing is drawn and nothing is animated: a tween jumps to its end, an anchor keeps the place the
// scene gives it, a sprite animation only holds its settings.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopRight, Center }
    public Pivot pivot;
    public Color color = new Color(1, 1, 1);
    public int depth;
    public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
    public enum Side { TopRight, Center }
    public Side side;
    public bool runOnlyOnce;
    public Vector2 relativeOffset;
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix;
    public int framesPerSecond;
    public bool loop = true;
}

// 点击时调用检视面板里设置的方法 (NGUI 的 onClick)
public class UIButton : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    void OnClick() => target?.SendMessage(method);
}

// 启用时移到 to, 然后停用自己
public class TweenPosition : MonoBehaviour
{
    public Vector3 to;
    void Update()
    {
        transform.localPosition = to;
        enabled = false;
    }
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public void PlayForward() => transform.localScale = to;
    public void ResetToBeginning() => transform.localScale = from;
}
