/*
 * Holds one AudioSource per sound effect plus one for background music, and plays them by
 * AudioName. Awake registers the object as the shared instance, keeps it across scenes and finds
 * each source on a child with a matching name. The object's hierarchy must therefore contain all
 * seventeen named children. Effects go through playClip, which respects GameDate.soundOn, while
 * pauseClip and stopClip act regardless of that setting. Background music switches between a
 * per-scene track chosen by GameDate.sceneEquipped and a fixed menu track, both taken from
 * SceneBg.
 */
using UnityEngine;

public class AudioCtroller : MonoBehaviour {

    /// <summary>
    /// Each Awake overwrites this, so it points to the most recently awakened copy. Balloon and
    /// other callers reach the sounds through it.
    /// </summary>
    public static AudioCtroller instance;

    private AudioSource _Bg;
    private AudioSource _SwitchItem;
    private AudioSource _ArrowShoot;
    private AudioSource _ArrowShootSlow;
    private AudioSource _ArrowHitBull;
    private AudioSource _ArrowHitBullEye;
    private AudioSource _ArrowHitBalloon;
    private AudioSource _LaGong;
    private AudioSource _Win;
    private AudioSource _Lose;
    private AudioSource _Equip;
    private AudioSource _Warning;
    private AudioSource _AddCoins;
    private AudioSource _Miss;
    private AudioSource _Cheer;
    private AudioSource _Sorry;
    private AudioSource _Click;

    /// <summary>
    /// This array is indexed by GameDate.sceneEquipped for game music and by 3 for the menu. It
    /// needs at least four entries, and the equipped scene value must fall inside it.
    /// </summary>
    public AudioClip[] SceneBg;

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
        // Every source is matched to a child by name, so renaming a child in the hierarchy breaks
        // the field that looks it up.
        _Bg = GameUtility.FindDeepChild(gameObject, "Bg").GetComponent<AudioSource>();
        _SwitchItem = GameUtility.FindDeepChild(gameObject, "SwitchItem").GetComponent<AudioSource>();
        _ArrowShoot = GameUtility.FindDeepChild(gameObject, "ArrowShoot").GetComponent<AudioSource>();
        _ArrowShootSlow = GameUtility.FindDeepChild(gameObject, "ArrowShootSlow").GetComponent<AudioSource>();
        _ArrowHitBull = GameUtility.FindDeepChild(gameObject, "ArrowHitBull").GetComponent<AudioSource>();
        _ArrowHitBullEye = GameUtility.FindDeepChild(gameObject, "ArrowHitBullEye").GetComponent<AudioSource>();
        _ArrowHitBalloon = GameUtility.FindDeepChild(gameObject, "ArrowHitBalloon").GetComponent<AudioSource>();
        _LaGong = GameUtility.FindDeepChild(gameObject, "LaGong").GetComponent<AudioSource>();
        _Win = GameUtility.FindDeepChild(gameObject, "Win").GetComponent<AudioSource>();
        _Lose = GameUtility.FindDeepChild(gameObject, "Lose").GetComponent<AudioSource>();
        _Equip = GameUtility.FindDeepChild(gameObject, "Equip").GetComponent<AudioSource>();
        _Warning = GameUtility.FindDeepChild(gameObject, "Warning").GetComponent<AudioSource>();
        _AddCoins = GameUtility.FindDeepChild(gameObject, "AddCoins").GetComponent<AudioSource>();
        _Miss = GameUtility.FindDeepChild(gameObject, "Miss").GetComponent<AudioSource>();
        _Cheer = GameUtility.FindDeepChild(gameObject, "Cheer").GetComponent<AudioSource>();
        _Sorry = GameUtility.FindDeepChild(gameObject, "Sorry").GetComponent<AudioSource>();
        _Click = GameUtility.FindDeepChild(gameObject, "Click").GetComponent<AudioSource>();
    }

    /// <summary>
    /// 播放特定声音或者动画
    /// 这个会根据玩家设置处理播放声音的大小，以及根据具体的场景确定播放什么声音
    /// </summary>
    /// <param name="name">Name.</param>
    public void playClip(AudioName name) {
        // With sound off, every effect request is dropped here before the switch is reached.
        if(!GameDate.soundOn) {
            return;
        }
        switch(name) {
            case AudioName.SwitchItem:
                // SwitchItem is the only effect whose volume is set in code, to 0.6 on every play.
                // The others keep whatever volume their source already has.
                _SwitchItem.volume = 0.6f;
                _SwitchItem.Play();
                break;
            case AudioName.ArrowShoot:
                _ArrowShoot.Play();
                break;
            case AudioName.ArrowShootSlow:
                _ArrowShootSlow.Play();
                break;
            case AudioName.ArrowHitBull:
                _ArrowHitBull.Play();
                break;
            case AudioName.ArrowHitBullEye:
                _ArrowHitBullEye.Play();
                break;
            case AudioName.ArrowHitBalloon:
                _ArrowHitBalloon.Play();
                break;
            case AudioName.LaGong:
                _LaGong.Play();
                break;
            case AudioName.Win:
                _Win.Play();
                break;
            case AudioName.Lose:
                _Lose.Play();
                break;
            case AudioName.Equip:
                _Equip.Play();
                break;
            case AudioName.Warning:
                _Warning.Play();
                break;
            case AudioName.AddCoins:
                _AddCoins.Play();
                break;
            case AudioName.Miss:
                _Miss.Play();
                break;
            case AudioName.Cheer:
                _Cheer.Play();
                break;
            case AudioName.Sorry:
                _Sorry.Play();
                break;
            case AudioName.Click:
                _Click.Play();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Pausing is not gated by soundOn, so a sound started before sound was turned off can still be
    /// paused. AudioName.Click has no case here and falls to default.
    /// </summary>
    public void pauseClip(AudioName name) {
        switch(name) {
            case AudioName.SwitchItem:
                _SwitchItem.Pause();
                break;
            case AudioName.ArrowShoot:
                _ArrowShoot.Pause();
                break;
            case AudioName.ArrowShootSlow:
                _ArrowShootSlow.Pause();
                break;
            case AudioName.ArrowHitBull:
                _ArrowHitBull.Pause();
                break;
            case AudioName.ArrowHitBullEye:
                _ArrowHitBullEye.Pause();
                break;
            case AudioName.ArrowHitBalloon:
                _ArrowHitBalloon.Pause();
                break;
            case AudioName.LaGong:
                _LaGong.Pause();
                break;
            case AudioName.Win:
                _Win.Pause();
                break;
            case AudioName.Lose:
                _Lose.Pause();
                break;
            case AudioName.Equip:
                _Equip.Pause();
                break;
            case AudioName.Warning:
                _Warning.Pause();
                break;
            case AudioName.AddCoins:
                _AddCoins.Pause();
                break;
            case AudioName.Miss:
                _Miss.Pause();
                break;
            case AudioName.Cheer:
                _Cheer.Pause();
                break;
            case AudioName.Sorry:
                _Sorry.Pause();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Like pauseClip, stopping ignores soundOn and has no Click case.
    /// </summary>
    public void stopClip(AudioName name) {
        switch(name) {
            case AudioName.SwitchItem:
                _SwitchItem.Stop();
                break;
            case AudioName.ArrowShoot:
                _ArrowShoot.Stop();
                break;
            case AudioName.ArrowShootSlow:
                _ArrowShootSlow.Stop();
                break;
            case AudioName.ArrowHitBull:
                _ArrowHitBull.Stop();
                break;
            case AudioName.ArrowHitBullEye:
                _ArrowHitBullEye.Stop();
                break;
            case AudioName.ArrowHitBalloon:
                _ArrowHitBalloon.Stop();
                break;
            case AudioName.LaGong:
                _LaGong.Stop();
                break;
            case AudioName.Win:
                _Win.Stop();
                break;
            case AudioName.Lose:
                _Lose.Stop();
                break;
            case AudioName.Equip:
                _Equip.Stop();
                break;
            case AudioName.Warning:
                _Warning.Stop();
                break;
            case AudioName.AddCoins:
                _AddCoins.Stop();
                break;
            case AudioName.Miss:
                _Miss.Stop();
                break;
            case AudioName.Cheer:
                _Cheer.Stop();
                break;
            case AudioName.Sorry:
                _Sorry.Stop();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Both mute helpers act only while music is enabled. With music off, the background source's
    /// mute state is left as it is.
    /// </summary>
    public void muteBgTrue() {
        if(GameDate.musicOn) {
            _Bg.mute = true;
        }
    }

    public void muteBgFalse() {
        if(GameDate.musicOn) {
            _Bg.mute = false;
        }
    }

    /// <summary>
    /// Restarts the background source with the equipped scene's track. Scene 1 plays at 0.35 and
    /// every other scene at 0.45; for example, sceneEquipped 2 loads SceneBg[2] at 0.45. Nothing
    /// happens when music is off.
    /// </summary>
    public void playBgMusic() {
        if(GameDate.musicOn) {
            _Bg.Stop();
            if(GameDate.sceneEquipped == 1) {
                _Bg.volume = 0.35f;
            } else {
                _Bg.volume = .45f;
            }
            _Bg.clip = SceneBg[GameDate.sceneEquipped];
            _Bg.Play();
        }
    }

    /// <summary>
    /// Menu music always uses SceneBg[3] and, unlike playBgMusic, plays without checking
    /// GameDate.musicOn.
    /// </summary>
    public void playBgMenu() {
        _Bg.Stop();
        _Bg.clip = SceneBg[3];
        _Bg.Play();
    }

    public void stopBgMenu() {
        _Bg.Stop();
    }

    /// <summary>
    /// Stops every effect source except Click, and leaves the background source playing.
    /// </summary>
    public void stopAllClip() {
        _SwitchItem.Stop();
        _ArrowShoot.Stop();
        _ArrowShootSlow.Stop();
        _ArrowHitBull.Stop();
        _ArrowHitBullEye.Stop();
        _ArrowHitBalloon.Stop();
        _LaGong.Stop();
        _Win.Stop();
        _Lose.Stop();
        _Equip.Stop();
        _Warning.Stop();
        _AddCoins.Stop();
        _Miss.Stop();
        _Cheer.Stop();
        _Sorry.Stop();
    }
}
