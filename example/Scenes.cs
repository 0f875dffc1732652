// The example host's stand-ins for the game's Unity scenes and prefabs: each builder makes only the
// objects, names, tags, components, clip lengths, sizes and prefab fields that the scripts look up
// or read, placed so that the geometry works. No game rule lives here.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene's object tree when the engine loads a scene name. Register ties every name to
/// a builder, and the six game scenes share one builder whose flag picks the normal or the C_
/// challenge scripts. The builders share small helpers: one makes and parents an object, one
/// expands compact "kind:path" strings into nested widgets, two assemble those string lists, and
/// one attaches named animation clips of given lengths. The game builder makes prefab templates for
/// arrows, players, effects and targets, then hands the controllers their references to each other
/// and to those templates through public fields.
/// </summary>
public static class Scenes
{
    public const string StartScene = "Scene_Start";
    public static readonly string[] GameScenes = { "Scene_Game_Sport", "Scene_Game_Autumn", "Scene_Game_Snow" };
    public static readonly string[] ChallengeScenes = { "Scene_Game_Challenge_Sport", "Scene_Game_Challenge_Autumn", "Scene_Game_Challenge_Snow" };

    /// <summary>The UI hangs far below the field, so no ray of the game camera reaches it.</summary>
    static readonly Vector3 UiPosition = new Vector3(0, -1000, 0);

    public static void Register()
    {
        Engine.RegisterScene(StartScene, BuildStart);
        Engine.RegisterScene("Scene_Hall", BuildHall);
        // The lambdas ignore the loop variable, so all three normal scenes get identical objects
        // and differ only by name; the challenge loop below works the same way with the flag set.
        foreach (string name in GameScenes) Engine.RegisterScene(name, () => BuildGame(false));
        foreach (string name in ChallengeScenes) Engine.RegisterScene(name, () => BuildGame(true));
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the new child keeps a zero local offset, so it lands at
        // its parent's position; every window under a UI root at UiPosition therefore also sits at
        // y -1000.
        if (parent != null) go.transform.SetParent(parent, false);
        // A window made inactive is skipped by Host's activeInHierarchy checks, along with all its
        // buttons and labels, until something activates it.
        go.SetActive(active);
        return go;
    }

    static void AddClips(GameObject go, params object[] namesAndLengths)
    {
        Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        // The arguments come in pairs, a name at each even index and its length after it. For
        // ("shake_cam", 0.3f, "timeScaleToHigh", 0.2f) this adds two clips. An odd count throws at
        // i + 1, and Convert.ToSingle accepts int or float lengths.
        for (int i = 0; i < namesAndLengths.Length; i += 2)
            anim.AddClip(new AnimationClip { length = Convert.ToSingle(namesAndLengths[i + 1]) }, (string)namesAndLengths[i]);
    }

    /// <summary>
    /// Makes a window and its widgets. Each item is "kind:path": b a button, l a label, s a sprite,
    /// t a texture, w a widget, o a marker (a label that shows its own name), g a plain object, c a
    /// camera, v a scroll view; a path names the parents inside the window with '/'.
    /// </summary>
    static GameObject Window(Transform root, string name, bool active, params string[] items)
    {
        GameObject window = Obj(name, root, active);
        foreach (string item in items)
        {
            // In "l:GoldPlusBtn/count" the kind is "l", and Substring(2) skips the colon to leave
            // the path "GoldPlusBtn/count".
            string kind = item.Substring(0, 1);
            Transform parent = window.transform;
            string[] path = item.Substring(2).Split('/');
            for (int i = 0; i < path.Length - 1; i++)
                parent = parent.Find(path[i]) ?? Obj(path[i], parent).transform;
            GameObject go = Obj(path[path.Length - 1], parent);
            // Any other kind, such as "g", matches no case and leaves a plain object.
            switch (kind)
            {
                // Each button gets a BoxCollider because Host.Clickable treats a disabled collider
                // as not clickable; LevelChooseItem disables it to lock a level.
                case "b": go.AddComponent<BoxCollider>(); go.AddComponent<UIButton>(); break;
                case "l": go.AddComponent<UILabel>(); break;
                case "s": go.AddComponent<UISprite>(); break;
                case "t": go.AddComponent<UITexture>(); break;
                case "w": go.AddComponent<UIWidget>(); break;
                case "o": go.AddComponent<UILabel>().text = go.name; break;
                case "c": go.AddComponent<Camera>(); break;
                case "v": go.AddComponent<UIScrollView>(); break;
            }
        }
        return window;
    }

    static string[] Numbered(string kind, string prefix, int count)
    {
        string[] items = new string[count];
        // Numbering starts at 0, so Numbered("s", "Index_", 3) gives "s:Index_0", "s:Index_1" and
        // "s:Index_2".
        for (int i = 0; i < count; i++) items[i] = kind + ":" + prefix + i;
        return items;
    }

    static string[] Join(params object[] parts)
    {
        List<string> all = new List<string>();
        // Flattens the parts in order; any part that is neither a string nor a string array throws
        // InvalidCastException.
        foreach (object p in parts) { if (p is string) all.Add((string)p); else all.AddRange((string[])p); }
        return all.ToArray();
    }

    // ---- the startup scene ----
    static readonly string[] Sounds = { "Bg", "SwitchItem", "ArrowShoot", "ArrowShootSlow", "ArrowHitBull", "ArrowHitBullEye",
        "ArrowHitBalloon", "LaGong", "Win", "Lose", "Equip", "Warning", "AddCoins", "Miss", "Cheer", "Sorry", "Click" };

    static void BuildStart()
    {
        GameObject audio = Obj("AudioCtroller", null);
        // One AudioSource child per name, made before the AudioCtroller component is added.
        foreach (string sound in Sounds) Obj(sound, audio.transform).AddComponent<AudioSource>();
        AudioCtroller audioCtrl = audio.AddComponent<AudioCtroller>();
        audioCtrl.SceneBg = new AudioClip[4];
        // Four background clips named SceneBg_0 to SceneBg_3.
        for (int i = 0; i < 4; i++) audioCtrl.SceneBg[i] = new AudioClip { name = "SceneBg_" + i };
        Obj("AndroidManager", null).AddComponent<AndroidManager>();
        Obj("ResourceManagerCenter", null).AddComponent<ResourceManagerCenter>();
        // StartSceneManager is added last. Its Start runs GameDate.init and then loads the hall,
        // or Scene_Game_Sport on the first play; the frames that Host.Start runs let that load
        // happen.
        Obj("StartSceneManager", null).AddComponent<StartSceneManager>();
    }

    // ---- the hall ----
    static void BuildHall()
    {
        GameObject root = Obj("UI Root", null);
        root.transform.position = UiPosition;
        Transform r = root.transform;
        // Only the hall and gold windows start active; every other window starts hidden.
        Window(r, "GameWindow_Hall", true, "b:NormalBtn", "b:ChallengeBtn", "b:MoreGameBtn", "b:SetBtn", "b:ShopBtn", "b:RateBtn", "b:RankBtn");
        Window(r, "GameWindow_GoldPart", true, "b:GoldPlusBtn", "l:GoldPlusBtn/count");
        // The "v:Scroll View" item must be in this window, because LevelGrid looks it up by that
        // name; the inner Window call builds it first.
        LevelGrid(Window(r, "GameWindow_LevelChoose", false, "b:BackBtn", "v:Scroll View"), false, GameDate.LevelCount);
        LevelGrid(Window(r, "GameWindow_LevelChallenge", false, "b:BackBtn", "v:Scroll View"), true, GameDate.LevelChallengeCount);
        Window(r, "GameWindow_Shop", false, "b:BackBtn", "b:Shop_ScenePartChooseBtn", "o:Shop_ScenePartChoose", "b:Shop_BowPartChooseBtn",
            "o:Shop_BowPartChoose", "b:Shop_ArrowPartChooseBtn", "o:Shop_ArrowPartChoose", "b:Shop_PropPartChooseBtn", "o:Shop_PropPartChoose",
            "b:Shop_RolePartChooseBtn", "o:Shop_RolePartChoose", "b:Shop_LeftSwitchArrowBtn", "b:Shop_RightSwitchArrowBtn",
            "b:Shop_BuyBtn", "l:Shop_BuyBtn/cost", "b:Shop_EquipBtn", "o:Shop_Equipped");
        // This expands to "t:currentScene", "l:info", "s:Index_0", "s:Index_1", "s:Index_2".
        Window(r, "GameWindow_Scene", false, Join("t:currentScene", "l:info", Numbered("s", "Index_", 3)));
        Window(r, "GameWindow_Bow", false, Join("s:PowerValue", "s:StabilityValue", Numbered("o", "Bow_", 6), Numbered("s", "Index_", 6)));
        Window(r, "GameWindow_Arrow", false, Join("l:decreaseValue", "l:info", "s:CoinBonus", Numbered("o", "Arrow_", 8), Numbered("s", "Index_", 8)));
        Window(r, "GameWindow_Prop", false, Join("l:info", Numbered("o", "Prop_", 3), Numbered("s", "Index_", 3)));
        Window(r, "GameWindow_Role", false, Join("l:info", Numbered("o", "Role_", 2), Numbered("s", "Index_", 2)));
        Window(r, "GameWindow_Dialoge", false, "o:RateThisGame", "b:CancelBtn", "b:ConfirmBtn");
        Window(r, "GameWindow_BuyDialoge", false, "b:WatchAdsBtn", "l:WatchAdsBtn/info", "b:BuyNormalBtn", "l:BuyNormalBtn/info", "b:CloseBtn");
        GameObject gold = Window(r, "GameWindow_ShopGold", false, Join("b:CloseBtn", "b:HintBtn", "b:BuyBtn01", "b:BuyBtn02", "b:BuyBtn03",
            "b:BuyBtn04", "b:BuyBtn05", "b:BuyBtn06", "b:FreeBtn", "b:RemoveAdsBtn", Numbered("l", "Price_", 6)));
        AddClips(gold, "GameWindowShopGold_Show", 0.2f);
        AddClips(Window(r, "GameWindow_WarningInfo", false, "b:CloseBtn"), "GameWindowWarningInfo_Show", 0.2f, "GameWindowWarningInfo_Hide", 0.2f);
        // The set window's clips carry the same names as the warning window's.
        AddClips(Window(r, "GameWindow_Set", false, "b:CloseBtn", "b:MusicStateBtn", "o:MusicStateBtn/stateOn", "o:MusicStateBtn/stateOff",
            "b:SoundStateBtn", "o:SoundStateBtn/stateOn", "o:SoundStateBtn/stateOff", "b:PrivacyBtn"),
            "GameWindowWarningInfo_Show", 0.2f, "GameWindowWarningInfo_Hide", 0.2f);
        Window(r, "GameWindow_Loading", false, "s:jindu");
        // HallSceneManager goes on the root after every window and grid exists under it.
        root.AddComponent<HallSceneManager>();
    }

    static void LevelGrid(GameObject window, bool challenge, int count)
    {
        // If the window has no "Scroll View", Find returns null and Obj leaves Grid at the scene
        // root.
        GameObject grid = Obj("Grid", window.transform.Find("Scroll View"));
        if (challenge) grid.AddComponent<MultiRowWrapContentChallenge>(); else grid.AddComponent<MultiRowWrapContent>();
        // Items are numbered from 1, matching the realIndex i + 1 that MultiRowWrapContent passes
        // and the index - 1 that RefreshCurrent uses on level_Lock.
        for (int i = 1; i <= count; i++)
        {
            GameObject item = Obj("Level_" + i, grid.transform);
            GameObject btn = Obj("LevelBtn", item.transform);
            btn.AddComponent<BoxCollider>();
            // Starts with the unlocked look; RefreshCurrent sets the sprite for the lock state.
            btn.AddComponent<UISprite>().spriteName = challenge ? "Challenge_LevelBtnType0_Normal" : "Normal_LevelBtn_Normal";
            btn.AddComponent<UIButton>();
            Obj("level", btn.transform).AddComponent<UILabel>();
            // The item script is added only after its button, collider, sprite and label exist,
            // because LevelChooseItem.Awake looks up every one of them by name under the item.
            if (challenge) item.AddComponent<LevelChallengeItem>(); else item.AddComponent<LevelChooseItem>();
        }
    }

    // ---- the game scenes ----
    /// <summary>Where the bow's sight sits on the archer, who stands at (-0.17, 0, -10) facing +z:
    /// right in front of the aiming camera at (0, 1.62, -9.9), so the sight line runs level down
    /// the field.</summary>
    static readonly Vector3 SightOffset = new Vector3(0.17f, 1.62f, 0.6f);
    /// <summary>
    /// Equal to SightOffset.y, so with the archer at y 0 the sight line meets the board at its
    /// centre height.
    /// </summary>
    const float BoardHeight = 1.62f;

    static void BuildGame(bool challenge)
    {
        GameObject ui = Obj("UI Root", null);
        // The game UI also hangs at UiPosition, so Host.Aim's line from the main camera passes
        // nowhere near it.
        ui.transform.position = UiPosition;
        BuildGameUi(ui.transform, challenge);

        Obj("Target", null).tag = "Target";
        Obj("Ground", null).transform.position = new Vector3(0, -0.5f, 40);
        // GameObject.Find returns the Ground made on the line above.
        BoxCollider ground = GameObject.Find("Ground").AddComponent<BoxCollider>();
        ground.isTrigger = true;
        // A 200 by 1 by 200 box centred at (0, -0.5, 40) spans x -100 to 100 and z -60 to 140,
        // with its top at y 0.
        ground.size = new Vector3(200, 1, 200);

        // Both wind objects start hidden.
        GameObject windToLeft = Obj("windToLeft", null, false), windToRight = Obj("windToRight", null, false);
        GameObject storage = Obj("ArrowStorage", null);
        ArrowStorageController storageCtrl = storage.AddComponent<ArrowStorageController>();

        GameObject pool = Obj("HitEffectSpawnPoolManager", null);
        GameObject hitEffect = Engine.Prefab(Obj("HitEffect", null));
        hitEffect.AddComponent<ParticleSystem>();
        // The pool gets the HitEffect template, whose ParticleSystem was added after Engine.Prefab
        // returned it.
        pool.AddComponent<SpawnPool>().prefabs.Add(hitEffect.transform);
        HitEffectSpawnPoolManager hitCtrl = pool.AddComponent<HitEffectSpawnPoolManager>();

        GameObject[] effects = new GameObject[GameDate.DaoJu_ArrowEffectCount];
        // Makes one trail template per arrow effect; every arrow template then gets the whole
        // array.
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = Engine.Prefab(Obj("ArrowEffect_" + i, null));
            effects[i].AddComponent<TrailRenderer>();
        }
        GameObject[] arrows = new GameObject[GameDate.ArrowCount];
        for (int i = 0; i < arrows.Length; i++) arrows[i] = ArrowPrefab(i, challenge, effects);
        GameObject[] players = { PlayerPrefab(0), PlayerPrefab(1) };
        GameObject[] models = new GameObject[5];
        // Makes five target templates, BaHuan_0 to BaHuan_4, each with the same scoring pieces.
        for (int i = 0; i < models.Length; i++) models[i] = TargetPrefab(i, challenge);

        GameObject camRoot = Obj("CameraController", null);
        AddClips(camRoot, "shake_cam", 0.3f, "timeScaleToHigh", 0.2f);
        // The speed-up clip eases slow motion back to normal through its events.
        AnimationClip speedUp = new AnimationClip { length = 0.2f };
        // A hundred events at 0.002 s steps, from 0.002 s to 0.2 s, spread across the whole length
        // of the 0.2 s clip.
        for (int i = 1; i <= 100; i++) speedUp.AddEvent(new AnimationEvent { time = i * 0.002f, functionName = "IncreaseTimeScale" });
        camRoot.GetComponent<Animation>().AddClip(speedUp, "timeScaleToHigh");
        GameObject cam = Obj("Main Camera", camRoot.transform);
        // The MainCamera tag is what lets Camera.main, and so Host.Aim, find this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MotionBlur>();
        GameObject camHelper = Obj("cam_fuzhu", camRoot.transform);
        camHelper.AddComponent<Camera>();
        GameObject arrowPos = Obj("currentArrowPos", camRoot.transform);

        GameObject playerRoot = Obj("PlayerAnimationCtroller", null);
        GameObject controller = Obj("GameController", null);
        // Both branches fill the same fields, on the normal classes or on their C_ counterparts;
        // only the normal player controller gets the two wind objects.
        if (!challenge)
        {
            GameSceneUIManager uiCtrl = ui.AddComponent<GameSceneUIManager>();
            CameraController camCtrl = camRoot.AddComponent<CameraController>();
            PlayerAnimationCtroller playerCtrl = playerRoot.AddComponent<PlayerAnimationCtroller>();
            GameController gameCtrl = controller.AddComponent<GameController>();
            // Every controller holds references to the other three; a field left unassigned here
            // stays null.
            uiCtrl.gameCtrl = gameCtrl; uiCtrl.playerCtrl = playerCtrl; uiCtrl.camCtrl = camCtrl;
            camCtrl.playerCtrl = playerCtrl; camCtrl.gameCtrl = gameCtrl; camCtrl.uiCtrl = uiCtrl;
            camCtrl.cam = cam; camCtrl.cam_fuzhu = camHelper; camCtrl.currentArrowPos = arrowPos;
            playerCtrl.camCtrl = camCtrl; playerCtrl.gameCtrl = gameCtrl; playerCtrl.uiCtrl = uiCtrl;
            playerCtrl.playerPrefab = players; playerCtrl.arrowStorage = storage.transform; playerCtrl.arrowObj = arrows;
            playerCtrl.windToLeft = windToLeft; playerCtrl.windToRight = windToRight;
            gameCtrl.camCtrl = camCtrl; gameCtrl.playerCtrl = playerCtrl; gameCtrl.uiCtrl = uiCtrl;
            gameCtrl.arrowStorageCtrl = storageCtrl; gameCtrl.hitEffectCtrl = hitCtrl; gameCtrl.bahuan_Model = models;
        }
        else
        {
            C_GameSceneUIManager uiCtrl = ui.AddComponent<C_GameSceneUIManager>();
            C_CameraController camCtrl = camRoot.AddComponent<C_CameraController>();
            C_PlayerAnimationController playerCtrl = playerRoot.AddComponent<C_PlayerAnimationController>();
            C_GameController gameCtrl = controller.AddComponent<C_GameController>();
            uiCtrl.gameCtrl = gameCtrl; uiCtrl.playerCtrl = playerCtrl; uiCtrl.camCtrl = camCtrl;
            camCtrl.playerCtrl = playerCtrl; camCtrl.gameCtrl = gameCtrl; camCtrl.uiCtrl = uiCtrl;
            camCtrl.cam = cam; camCtrl.cam_fuzhu = camHelper; camCtrl.currentArrowPos = arrowPos;
            playerCtrl.camCtrl = camCtrl; playerCtrl.gameCtrl = gameCtrl; playerCtrl.uiCtrl = uiCtrl;
            playerCtrl.playerPrefab = players; playerCtrl.arrowStorage = storage.transform; playerCtrl.arrowObj = arrows;
            gameCtrl.camCtrl = camCtrl; gameCtrl.playerCtrl = playerCtrl; gameCtrl.uiCtrl = uiCtrl;
            gameCtrl.arrowStorageCtrl = storageCtrl; gameCtrl.hitEffectCtrl = hitCtrl; gameCtrl.bahuan_Model = models;
        }
    }

    static GameObject ArrowPrefab(int index, bool challenge, GameObject[] effects)
    {
        GameObject arrow = Engine.Prefab(Obj("Arrow_" + index, null));
        arrow.tag = "Arrow";
        arrow.AddComponent<Rigidbody>();
        // The collider and renderer are 3 cm by 3 cm and 0.8 m long along z, the direction of
        // flight.
        arrow.AddComponent<MeshCollider>().size = new Vector3(0.03f, 0.03f, 0.8f);
        arrow.AddComponent<MeshRenderer>().size = new Vector3(0.03f, 0.03f, 0.8f);
        arrow.AddComponent<ArrowEffectControl>().effect = effects;
        // The flag picks the arrow script, as the controller choice does in BuildGame.
        if (challenge) arrow.AddComponent<C_Arrow>(); else arrow.AddComponent<Arrow>();
        return arrow;
    }

    static GameObject PlayerPrefab(int index)
    {
        GameObject player = Engine.Prefab(Obj("Player_" + index, null));
        // Four clips, with huxi and shejianposs at 2 s and lagong and shejian at 1 s.
        AddClips(player, "huxi", 2f, "lagong", 1f, "shejianposs", 2f, "shejian", 1f);
        Transform rootM = Obj("Root_M", player.transform).transform;
        Transform gong = Obj("gong", rootM).transform, jian = Obj("jian", rootM).transform;
        // Six bows, gong1 to gong6, each carrying a "sign" at SightOffset under parents with zero
        // offsets. Host.Aim finds a sign by name, and every sign sits at the same place.
        for (int i = 1; i <= 6; i++) Obj("sign", Obj("gong" + i, gong).transform).transform.localPosition = SightOffset;
        // Eight arrow models, jian1 to jian8, numbered from 1.
        for (int i = 1; i <= 8; i++) Obj("jian" + i, jian).AddComponent<ArrowModelShow>();
        Obj("shengzi", player.transform);
        return player;
    }

    /// <summary>A target: the board stands at BoardHeight, its scoring face "Trigger" just in front
    /// of it, and the bull's eye ball at its centre.</summary>
    static GameObject TargetPrefab(int index, bool challenge)
    {
        GameObject model = Engine.Prefab(Obj("BaHuan_" + index, null));
        AddClips(model, "BaHuan_FallDown", 0.3f, "BaHuan_StandUp", 0.3f);
        GameObject rotate = Obj("RotateParent", model.transform);
        // Lifting RotateParent by BoardHeight makes the board's centre the pivot for RotateParent
        // and MoveTarget.
        rotate.transform.localPosition = new Vector3(0, BoardHeight, 0);
        GameObject move = Obj("MoveTarget", rotate.transform);
        GameObject board = Obj("BaHuanBan", move.transform);
        // A 1.3 m square board, 0.1 m thick, spanning local z -0.05 to 0.05.
        board.AddComponent<BoxCollider>().size = new Vector3(1.3f, 1.3f, 0.1f);
        if (challenge) board.AddComponent<C_BahuanTriggerJudge>(); else board.AddComponent<BahuanTriggerJudge>();
        GameObject face = Obj("Trigger", move.transform);
        // The face sits 0.1 m toward the archer; being 0.02 m thick, it spans z -0.11 to -0.09,
        // just in front of the board.
        face.transform.localPosition = new Vector3(0, 0, -0.1f);
        BoxCollider faceCollider = face.AddComponent<BoxCollider>();
        faceCollider.isTrigger = true;
        faceCollider.size = new Vector3(1.3f, 1.3f, 0.02f);
        GameObject ball = Obj("CenterBall", move.transform);
        // At z -0.06 the ball sits between the face and the board.
        ball.transform.localPosition = new Vector3(0, 0, -0.06f);
        ball.AddComponent<MeshRenderer>().size = new Vector3(0.06f, 0.06f, 0.01f);
        BaHuanCenterMoveController ctrl = model.AddComponent<BaHuanCenterMoveController>();
        // The controller gets the four transforms directly, so it does not look them up by name.
        ctrl._rotateParent = rotate.transform;
        ctrl._moveTarget = move.transform;
        ctrl._baHuanBan = board.transform;
        ctrl._centerBall = ball.transform;
        return model;
    }

    static void BuildGameUi(Transform r, bool challenge)
    {
        Obj("Camera", r).AddComponent<Camera>();
        // Normal levels list three tasks and three stars; challenge levels list two tasks and a
        // WhetherAchieve sprite. Each window below builds its own objects from this shared list.
        string[] tasks = challenge ? new[] { "l:Task1", "l:Task1Value", "l:Task2", "l:Task2Value", "s:WhetherAchieve" }
            : new[] { "l:Task1", "l:Task1Value", "l:Task2", "l:Task2Value", "l:Task3", "l:Task3Value", "o:Star1", "o:Star2", "o:Star3" };
        // Items such as "l:WindPart/WindValue" follow their "g:WindPart" item, so the value label
        // nests under that part.
        Window(r, "GameWindow_InGame", true, "b:PauseBtn", "l:Score_CurrentGet", "l:Score_Target", "g:WindPart", "l:WindPart/WindValue",
            "s:WindPart/WindDir", "l:Arrow_InitCount", "l:Arrow_MaxCount", "w:TimeLeftPart", "s:TimeLeftPart/Front", "g:MissionAcheive",
            "l:MissionAcheive/info", "g:WarningContainer", "o:WarningContainer/BowNotGood", "o:WarningContainer/step1",
            "o:WarningContainer/step2", "o:WarningContainer/step3", "o:WarningContainer/MoveToAim", "g:ScoreGetPart",
            "t:ScoreGetPart/Score", "g:AddArrowPart", "s:AddArrowPart/AddArrow");
        Window(r, "GameWindow_OpenGame", false, Join("b:OkBtn", "l:LevelTitle", tasks));
        Window(r, "GameWindow_Pause", false, Join("b:RetryBtn", "b:ResumeBtn", "b:MenuBtn", "l:LevelTitle", tasks));
        Window(r, "GameWindow_GameOver", false, Join("b:RetryBtn", "b:MenuBtn", "l:LevelTitle", "l:TotalScore", "l:WinCoins", "s:CoinsBonus", tasks));
        Window(r, "GameWindow_PassLevel", false, Join("b:RetryBtn", "b:NextLevelBtn", "b:MenuBtn", "l:LevelTitle", "l:TotalScore",
            "l:WinCoins", "o:NewRecord", "s:CoinsBonus", tasks));
        Window(r, "GameWindow_Dialoge", false, "o:RateThisGame", "b:CancelBtn", "b:ConfirmBtn");
        Window(r, "GameWindow_Loading", false, "s:jindu");
        Window(r, "GameWindow_DialogeBuyOneMoreArrow", false, "b:CancelBtn", "b:ConfirmBtn", "b:FreeBtn", "l:cost");
        Window(r, "GameWindow_DialogeBuyBetterBow", false, "o:BuyABetterBow", "b:OkBtn");
        Window(r, "GameWindow_DialogeTutorialIsOver", false, "o:TutorialIsOver", "b:OkBtn");
        Window(r, "GameWindow_RemoveAds", false, "o:RemoveAds", "b:ConfirmBtn", "b:CancelBtn");
    }
}
