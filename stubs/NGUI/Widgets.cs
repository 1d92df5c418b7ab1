// Stand-in for NGUI's widgets and event listener (not the real library): plain holders of what the scripts set; nothing draws.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha { get; set; } = 1;
}

public class UISprite : UIWidget
{
    // The atlas material the sprite draws with (shared by every sprite of the atlas).
    public Material material { get; set; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; }
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    // The host calls onClick(gameObject) to click.
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class EventDelegate
{
    public delegate void Callback();
}
