// Stands in for the engine's scene loading and for the player's screen and touch: builds the main
// menu, the level picker and the stages with the objects and values that their scene files held. Art
// is a blank placeholder. Positions are world units: the screen shows x from -17.8 to 17.8 and y from
// -10 to 10.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene by creating its objects directly. Each builder is stored in Engine.Scenes
/// under the scene name that loading and navigation use.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder. The stages are named "Stage 1" to "Stage 24", so no
    /// "Stage 25" exists.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Main Menu"] = MainMenu;
        Engine.Scenes["Level Picker"] = LevelPicker;
        for (int i = 1; i <= 24; i++)
        {
            // A fresh copy is needed on each pass because a for loop has one i shared by every
            // lambda. Capturing i itself would make every stage build as level 25, the value i
            // holds when the loop ends.
            int level = i;
            Engine.Scenes["Stage " + level] = () => Stage(level);
        }
    }

    /// <summary>
    /// Creates a named, tagged object at world position (x, y). When a parent is given, the object
    /// is hung under it so it can be found among the parent's children. The tag defaults to
    /// "Untagged".
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    // An object with a blank sprite of its own name, and a collider where it can be tapped.
    static GameObject Art(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", float radius = 0)
    {
        var go = Obj(name, x, y, parent, tag);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // The default radius of 0 adds no collider, so backgrounds, panels and headings cannot be
        // tapped.
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// A tappable object whose name and SceneNavigation command are the same string; for example,
    /// Button("REPLAY") is both found and tapped as "REPLAY".
    /// </summary>
    static GameObject Button(string command, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = Art(command, x, y, parent, tag, 1);
        go.AddComponent<SceneNavigation>().ButtonText = command;
        return go;
    }

    /// <summary>
    /// Ten objects named "0" to "9", so each array index equals the digit its object draws.
    /// </summary>
    static GameObject[] Digits() => Enumerable.Range(0, 10).Select(i => Engine.Prefab(Art(i + ""))).ToArray();

    /// <summary>
    /// Level is text: "MAIN MENU" on the menu, and the stage number, such as "7", on a stage.
    /// </summary>
    static SceneLogic Logic(string level)
    {
        var logic = Obj("SceneLogic", tag: "SceneLogic").AddComponent<SceneLogic>();
        logic.Level = level;
        return logic;
    }

    /// <summary>
    /// The menu passes "QUIT", the picker passes "Main Menu", and a stage passes an empty scene
    /// name together with its back popup.
    /// </summary>
    static void Handler(string backScene, GameObject popup)
    {
        var handler = Obj("ButtonHandler", tag: "ButtonHandler").AddComponent<ButtonHandler>();
        handler.BackScene = backScene;
        handler.BackButtonPopup = popup;
    }

    /// <summary>
    /// Images are textures numbered from 1; for example, Popup("CandyBomb", ..., 1) gives one
    /// texture named "CandyBomb image 1".
    /// </summary>
    static GameObject Popup(string message, string tag, int images)
    {
        var popup = Engine.Prefab(Obj(message + " popup", tag: tag)).AddComponent<PopupBehaviour>();
        popup.popupMessage = message;
        popup.Images = Enumerable.Range(1, images).Select(i => new Texture { name = message + " image " + i }).ToArray();
        return popup.gameObject;
    }

    // The general-help and candy-bomb help buttons, side by side; returns the general-help popup.
    static GameObject HelpButtons(float x, float y)
    {
        var general = Popup("GeneralHelp", "GeneralHelpPopup", 3);
        var bomb = Popup("CandyBomb", "CandyBombPopup", 1);
        // Both buttons share the same two popups and differ only in PopupType. x moves 3 units per
        // pass, so at (-15, 8) they sit at x -15 and -12.
        foreach (var type in new[] { "GeneralHelp", "CandyBomb" })
        {
            var help = Art(type + " help", x, y, radius: 1).AddComponent<PopupManager>();
            help.PopupType = type;
            help.GeneralHelpPopup = general;
            help.CandyBombPopup = bomb;
            x += 3;
        }
        return general;
    }

    static void Background()
    {
        // The bubble template ignores gravity and is pushed upward by YForce; the manager spawns
        // it heading "UP" with FXCount 5.
        var bubble = Engine.Prefab(Art("Bubble"));
        bubble.AddComponent<Rigidbody2D>().gravityScale = 0;
        bubble.AddComponent<BackgroundFxBehaviour>().YForce = 1;
        var bubbles = Engine.Prefab(Obj("Bubbles")).AddComponent<BackgroundFXManager>();
        bubbles.Direction = "UP";
        bubbles.FX = new[] { bubble };
        bubbles.FXCount = 5;
        var background = Obj("Background").AddComponent<BackgroundManager>();
        background.Backgrounds = new[] { Engine.Prefab(Art("Candy land")), Engine.Prefab(Art("Night sky")) };
        // Effects pair with backgrounds by index: "Candy land" gets the bubbles and "Night sky"
        // gets none.
        background.BackgroundEffects = new[] { bubbles.gameObject, null };
    }

    static void MainMenu()
    {
        Obj("Init").AddComponent<InitBehaviour>();
        Logic("MAIN MENU");
        Button("PLAY", 0, 3);
        // The five bottom buttons step 6 units from x -12, landing at -12, -6, 0, 6 and 12, inside
        // the screen's ±17.8.
        float x = -12;
        foreach (var command in new[] { "LEADERBAORD", "LEADERBOARDALL", "MOREGAMES", "SHARE", "QUIT" })
        {
            Button(command, x, -7);
            x += 6;
        }
        // The three social buttons are grouped under one tagged container, which carries
        // DefaultHide.
        var social = Obj("Social", 6, -4, tag: "SocialContainer");
        Button("FACEBOOK", 3, -4, social);
        Button("TWITTER", 6, -4, social);
        Button("RATE", 9, -4, social);
        social.AddComponent<DefaultHide>();
        var sound = Art("Sound", 15, 8, radius: 1).AddComponent<SoundButtonBehaviour>();
        sound.Sound = new Sprite { name = "Sound" };
        sound.NoSound = new Sprite { name = "NoSound" };
        Handler("QUIT", null);
        // Only the new-player popup is linked, through additionalPopup, to the general-help popup
        // that HelpButtons returns.
        var newPlayer = Obj("NewPlayer popup").AddComponent<PopupBehaviour>();
        newPlayer.popupMessage = "NewPlayer";
        newPlayer.additionalPopup = HelpButtons(-15, 8);
        newPlayer.Images = new[] { new Texture { name = "Creep" } };
        Obj("Bonus candy", 12, 4).AddComponent<BonusCandyText>().Nums = Digits();
        Background();
    }

    static void LevelPicker()
    {
        var manager = Obj("LevelManager", tag: "LevelManager");
        // TotalLevels matches the 24 stages registered in Register.
        manager.AddComponent<LevelManagerBehaviour>().TotalLevels = 24;
        var digits = Digits();
        var locked = Engine.Prefab(Art("Lock"));
        // Six bubbles make one page: i % 3 picks the column (x -10, 0 or 10) and i < 3 picks the
        // row (y 3 or -3). For example, i = 4 gives "Bubble 5" at (0, -3).
        for (int i = 0; i < 6; i++)
        {
            var bubble = Art("Bubble " + (i + 1), -10 + 10 * (i % 3), i < 3 ? 3 : -3, manager, radius: 1.5f);
            // ButtonText is left unset here. The bubbles are children of the manager, which is
            // where their labels are read from.
            bubble.AddComponent<SceneNavigation>();
            var text = bubble.AddComponent<LevelBubbleText>();
            // All six bubbles share one digit set and one lock template.
            text.Nums = digits;
            text.Lock = locked;
        }
        Art("LEFT", -15, 0, radius: 1).AddComponent<LevelPickerNavigation>().Direction = "LEFT";
        Art("RIGHT", 15, 0, radius: 1).AddComponent<LevelPickerNavigation>().Direction = "RIGHT";
        Handler("Main Menu", null);
    }

    static void Stage(int level)
    {
        var digits = Digits();
        var logic = Logic(level + "");
        logic.StartTime = 3;
        logic.Candy = 10;
        // Integer division adds one creep every four levels: level 2 gives 3, level 5 gives 4, and
        // level 24 gives 9.
        logic.Enemies = 3 + level / 4;
        logic.EnemySpawnInterval = 3;
        logic.AmmoExpirationTime = 2;
        logic.NormalPoints = 100;
        logic.SnipePoints = 50;
        logic.AirPoints = 50;
        logic.DoublePoints = 100;
        logic.TriplePoints = 200;
        logic.ComboPoints = 300;
        logic.ScorePanel = Engine.Prefab(Art("Score panel"));
        logic.CandyCreepPanel = Engine.Prefab(Art("Candy and creeps panel"));
        logic.Text = Engine.Prefab(Obj("Text"));
        logic.Text.AddComponent<GUIText>();
        var pause = Engine.Prefab(Art("Pause", radius: 1)).AddComponent<PauseButtonBevahiour>();
        // The paused look reuses the button's own blank sprite; only the unpaused look gets a new
        // sprite.
        pause.pause = pause.gameObject.GetComponent<SpriteRenderer>().sprite;
        pause.unPause = new Sprite { name = "Unpause" };
        logic.PauseButton = pause.gameObject;
        logic.ReplayButton = Engine.Prefab(Button("REPLAY"));
        logic.MusicLoop = Engine.Prefab(Obj("Music loop"));

        var popup = Engine.Prefab(Obj("Score popup"));
        popup.AddComponent<GUIText>();
        // Makes three ammo templates, one per colour, all tagged "Ammo" and sharing one score
        // popup. The cannon and the candy bomb receive this same array.
        var ammo = new[] { "Red", "Green", "Blue" }.Select(colour =>
        {
            var candy = Engine.Prefab(Art(colour + " candy", tag: "Ammo", radius: 0.5f));
            candy.AddComponent<AmmoBehaviour>().PopUp = popup;
            candy.AddComponent<Rigidbody2D>();
            candy.AddComponent<ObjectDestroyer>();
            return candy;
        }).ToArray();
        logic.CandyBomb = Engine.Prefab(Art("Candy bomb", radius: 0.75f));
        logic.CandyBomb.AddComponent<CandyBombBehaviour>().Ammo = ammo;

        // The end panel's children carry tags that the tests look up. The digit placeholders are
        // empty objects whose y marks the row where a value's digits are read.
        var panel = Engine.Prefab(Art("End panel"));
        Art("You lose", 0, 7, panel, "LoseHeading");
        Art("You win", 0, 7, panel, "WinHeading");
        Art("Score", -8, 4, panel, "PanelScore");
        Obj("Score digits", 0, 4, panel, "PanelScorePlaceholder");
        Obj("High score digits", 0, 1, panel, "PanelHighscorePlaceholder");
        Obj("Creeps digits", -4, -2, panel, "PanelCreepsPlaceholder");
        Obj("Bombs digits", 4, -3, panel, "PanelBombPlaceholder");
        Button("NEXT", -12.5f, -6, panel, "EndPanelNext");
        // NEXT at -12.5 and these five buttons at -7.5 to 12.5 form one row spaced 5 units apart.
        float x = -7.5f;
        foreach (var command in new[] { "REPLAY", "CONTINUE", "QUIT TO MAIN", "MAIN MENU", "SHOWLEADERBOARD" })
        {
            Button(command, x, -6, panel);
            x += 5;
        }
        var board = Engine.Prefab(Obj("End board")).AddComponent<EndPanelLogic>();
        board.EndPanel = panel;
        board.Nums = digits;
        logic.EndBoard = board.gameObject;

        logic.NextLevelPanel = Engine.Prefab(Art("Next level panel"));
        // The CLOSENEXT button also carries the NextLevelDisplayer, which shares the stage's Text
        // template and has maxTime 10.
        var next = Button("CLOSENEXT", 3, -3, logic.NextLevelPanel).AddComponent<NextLevelDisplayer>();
        next.text = logic.Text;
        next.maxTime = 10;

        // Only the first stage gets a tip, with a CLOSEPOPUP button tagged "GotIt" under a "Tip"
        // object.
        if (level == 1)
        {
            logic.popupCount = 1;
            Button("CLOSEPOPUP", 0, -2, Art("Tip"), "GotIt");
        }

        var cannon = Art("Cannon", 0, -6, radius: 1).AddComponent<CannonBehaviour>();
        cannon.XPos = 0.5f;
        cannon.YPos = 0.2f;
        cannon.Ammo = ammo;
        cannon.Indicator = Engine.Prefab(Art("Arrow"));
        cannon.Crosshair = Engine.Prefab(Art("Crosshair"));
        cannon.CannonFire = Engine.Prefab(Art("Cannon fire"));
        cannon.SoundEffect = new AudioClip { name = "Cannon shot" };
        cannon.Volume = 100;
        cannon.MaxDistance = 20;
        // The smoke is a child placed at the cannon's own position.
        Obj("Smoke", 0, -6, cannon.gameObject).AddComponent<ParticleSystem>();

        var creep = Engine.Prefab(Art("Creep", tag: "Enemy", radius: 0.5f));
        var enemy = creep.AddComponent<EnemyBehaviour>();
        enemy.Pop = Engine.Prefab(Art("Pop"));
        enemy.PopSound = new AudioClip { name = "Pop" };
        enemy.PopVolume = 100;
        // A low gravityScale lets spawned creeps drift down from the spawner near the top edge, at
        // y 9.
        creep.AddComponent<Rigidbody2D>().gravityScale = 0.1f;
        var spawner = Obj("Spawner", 0, 9).AddComponent<Spawner>();
        spawner.SpawnChance = 100;
        spawner.enemies = new[] { creep };

        var countdown = Obj("Countdown", 0.5f, 0.5f);
        countdown.AddComponent<GUIText>();
        countdown.AddComponent<AnouncerBehaviour>();
        var back = Engine.Prefab(Obj("Back popup"));
        Button("CLOSEPOPUP", -3, -2, back);
        Button("QUIT TO MAIN", 3, -2, back);
        // A stage passes an empty back scene together with the back popup, which holds the close
        // and quit-to-main buttons.
        Handler("", back);
        HelpButtons(-15, -8);

        // The moving obstacle runs between x -12 and -6 with xforce 2; the spinner turns at
        // AngularVelocity 90.
        var mover = Art("Moving obstacle", -12, 2, radius: 1);
        mover.AddComponent<Rigidbody2D>().gravityScale = 0;
        var move = mover.AddComponent<ObstacleMover>();
        move.xforce = 2;
        move.xStart = -12;
        move.xEnd = -6;
        var spinner = Art("Spinning obstacle", 10, 2, radius: 1);
        spinner.AddComponent<Rigidbody2D>().gravityScale = 0;
        spinner.AddComponent<ObstacleSpinner>().AngularVelocity = 90;
        Background();
        // Prepend puts the creep first, so PreLoader gets the creep, then red, green and blue
        // candy.
        Obj("PreLoader").AddComponent<PreLoader>().Objects = ammo.Prepend(creep).ToArray();
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
    }
}
