using System;
using UnityEngine;

/// <summary>A player's hands: draws, steers the aim by dragging, releases, and waits out the flight.</summary>
static class Play
{
    const float Centre = 240, Middle = 400;

    static void Touch(TouchPhase phase, float x, float y)
    {
        Input.SetTouch(phase, new Vector2(x, y));
        Engine.RunFrames(1);
    }

    static Vector2 Error(Vector2 want) { return Host.Aim().Value - want; }

    /// <summary>Draws, drags until the aim is on the wanted point (from the bull's eye), and lets go.
    /// An unreachable point is steered at for a while, then the arrow is loosed anyway.</summary>
    public static void Shoot(Vector2 want, float tolerance = 0.01f)
    {
        Touch(TouchPhase.Began, Centre, Middle);
        for (int i = 0; i < 400; i++)
        {
            Vector2 e = Error(want);
            if (i > 40 && e.magnitude < tolerance)
            {
                for (int j = 0; j < 8; j++) Touch(TouchPhase.Moved, Centre, Middle);
                if (Error(want).magnitude < tolerance * 1.5f) break;
            }
            if (i > 160) break;
            Touch(TouchPhase.Moved, Centre + Mathf.Clamp(-e.x * 300, -250, 250), Middle + Mathf.Clamp(-e.y * 300, -250, 250));
        }
        Touch(TouchPhase.Ended, Centre, Middle);
        WaitForTheNextArrow();
    }

    public static void ShootAtTheCentre() { Shoot(new Vector2(0, 0)); }

    /// <summary>Runs frames until the arrow has flown and the archer holds the next one with the
    /// camera back behind the bow, or the level has stopped for a window.</summary>
    public static void WaitForTheNextArrow()
    {
        for (int i = 0; i < 300 && PlayerState.state != PlayerState.State.Over; i++) Engine.RunFrames(1);
        for (int i = 0; i < 4000; i++)
        {
            if (PlayerState.state == PlayerState.State.Play) { Engine.RunFrames(60); return; }
            foreach (string window in new[] { "GameWindow_GameOver", "GameWindow_PassLevel", "GameWindow_DialogeBuyOneMoreArrow",
                "GameWindow_DialogeBuyBetterBow", "GameWindow_DialogeTutorialIsOver", "GameWindow_Dialoge" })
                if (GameObject.Find(window) != null) return;
            Engine.RunFrames(1);
        }
        throw new TimeoutException("the shot did not end");
    }

    /// <summary>OK on the goals window, then a tap through the intro to the aiming view.</summary>
    public static void Begin()
    {
        Host.Run("click OkBtn");
        Touch(TouchPhase.Began, Centre, Middle);
        Touch(TouchPhase.Ended, Centre, Middle);
        Engine.RunFrames(5);
    }
}
