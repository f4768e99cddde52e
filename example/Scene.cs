// The host's part: builds in code what the engine would load from the game's scene file (objects,
// components and every inspector field the scripts read), then lets the engine wake it.
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>Loads the scene anew: builds it and wakes it (Awake, OnEnable; Start comes with the first frame).</summary>
    public static void Load()
    {
        // Build only creates objects and fills their fields; nothing is woken until FinishLoading,
        // so every reference a script reads in Awake, such as the BoxCollider that
        // CharacterControl records, is already in place.
        Engine.Reset();
        Build();
        Engine.FinishLoading();
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are local to the parent, or world
    /// coordinates when there is none: Points puts Point0 of a turning piece at z = -34 from the
    /// road's centre.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Hands the finished tree to Engine.ToAsset and returns the same object, so a template can be
    /// built, registered and assigned in one expression.
    /// </summary>
    static GameObject Prefab(GameObject root)
    {
        Engine.ToAsset(root);
        return root;
    }

    /// <summary>
    /// The box is centred on the object's x and z and raised by centerY: a Barrier's centre of 0.75
    /// with height 1.5 spans y 0 to 1.5.
    /// </summary>
    static BoxCollider Box(GameObject go, float centerY, float sizeX, float sizeY, float sizeZ)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, centerY, 0);
        box.size = new Vector3(sizeX, sizeY, sizeZ);
        return box;
    }

    /// <summary>
    /// Program.Click needs both the NGUIButtonAction and a BoxCollider, so every button gets a unit
    /// box here.
    /// </summary>
    static NGUIButtonAction Button(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        Box(go, 0, 1, 1, 1);
        return go.AddComponent<NGUIButtonAction>();
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UILabel[] Labels(GameObject parent, params string[] names)
    {
        // Labels come back in the order of the names, which callers rely on when they pick them by
        // index, as records[0] for BestScore.
        UILabel[] labels = new UILabel[names.Length];
        for (int i = 0; i < names.Length; i++) labels[i] = Label(names[i], parent);
        return labels;
    }

    static UISlider Slider(string name, GameObject parent, GameObject receiver, string function)
    {
        UISlider slider = Make(name, parent).AddComponent<UISlider>();
        // The receiver and function name are stored as given; the store's level sliders pass null
        // for both.
        slider.eventReceiver = receiver;
        slider.functionName = function;
        return slider;
    }

    static AnimationClip Clip(string name, float length, WrapMode wrapMode = WrapMode.Default)
    {
        // The clip has only a name, a length and a wrap mode, with no curves.
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        clip.wrapMode = wrapMode;
        return clip;
    }

    static Animation Animated(GameObject go, params AnimationClip[] clips)
    {
        // Each clip is added under its own name, which is what CharacterControl.PlayAnimation
        // plays by; the first clip becomes the default, so at least one clip must be passed or
        // clips[0] throws.
        Animation animation = go.AddComponent<Animation>();
        foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
        animation.clip = clips[0];
        return animation;
    }

    static AudioSource Source(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<AudioSource>();
    }

    static AudioClip[] Blank(int count = 1)
    {
        // Returns count placeholder clips named blank0, blank1 and so on; the default gives a
        // one-element array.
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = "blank" + i };
        return clips;
    }

    static GameObject[] Points(GameObject road, string name, params float[] zs)
    {
        // Makes one child per z value, named with its index appended: Points(road, "AvoidPoint",
        // -20, 0, 20) gives AvoidPoint0 to AvoidPoint2 along the road's axis.
        GameObject[] points = new GameObject[zs.Length];
        for (int i = 0; i < zs.Length; i++) points[i] = Make(name + i, road, 0, 0, zs[i]);
        return points;
    }

    /// <summary>A square road piece 88 long, its centre at the origin, run along its z.</summary>
    static Road RoadPiece(GameObject root, RoadDirection direction, AllowTurnDirection turn, float[] all, float[] avoid, float[] bonus, float nurse)
    {
        RoadSetting setting = root.AddComponent<RoadSetting>();
        setting.thisRoadDirection = direction;
        // RoadSize 88 is what CharacterControl.Run halves to find where a turning road ends past
        // its corner.
        setting.RoadSize = 88;
        Road road = root.AddComponent<Road>();
        road.CanTurnDirection = turn;
        road.AllPoints = Points(root, "Point", all);
        road.AvoidAllPoints = Points(root, "AvoidPoint", avoid);
        road.BounsAllPoints = Points(root, "BonusPoint", bonus);
        road.NursePoints = Make("NursePoint", root, 0, 0, nurse);
        // The trigger box, 88 by 88 and 4 high, covers the whole piece;
        // CharacterControl.OnTriggerEnter finds its RoadAttribute and switches to RoadMain as the
        // runner enters.
        GameObject trigger = Make("RoadTrigger", root);
        Box(trigger, 1, 88, 4, 88);
        trigger.AddComponent<RoadAttribute>().RoadMain = road;
        return road;
    }

    static RoadSetting RoadTemplate(string name, RoadDirection direction)
    {
        GameObject root = Make(name);
        // Left and Right pieces allow a turn the same way; a Forward piece allows none.
        bool turning = direction != RoadDirection.Forward;
        AllowTurnDirection turn = direction == RoadDirection.Left ? AllowTurnDirection.Left
            : direction == RoadDirection.Right ? AllowTurnDirection.Right : AllowTurnDirection.None;
        // A turning piece gets points only on its near half, before the corner at its centre,
        // since past the corner stands a wall; a straight piece spreads them over its whole
        // length, from -36 to 30.
        if (turning)
            RoadPiece(root, direction, turn, new float[] { -34, -18 }, new float[] { -26 }, new float[] { -10 }, -22);
        else
            RoadPiece(root, direction, turn, new float[] { -30, -10, 10, 30 }, new float[] { -20, 0, 20 }, new float[] { -36, -4, 24 }, 0);
        Make("Parent", root);
        // The loader trigger, 8 wide and 1 deep, sits 4 units inside the entry edge at z = -44.
        GameObject loader = Make("LoaderTrigger", root, 0, 0, -40);
        Box(loader, 1, 8, 4, 1);
        loader.AddComponent<RoadLoaderTrigger>();
        if (turning)
        {
            // The lap sign at the exit, and a wall straight ahead past the corner.
            GameObject exit = Make("ExitTrigger", root, direction == RoadDirection.Left ? -40 : 40, 0, 0);
            Box(exit, 1, 1, 4, 8);
            exit.AddComponent<RoadExitTrigger>();
            // The wall's box, centred at z = 24 and 40 long, spans z 4 to 44: a runner who does
            // not turn meets it just past the corner, and its Barrier tag makes that a hit.
            GameObject wall = Make("Wall", root, 0, 0, 24);
            wall.tag = "Barrier";
            Box(wall, 1, 6, 4, 40);
        }
        // RoadManager.Roads holds RoadSetting components, so the template's root component is
        // returned.
        return Prefab(root).GetComponent<RoadSetting>();
    }

    static GameObject Coins(string name, int count)
    {
        GameObject root = Make(name);
        for (int i = 0; i < count; i++)
        {
            // Coins stand 2 apart along z at height 0.8, so five coins run from z = 0 to 8; the
            // Coin tag is what CharacterControl eats on contact.
            GameObject coin = Make("Coin", root, 0, 0.8f, i * 2);
            coin.tag = "Coin";
            Box(coin, 0, 1, 0.5f, 0.5f);
        }
        return Prefab(root);
    }

    /// <summary>A barrier in one lane, as tall as the player: only a lane change passes it.</summary>
    static GameObject Barrier(string name)
    {
        GameObject root = Make(name);
        root.tag = "Barrier";
        Box(root, 0.75f, 0.8f, 1.5f, 0.8f);
        return root;
    }

    /// <summary>Low boards across the three lanes, to jump over; firstX is the left board's x.</summary>
    static GameObject Boards(string name, float firstX)
    {
        GameObject root = Make(name);
        for (int i = 0; i < 3; i++)
        {
            // The boards stand at firstX, firstX + 1 and firstX + 2, one per lane since lanes are
            // one unit apart in CharacterControl: -1 gives -1, 0 and 1, while -2.5 gives -2.5,
            // -1.5 and -0.5.
            GameObject board = Make("JumpBroad" + (i + 1), root, firstX + i, 0, 0);
            board.tag = "Barrier";
            // Each board's box spans y 0 to 0.5 and is 0.9 wide and 0.3 deep.
            Box(board, 0.25f, 0.9f, 0.5f, 0.3f);
        }
        return Prefab(root);
    }

    static GameObject Pickup<T>(string name) where T : MonoBehaviour, new()
    {
        // T is the pickup's behaviour, added beside a 0.8 cube centred 0.8 above the root.
        GameObject root = Make(name);
        Box(root, 0.8f, 0.8f, 0.8f, 0.8f);
        root.AddComponent<T>();
        return Prefab(root);
    }

    static void Build()
    {
        // The main camera carries the game manager, the camera follow and the swipe input.
        GameObject camera = Make("Main Camera", null, 0, 8, -15);
        // Camera.main finds the camera by this tag, and CharacterControl and Program both reach
        // the GameManager through Camera.main.
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(35, 180, 0);
        camera.AddComponent<Camera>();
        Animated(camera, Clip("Camera_Start", 2.5f), Clip("Camera_Wave", 3f, WrapMode.Loop));
        GameManager game = camera.AddComponent<GameManager>();
        camera.AddComponent<SmoothFollow>();
        // CharacterControl takes one swipe per frame from this TestFingerEvent.
        game.MobileInput = camera.AddComponent<TestFingerEvent>();

        GameObject ui = Make("UI Root");
        GameGUIManager gui = ui.AddComponent<GameGUIManager>();
        game.GUIManager = gui;

        // The chained assignment stores each screen's root in its GameGUIManager field and in a
        // local that parents that screen's widgets.
        GameObject start = gui.StartGUIObject = Make("StartGUI", ui);
        gui.Button_PlayGame = Button("Button_PlayGame", start);
        gui.Button_Store = Button("Button_Store", start);
        gui.Button_Setting = Button("Button_Setting", start);
        gui.Button_Score = Button("Button_Score", start);
        gui.Button_More = Button("Button_More", start);
        gui.Button_Rate = Button("Button_Rate", start);
        gui.Button_Exit = Button("Button_Exit", start);
        gui.CoinText = Label("CoinText", start);

        GameObject setting = gui.SettingGUIObject = Make("SettingGUI", ui);
        // Each settings slider names the UI Root, which holds the GameGUIManager, as its event
        // receiver, with the function name given.
        gui.BGAudioControlSlider = Slider("BGAudioSlider", setting, ui, "BGAudioVomumeSetting");
        gui.EffectAudioControlSlider = Slider("EffectAudioSlider", setting, ui, "EffectAudioVomumeSetting");
        gui.SensitivityControlSlider = Slider("SensitivitySlider", setting, ui, "SensitivitySetting");
        // The starting slider values: both volumes at 1 and sensitivity at 0.5.
        gui.BGAudioControlSlider.sliderValue = 1;
        gui.EffectAudioControlSlider.sliderValue = 1;
        gui.SensitivityControlSlider.sliderValue = 0.5f;

        GameObject playing = gui.PlayingGUIObject = Make("PlayingGUI", ui);
        gui.Button_Pause = Button("Button_Pause", playing);
        gui.SoreText = Label("ScoreText", playing, "0");
        gui.GoldText = Label("GoldText", playing, "0");

        GameObject pause = gui.PauseGUIObject = Make("PauseGUI", ui);
        gui.Button_Resume = Button("Button_Resume", pause);
        gui.GamePauseText = Labels(pause, "PauseScore", "PauseDistance", "PauseCoins", "PauseLap");

        // The home button stands outside the screens, so every screen can go back to the menu.
        gui.Button_Start = Button("Button_Start", ui);

        GameObject store = gui.StoreGUIObject = Make("StoreGUI", ui);
        string[] props = { "PropExtractCoin", "PropSpeedUp", "PropNoEmemy", "PropSlowDown" };
        NGUIButtonAction[] propBuy = new NGUIButtonAction[4];
        gui.PropSlider = new UISlider[4];
        gui.PropPriceText = new UILabel[4];
        // PropInfoText has eight slots: the four props fill 0 to 3 here and the four roles fill 4
        // to 7 in the next loop.
        gui.PropInfoText = new UILabel[8];
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Make(props[i], store);
            propBuy[i] = Button(props[i] + "_Buy", item);
            gui.PropSlider[i] = Slider(props[i] + "_Level", item, null, null);
            gui.PropPriceText[i] = Label(props[i] + "_Price", item);
            gui.PropInfoText[i] = Label(props[i] + "_Info", item);
        }
        gui.PropExtractCoin_Buy = propBuy[0];
        gui.PropSpeedUp_Buy = propBuy[1];
        gui.PropNoEmemy_Buy = propBuy[2];
        gui.PropSlowDown_Buy = propBuy[3];
        string[] roles = { "PropGirl", "PropUncle", "PropCat", "PropRobot" };
        // Each role price is only the text of that role's ValueLabel.
        string[] rolePrices = { "500", "800", "1200", "2000" };
        NGUIButtonAction[] roleBuy = new NGUIButtonAction[4];
        gui.ButtonBuyObject = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Make(roles[i], store);
            roleBuy[i] = Button(roles[i] + "_Buy", item);
            gui.ButtonBuyObject[i] = roleBuy[i].gameObject;
            Label("ValueLabel", item, rolePrices[i]);
            gui.PropInfoText[4 + i] = Label(roles[i] + "_Info", item);
        }
        gui.PropGirl_Buy = roleBuy[0];
        gui.PropUncle_Buy = roleBuy[1];
        gui.PropCat_Buy = roleBuy[2];
        gui.PropRobot_Buy = roleBuy[3];

        GameObject role = gui.RoleGUIObject = Make("RoleGUI", ui);
        gui.Button_RoleLeft = Button("Button_RoleLeft", role);
        gui.Button_RoleRight = Button("Button_RoleRight", role);
        gui.Button_RoleStart = Button("Button_RoleStart", role);
        gui.Button_RoleShop = Button("Button_RoleShop", role);
        gui.Button_RunAgain = Button("Button_RunAgain", role);
        gui.Button_RunAgainDisable = Make("Button_RunAgainDisable", role);
        gui.PlayerLock = Make("PlayerLock", role).AddComponent<UISprite>();
        gui.PlayerLock.spriteName = "lock";
        gui.PlayerSelectCheck = new UICheckbox[5];
        // Five checkboxes, one for each character of the carousel built below.
        for (int i = 0; i < 5; i++) gui.PlayerSelectCheck[i] = Make("PlayerCheck" + i, role).AddComponent<UICheckbox>();
        gui.GameResultText = Labels(role, "ResultScore", "ResultDistance", "ResultCoins", "ResultLap");

        // The character carousel: character n stands at x = 2n, the parent slides to -2n.
        GameObject select = gui.PlayerSelectObject = Make("PlayerSelectObject", ui);
        PlayerSelectEvent selectEvent = select.AddComponent<PlayerSelectEvent>();
        selectEvent.GUIManager = gui;
        GameObject pathLine = Make("PathLine");
        pathLine.AddComponent<LineRenderer>();
        selectEvent.lineRendererPrefab = Prefab(pathLine).GetComponent<LineRenderer>();
        gui.PlayerSelectParent = Make("PlayerSelectParent", select);
        string[] characters = { "Boy", "Girl", "Uncle", "Cat", "Robot" };
        for (int i = 0; i < 5; i++) Make("Show" + characters[i], gui.PlayerSelectParent, 2 * i);

        GameObject stats = gui.StatsGUIObject = Make("StatsGUI", ui);
        UILabel[] records = Labels(stats, "BestScore", "MostCoins", "FarthestDistance", "TotalCoins", "TotalDistance", "TotalLap");
        gui.PlayerBestScore = records[0];
        gui.PlayerMostCoins = records[1];
        gui.PlayerFarthestDistance = records[2];
        gui.PlayerTotalCoins = records[3];
        gui.PlayerTotalDistance = records[4];
        gui.PlayerToatlLap = records[5];

        GameObject exit = gui.ExitGUIObject = Make("ExitGUI", ui);
        gui.Button_Quit = Button("Button_Quit", exit);
        gui.Button_QuitCancel = Button("Button_QuitCancel", exit);

        GameObject rate = gui.RateObject = Make("RateGUI", ui);
        gui.Button_RateSure = Button("Button_RateSure", rate);
        gui.Button_RateCancel = Button("Button_RateCancel", rate);
        gui.UISpriteText = Make("RateText", rate).AddComponent<UISprite>();

        GameObject lap = gui.LapObject = Make("LapGUI", ui);
        gui.LapText = Label("LapText", lap);

        // The new-player guides are shown by the obstacles that need them.
        GameObject[] guides = new GameObject[5];
        string[] guideNames = { "GuiderJump", "GuiderGlide", "GuiderTurnLeft", "GuiderTurnRight", "GuiderWave" };
        for (int i = 0; i < 5; i++)
        {
            guides[i] = Make(guideNames[i], ui);
            Animated(guides[i], Clip(guideNames[i], 1f));
            // Guides are made inactive after their animation is added, so they start hidden.
            guides[i].active = false;
        }
        gui.GuiderJumpGUIObject = guides[0];
        gui.GuiderGlideGUIObject = guides[1];
        gui.GuiderTurnLeftGUIObject = guides[2];
        gui.GuiderTurnRightGUIObject = guides[3];
        gui.GuiderWaveGUIObject = guides[4];

        // Audio: one child a source, a blank placeholder clip in every clip array.
        GameObject audio = Make("GameAudio");
        audio.AddComponent<AudioListener>();
        GameAudioControler sound = audio.AddComponent<GameAudioControler>();
        sound.BackGroundMusic = Source("BackGroundMusic", audio);
        sound.GlideAudio = Source("GlideAudio", audio);
        sound.JumpAudio = Source("JumpAudio", audio);
        sound.HitGoldAudio = Source("HitGoldAudio", audio);
        sound.HitPropAudio = Source("HitPropAudio", audio);
        sound.DeadAudio = Source("DeadAudio", audio);
        sound.PublicAudio = Source("PublicAudio", audio);
        sound.AttackAudio = Source("AttackAudio", audio);
        sound.VectoryAudio = Source("VectoryAudio", audio);
        sound.EnterTunnelAudio = Source("EnterTunnelAudio", audio);
        // BackGroundAudioClip gets two placeholders; every other clip array gets one.
        sound.BackGroundAudioClip = Blank(2);
        sound.GlideAudioClip = Blank();
        sound.JumpAudioClip = Blank();
        sound.VectoryAudioClip = Blank();
        sound.HitGoldAudioClip = Blank();
        sound.HitPropAudioClip = Blank();
        sound.GirlDeathAudioClip = Blank();
        sound.RobotDeathAudioClip = Blank();
        sound.CatDeathAudioClip = Blank();
        sound.BoyDeathAudioClip = Blank();
        sound.UncleDeathAudioClip = Blank();
        sound.AttackAudioClip = Blank();
        sound.EnterTunnelAudioClip = Blank();
        // OpenDoor takes a single clip, the only element of a one-clip array.
        sound.OpenDoor = Blank()[0];
        game.GameAudioManager = sound;
        gui.AudioControler = sound;

        // PropManager before RoadManager: laying roads asks PropManager for the prop times.
        PropManager propManager = Make("PropManager").AddComponent<PropManager>();
        propManager.m_GUIManager = gui;
        game.m_PropManager = propManager;
        RoadManager roadManager = Make("RoadManager").AddComponent<RoadManager>();
        roadManager.Roads = new RoadSetting[] {
            RoadTemplate("Road_Forward_88", RoadDirection.Forward),
            RoadTemplate("Road_Left_88", RoadDirection.Left),
            RoadTemplate("Road_Right_88", RoadDirection.Right) };
        // m_RoadManager is not public, so it is set by reflection with the Instance and NonPublic
        // flags.
        typeof(GameManager).GetField("m_RoadManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, roadManager);
        game.AllObjectItemParent = Make("AllObjectItemParent");

        // The start piece with the lift door the player runs out of.
        GameObject land = Make("Land_Start_88");
        // The start piece is straight, with points only beyond the door, at z 10 and 30, and no
        // bonus points.
        RoadPiece(land, RoadDirection.Forward, AllowTurnDirection.None, new float[] { 10, 30 }, new float[] { 0, 20 }, new float[0], 0);
        // The door stands at z = -18 and its 6-wide trigger at -20, 2 units before it; the trigger
        // holds the door's animation and the audio controller.
        GameObject door = Make("DoorOpen", land, 0, 0, -18);
        OpenDoorTrigger doorTrigger = Make("DoorTrigger", land, 0, 0, -20).AddComponent<OpenDoorTrigger>();
        Box(doorTrigger.gameObject, 1, 6, 4, 1);
        doorTrigger.DoorAni = Animated(door, Clip("Openthedoor", 1f));
        doorTrigger.AudioControler = sound;

        // Items the road manager pools and the roads place.
        game.ItemJumpGold = Coins("JumpGold", 3);
        game.ItemLineGold = Coins("LineGold", 5);
        game.ItemLeftGold = Coins("LeftGold", 4);
        game.ItemRightGold = Coins("RightGold", 4);
        game.ItemAllGold = Coins("AllGold", 5);
        game.ItemXGold = Coins("XGold", 5);
        game.ItemThreeLineGold = Coins("ThreeLineGold", 5);
        game.ItemMagnet = Pickup<PropMagnet>("Magnet");
        game.ItemProtection = Pickup<PropProtect>("Protection");
        game.ItemRocket = Pickup<PropRocket>("Rocket");
        game.ItemTimeFunnel = Pickup<PropTime>("TimeFunnel");
        game.ItemRailingBarrier = Boards("RailingBarrier", -1);
        game.ItemLeftBarrier = Boards("LeftBarrier", -1);
        game.ItemRightBarrier = Boards("RightBarrier", -2.5f);
        GameObject cars = Make("Cars");
        cars.tag = "Barrier";
        // The cars' box is 2.8 wide and spans y 1 to 2.4.
        Box(cars, 1.7f, 2.8f, 1.4f, 1.5f);
        game.ItemCars = Prefab(cars);
        GameObject police = Barrier("Police");
        // Only the police barrier gets a PoliceActive behaviour and a run animation; the other
        // barriers are bare boxes.
        police.AddComponent<PoliceActive>();
        Animated(police, Clip("Police_Run", 2f));
        game.ItemPlice = Prefab(police);
        game.ItemTeddyPanda = Prefab(Barrier("TeddyPanda"));
        game.ItemDog = Prefab(Barrier("Dog"));
        game.ItemCandy = Prefab(Barrier("Candy"));
        game.ItemFish = Prefab(Barrier("Fish"));
        game.ItemGrany = Prefab(Barrier("Granny"));
        game.ItemNurse = Prefab(Barrier("Nurse"));

        // The characters, in shop order after the boy; each runs out of the lift on the start piece.
        PlayerVar playerVar = new PlayerVar();
        // The six clips live on PlayerVar, and the same clip objects are added to every character,
        // so all five animate by the same names.
        playerVar.RunAnimation = Clip("run", 0.8f, WrapMode.Loop);
        playerVar.JumpPoseAnimation = Clip("jump", 0.6f);
        playerVar.GlideAnimation = Clip("glide", 0.9f);
        playerVar.StandDeadAnimation = Clip("standdead", 1.5f);
        playerVar.RunDeadAnimation = Clip("rundead", 1.5f);
        playerVar.AttackAnimation = Clip("attack", 0.5f);
        game.PlayerVarManager = playerVar;
        game.AllCharacter = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Every character is made at z = -30, behind the door at -18, with a 0.6 by 1.5 by 0.6
            // box standing on the ground; CharacterControl.Glide halves its height to 0.75.
            GameObject body = Make(characters[i], null, 0, 0, -30);
            Box(body, 0.75f, 0.6f, 1.5f, 0.6f);
            // A Rigidbody on the character lets Unity raise trigger events between it and the
            // trigger boxes, which have none.
            body.AddComponent<Rigidbody>();
            Animated(body, playerVar.RunAnimation, playerVar.JumpPoseAnimation, playerVar.GlideAnimation,
                playerVar.StandDeadAnimation, playerVar.RunDeadAnimation, playerVar.AttackAnimation);
            CharacterControl control = body.AddComponent<CharacterControl>();
            // The index cast gives Boy, Girl, Uncle, Cat, Robot, the same order as the characters
            // array, so each body's name and type agree.
            control.CharacterType = (CharacterTypes)i;
            control.PlayerEffect.GlideSmook = Make("GlideSmook", body);
            control.PlayerEffect.EatCoin = Make("EatCoin", body);
            control.PlayerEffect.PropMagnet = Make("PropMagnet", body);
            control.PlayerEffect.PropProtect = Make("PropProtect", body);
            control.PlayerEffect.PropRocket = Make("PropRocket", body).AddComponent<TrailRenderer>();
            // The prop effects start off; GlideSmook and EatCoin are hidden by
            // CharacterControl.Start instead.
            control.PlayerEffect.PropMagnet.active = control.PlayerEffect.PropProtect.active = false;
            control.PlayerEffect.PropRocket.enabled = false;
            game.AllCharacter[i] = Prefab(body);
        }
        // Eight keys: four props, then four roles in the same order as the store's role items.
        game.PropKey = new string[] { "PropMagnet", "PropRocket", "PropProtect", "PropTimeFunnel", "RoleGirl", "RoleUncle", "RoleCat", "RoleRobot" };
        game.PlayerCoinKey = "PlayerCoin";

        // The lookup reuses the templates already stored on the GameManager, so both hold the same
        // object for each item.
        PropBarrierCoins lookup = Make("PropBarrierCoins").AddComponent<PropBarrierCoins>();
        lookup.Prefab_Coins10 = game.ItemLineGold;
        lookup.Prefab_JumpCoins10 = game.ItemJumpGold;
        lookup.Prefab_Protect = game.ItemProtection;
        lookup.Prefab_Rockect = game.ItemRocket;
        lookup.Prefab_Time = game.ItemTimeFunnel;
        lookup.Prefab_Magnet = game.ItemMagnet;
        lookup.Prefab_Barrier = game.ItemRailingBarrier;
        lookup.Prefab_Dog = game.ItemDog;
        lookup.Prefab_Candy = game.ItemCandy;
        lookup.Prefab_Cars = game.ItemCars;
        lookup.Prefab_Fish = game.ItemFish;
        lookup.Prefab_Polices = game.ItemPlice;
        lookup.Prefab_Wupo = game.ItemGrany;
        lookup.Prefab_LeftBarrier = game.ItemLeftBarrier;
        lookup.Prefab_RightBarrier = game.ItemRightBarrier;
    }
}
