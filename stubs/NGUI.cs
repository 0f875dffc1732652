// Stand-in for NGUI, the UI package of the Unity asset store: the widgets and helpers the game's
// scripts call (UIButton, UIButtonColor, EventDelegate, UIWidget, UILabel, UISprite, UITexture,
// UIScrollView, NGUITools). Nothing is drawn; a click is EventDelegate.Execute of a button's
// onClick list.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.callback();
    }
}

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public void MakePixelPerfect() { }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public State state { get; private set; }
    public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public string pressedSprite;
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}
