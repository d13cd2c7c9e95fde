// The scenes, prefabs and blank placeholder art the host registers, built in code in place of
// Unity's scene files: only the objects, children order, components and inspector values that
// the scripts look up or that wire a button, each object under a unique name.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Register must run before the first LoadScene, because Swap looks the scene's builder up by
    /// name. The builders run only when their scene is swapped in.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Gameplay", Gameplay);
        SceneManager.Register("VoronoiDiagram", VoronoiDiagramScene);
        // Sprites yields blank sprites named diceroll_0 to diceroll_5, and LoadAll returns them in
        // that order.
        Resources.Register("Sprites/diceroll_spritesheet_border_thick", Sprites("diceroll", 6));
        Resources.Register("Sprites/dice_spritesheet_bright_border_thick2", Sprites("dice", 8));
        // The prefab is first built in the scene, so AddComponent has already run Awake on its
        // script. Register then takes it out of the scene and out of the script list, so only its
        // clones get Start and Update.
        var numDiceSprite = new GameObject("NumDiceSprite");
        numDiceSprite.AddComponent<SpriteRenderer>();
        numDiceSprite.AddComponent<UpdateNumDiceSprite>();
        Resources.Register("Prefabs/NumDiceSprite", numDiceSprite);
        GameObject refill = Ui("Refill", null, 70, 70);
        refill.AddComponent<Image>();
        refill.AddComponent<Button>();
        // Label returns the Text component, so .gameObject is needed to attach the script to the
        // label's object.
        Label("RefillCount", refill, "").gameObject.AddComponent<UpdateRefillText>();
        Resources.Register("Prefabs/Refill", refill);
        GameObject playerColor = Ui("PlayerColor", null, 50, 50);
        playerColor.AddComponent<Image>();
        Resources.Register("Prefabs/PlayerColor", playerColor);
    }

    private static void MainMenu()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("PublicVariables").AddComponent<PublicVariables>();
        // The canvas is the root of every menu widget, and Show leaves its name out of the text
        // prefix.
        GameObject canvas = Ui("Canvas", null, 1280, CanvasHeight());
        GameObject background = Ui("MMBackground", canvas, 1280, 720);
        background.AddComponent<Image>();
        background.AddComponent<AudioSource>().clip = Clip("MenuMusic");
        Ui("TitleImage", canvas, 800, 200, 0, 230).AddComponent<Image>();
        // The flags are plain objects outside the canvas, with an ordinary Transform and no size.
        foreach (string flag in new[] { "BlueFlag", "RedFlag" })
        {
            var flagObject = new GameObject(flag);
            flagObject.AddComponent<Animator>();
            flagObject.AddComponent<MainMenuFlags>();
        }
        GameObject dropdown = Ui("PlayersDropdown", canvas, 200, 40, 0, 60);
        dropdown.AddComponent<Dropdown>();
        dropdown.AddComponent<AudioSource>();
        dropdown.AddComponent<PlayersDropdown>();
        GameObject buttonBG = Ui("ButtonBG", canvas, 480, 240, 0, -60);
        // PlayerColor0 is a child of ButtonBG, so its position is relative to ButtonBG's (0, -60).
        Ui("PlayerColor0", buttonBG, 50, 50, -180, -90).AddComponent<Image>();
        MakeButton("IncreaseHumans", canvas, 300, -60).AddComponent<IncreaseHumans>();
        MakeButton("DecreaseHumans", canvas, -300, -60).AddComponent<DecreaseHumans>();
        MakeButton("HowToPlayButton", canvas, -200, -250).AddComponent<HowToPlayButton>();
        GameObject howToPlay = Ui("HowToPlayScreen", canvas, 1000, 600);
        howToPlay.AddComponent<Image>();
        // Zero scale hides the screen and its close button together, and Show reports only "hidden
        // HowToPlayScreen".
        howToPlay.transform.localScale = new Vector3(0, 0, 0);
        MakeButton("HowToPlayClose", howToPlay, 450, 250).AddComponent<HowToPlayCloseButton>();
        GameObject play = MakeButton("PlayButton", canvas, 200, -250);
        Label("PlayButtonText", play, "Play");
        play.AddComponent<MainMenuPlayButton>();
        MuteMusicMainMenu mute = MakeButton("MuteMusic", canvas, 580, -320).AddComponent<MuteMusicMainMenu>();
        // Icon and the Image start on the same MusicOn sprite, and Show reports the Image's sprite
        // as the button's icon.
        mute.GetComponent<Image>().sprite = mute.Icon = Sprite("MusicOn");
        mute.IconMute = Sprite("MusicOff");
        // No script or listener is attached here, so pressing CreditsButton invokes nothing.
        MakeButton("CreditsButton", canvas, -560, -330);
        GameObject feedback = MakeButton("Feedback", canvas, -360, -320);
        // Feedback has no script of its own: the SendMail component's EmailUs is wired as the
        // click listener, so a press reaches it through onClick.
        feedback.GetComponent<Button>().onClick.AddListener(feedback.AddComponent<SendMail>().EmailUs);
        canvas.AddComponent<AspectRatioHandlerMM>();
        canvas.AddComponent<DisplayBannerAdMM>();
    }

    private static void Gameplay()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        // Only Gameplay builds an EventSystem.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Ui("Canvas", null, 1280, CanvasHeight());
        canvas.AddComponent<AudioSource>().clip = Clip("GameMusic");
        GameObject banner = Ui("YourTurnBanner", canvas, 600, 200);
        banner.AddComponent<Image>();
        banner.AddComponent<AudioSource>().clip = Clip("YourTurn");
        foreach (string dice in new[] { "BannerDice0", "BannerDice1", "BannerCenterDice" })
        {
            Ui(dice, banner, 80, 80).AddComponent<Image>();
        }
        Label("BannerYour", banner, "Your");
        Label("BannerTurn", banner, "Turn");
        // The banner's script is added after its children, so they already exist when AddComponent
        // runs its Awake.
        banner.AddComponent<YourTurnBanner>();
        Label("TurnReminder", canvas, "").gameObject.AddComponent<UpdateTurnReminder>();
        Label("BattleText", canvas, "").gameObject.AddComponent<UpdateBattleText>();
        // Each of the 8 slots gets four objects, named for i = 0 as DiceRollAttacker0,
        // DiceRollDefender0, DiceRollResultA0 and DiceRollResultD0.
        for (int i = 0; i < 8; i++)
        {
            foreach (string dice in new[] { "DiceRollAttacker", "DiceRollDefender" })
            {
                GameObject rolling = Ui(dice + i, canvas, 40, 40);
                rolling.AddComponent<SpriteRenderer>();
                rolling.AddComponent<Animator>();
            }
            Ui("DiceRollResultA" + i, canvas, 40, 40).AddComponent<SpriteRenderer>();
            Ui("DiceRollResultD" + i, canvas, 40, 40).AddComponent<SpriteRenderer>();
        }
        MakeButton("PauseButton", canvas, 600, 323).AddComponent<PauseButton>();
        GameObject pauseMenu = Ui("PauseMenu", canvas, 400, 300);
        pauseMenu.AddComponent<Image>();
        // The pause menu starts hidden, and its Resume, Restart and PauseMainMenu buttons cannot
        // be pressed until a script restores its scale.
        pauseMenu.transform.localScale = new Vector3(0, 0, 0);
        MakeButton("Resume", pauseMenu, 0, 80).AddComponent<PauseCloseButton>();
        GameObject restart = MakeButton("Restart", pauseMenu, 0, 0);
        Label("RestartText", restart, "Restart");
        restart.AddComponent<RestartOnClick>();
        MakeButton("PauseMainMenu", pauseMenu, 0, -80).AddComponent<MainMenuOnClick>();
        GameObject endTurn = MakeButton("EndTurnButton2", canvas, 540, -302);
        Label("EndTurnText", endTurn, "End Turn");
        endTurn.AddComponent<EndTurnButton>();
        MuteMusic music = MakeButton("MuteMusic", canvas, -600, -325).AddComponent<MuteMusic>();
        music.GetComponent<Image>().sprite = music.Icon = Sprite("MusicOn");
        music.IconMute = Sprite("MusicOff");
        MuteSound sound = MakeButton("MuteSound", canvas, -540, -325).AddComponent<MuteSound>();
        sound.GetComponent<Image>().sprite = sound.Icon = Sprite("SoundOn");
        sound.IconMute = Sprite("SoundOff");
        // The refill bar is an empty rectangle with no components.
        Ui("RefillDiceBar", canvas, 100, 640, -590, 0);
        GameObject endScreen = Ui("EndScreen", canvas, 800, 500);
        endScreen.AddComponent<AudioSource>();
        // Children 2 and 3 are the victory and defeat texts (DisplayEndScreenPopup, PlayAgainOnClick).
        Ui("VictoryImage", endScreen, 800, 500).AddComponent<Image>();
        Ui("DefeatImage", endScreen, 800, 500).AddComponent<Image>();
        Label("VictoryText", endScreen, "");
        Label("DefeatText", endScreen, "");
        // The two buttons come after the four images and texts, as children 4 and 5.
        MakeButton("PlayAgain", endScreen, -150, -180).AddComponent<PlayAgainOnClick>();
        MakeButton("MainMenuButton", endScreen, 150, -180).AddComponent<MainMenuOnClick>();
        DisplayEndScreenPopup popup = endScreen.AddComponent<DisplayEndScreenPopup>();
        // The clips are set after AddComponent has run Awake, so they are in place from Start
        // onward.
        popup.VictorySound = Clip("Victory");
        popup.DefeatSound = Clip("Defeat");
        canvas.AddComponent<AspectRatioHandlerGameplay>();
        canvas.AddComponent<DisplayBannerAdContinuous>();
        // The map comes last: MainLoop.Start uses the HUD above.
        var quad = new GameObject("Quad");
        // The scale is not used by the host's click: the ray cast maps screen pixels straight onto
        // texture coordinates.
        quad.transform.localScale = new Vector3(16, 9, 1);
        quad.AddComponent<MeshRenderer>();
        // The Quad carries the scene's only Collider, so Physics.Raycast hits it for any click
        // inside the screen.
        quad.AddComponent<Collider>();
        MainLoop mainLoop = quad.AddComponent<MainLoop>();
        // MainLoop's sounds play through this AudioSource, which sits on the Quad itself.
        mainLoop.Audio = quad.AddComponent<AudioSource>();
        mainLoop.AttackSuccess = Clip("AttackSuccess");
        mainLoop.AttackFailure = Clip("AttackFailure");
        mainLoop.DiceRoll = Clip("DiceRoll");
        mainLoop.DiceRoll2 = Clip("DiceRoll2");
        mainLoop.DiceRoll3 = Clip("DiceRoll3");
        mainLoop.DiceDistribute = Clip("DiceDistribute");
    }

    private static void VoronoiDiagramScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var diagram = new GameObject("VoronoiDiagram");
        diagram.AddComponent<MeshRenderer>();
        diagram.AddComponent<VoronoiDiagram>();
    }

    // The canvas scales to 1280 wide, so a narrower screen gives it more height.
    private static float CanvasHeight()
    {
        // For example, 1280x720 gives 720, 1280x960 gives 960 and a 1080x2400 portrait screen
        // gives about 2844.4.
        return 1280f * Screen.height / Screen.width;
    }

    /// <summary>
    /// Every UI object gets a RectTransform, a size (160x40 by default) and a local position. A
    /// null parent leaves it at the root.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent, float width = 160, float height = 40, float x = 0, float y = 0)
    {
        var ui = new GameObject(name, typeof(RectTransform));
        ui.transform.parent = parent?.transform;
        ((RectTransform)ui.transform).sizeDelta = new Vector2(width, height);
        ui.transform.localPosition = new Vector3(x, y, 0);
        return ui;
    }

    /// <summary>
    /// Each button is 160x40 and carries an Image, a Button and an AudioSource, so Show lists it as
    /// a button line and never as an image line.
    /// </summary>
    private static GameObject MakeButton(string name, GameObject parent, float x, float y)
    {
        GameObject button = Ui(name, parent, 160, 40, x, y);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<AudioSource>();
        return button;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        // The label takes Ui's defaults: 160x40 at its parent's centre.
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Object here is UnityEngine.Object, so the array can be passed straight to
    /// Resources.Register.
    /// </summary>
    private static Object[] Sprites(string sheet, int count)
    {
        var sprites = new Object[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Sprite(sheet + "_" + i);
        }
        return sprites;
    }

    private static Sprite Sprite(string name)
    {
        // The sprites are blank apart from their name, which is all Show prints as a button's
        // icon.
        return new Sprite { name = name };
    }

    private static AudioClip Clip(string name)
    {
        // The clips are blank apart from their name, which Show prints after "last played".
        return new AudioClip { name = name };
    }
}
