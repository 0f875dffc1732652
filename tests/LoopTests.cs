using UnityEngine;
using Xunit;

/// <summary>The player loop's rules that the game's scripts rest on.</summary>
public class LoopTests : GameTest
{
    [Fact]
    public void AwakeWaitsForTheSceneAndDestroyForTheFrameEnd()
    {
        Engine.RegisterScene("Probe", () =>
        {
            GameObject audio = new GameObject("AudioCtroller");
            audio.AddComponent<AudioCtroller>();
            foreach (string sound in new[] { "Bg", "SwitchItem", "ArrowShoot", "ArrowShootSlow", "ArrowHitBull", "ArrowHitBullEye",
                "ArrowHitBalloon", "LaGong", "Win", "Lose", "Equip", "Warning", "AddCoins", "Miss", "Cheer", "Sorry", "Click" })
                new GameObject(sound).AddComponent<AudioSource>().transform.parent = audio.transform;
            GameObject storage = new GameObject("ArrowStorage");
            storage.AddComponent<ArrowStorageController>();
            for (int i = 0; i < 3; i++) new GameObject("arrow").transform.parent = storage.transform;
        });
        Engine.LoadScene("Probe");
        GameDate.soundOn = true;
        AudioCtroller.instance.playClip(AudioName.Miss);
        Assert.True(GameUtility.FindDeepChild<AudioSource>(AudioCtroller.instance.gameObject, "Miss").isPlaying);

        ArrowStorageController storageCtrl = GameObject.Find("ArrowStorage").GetComponent<ArrowStorageController>();
        storageCtrl.reset();
        Assert.Equal(3, storageCtrl.transform.childCount);
        Frames(1);
        Assert.Equal(0, storageCtrl.transform.childCount);
    }

    [Fact]
    public void WaitForSecondsRunsOnScaledTime()
    {
        LaunchToHall();
        Time.timeScale = 0.5f;
        Run("click RateBtn", "click ConfirmBtn", "frames 580");
        Assert.Equal(0, GameDate.goldCount);
        Run("frames 30");
        Assert.Equal(2000, GameDate.goldCount);
    }
}
