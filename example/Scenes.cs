/*
 * Builds each scene's objects in code when SceneManager reports the scene loaded, wiring
 * components and their fields the way a scene file would. Roots made by Root start inactive and,
 * unless marked otherwise, are queued in built. All fields are therefore set before any Awake or
 * OnEnable runs. Build then switches on every queued root in creation order and empties the queue.
 * Roots built with active false stay off, like the Prefabs holder and the Role. At resolves slash
 * paths for the command loop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Unity's part: builds each scene, when it is loaded, with the objects that the game's scripts in
/// it need. Each root is built inactive, its fields set, then activated, as a scene starts.
/// </summary>
public static class Scenes
{
    public const string Intro = "VideoScene";
    /// <summary>
    /// Roots created since the last Build that Build must switch on; clearing it after each Build
    /// keeps one scene from reactivating another scene's roots.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == Intro) BuildIntro();
        if (scene.name == "HomeScene") BuildHome();
        if (scene.name == "GameScene") BuildGame();
        // Activating only after every Build method has finished means each script's Awake already
        // sees references that cross roots, such as controller.mainGame and player.mainGame.
        foreach (var root in built) root.SetActive(true);
        built.Clear();
    }

    /// <summary>The object at a path such as Canvas/ChooseUi/Role0, or null.</summary>
    public static GameObject At(string path)
    {
        // The split is limited to 2 parts, so Canvas/ChooseUi/Role0 gives Canvas, found by
        // GameObject.Find, and ChooseUi/Role0, which Transform.Find resolves below it.
        var parts = path.Split(new[] { '/' }, 2);
        var go = GameObject.Find(parts[0]);
        // With no slash the root found by name is returned as is, null when absent.
        if (go == null || parts.Length == 1) return go;
        var t = go.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    static void BuildIntro()
    {
        var video = Root("Video");
        var player = video.AddComponent<VideoPlayer>();
        player.clip = new VideoClip(3);
        var intro = video.AddComponent<VideoScene>();
        intro.player = player;
        intro.buttonSkip = Btn(video, "Skip");
    }

    static void BuildHome()
    {
        Root("Audio");
        var chooser = Child(Root("Canvas"), "ChooseUi");
        var ui = chooser.AddComponent<ChooseUi>();
        ui.title = Img(chooser, "Title");
        ui.tip = Img(chooser, "Tip");
        ui.roles = new Image[4];
        for (int i = 0; i < ui.roles.Length; i++)
        {
            // roleType copies i so each listener keeps its own index; capturing the loop variable
            // would give every lambda the value i has after the loop, 4.
            int roleType = i;
            var role = Btn(chooser, "Role" + i, () => ui.OnChooseRole(roleType));
            // Only Role0 starts clickable, so the click command refuses Role1 to Role3 until
            // something sets interactable.
            role.interactable = i == 0;
            Txt(role.gameObject, "Text");
            // roles keeps the Image that Btn puts on each button's object, not the Button itself.
            ui.roles[i] = role.GetComponent<Image>();
        }
        // Three unlock buttons, named Unlock1 to Unlock3, one fewer than there are roles.
        ui.unclokRole = new Button[3];
        for (int i = 0; i < ui.unclokRole.Length; i++)
        {
            ui.unclokRole[i] = Btn(chooser, "Unlock" + (i + 1));
            Img(ui.unclokRole[i].gameObject, "name");
            Txt(ui.unclokRole[i].gameObject, "Text");
        }
    }

    static void BuildGame()
    {
        Root("Audio");
        // The Prefabs root is never queued, so it and its Monster child stay inactive and
        // Monster's Awake never runs on this instance; it is only handed to the creator.
        var monster = Child(Root("Prefabs", false), "Monster");
        monster.AddComponent<Animator>();
        monster.AddComponent<Monster>().damage = 10;

        var main = Root("MainGame");
        var game = main.AddComponent<MainGame>();
        game.road = Child(main, "Road").transform;
        // BorderTarget sits at x = -12, the same x as the Left border built below.
        game.borderTarget = Child(main, "BorderTarget", -12).transform;
        game.goldCollect = Child(main, "GoldCollect", -8, 5).transform;
        game.creator = Child(main, "MonsterCreator").AddComponent<MonsterCreator>();
        game.creator.monster = monster;
        foreach (var side in new[] { "Left", "Right" })
        {
            // Left goes to x = -12 and Right to x = 12; both carry the Border tag and a collider.
            var border = Child(main, side, side == "Left" ? -12 : 12);
            border.tag = Common.Tags.Border;
            border.AddComponent<BoxCollider2D>();
        }

        // Role is not queued, so it stays inactive after Build and RoleController wakes only when
        // something switches it on.
        var role = Root("Role", false);
        role.tag = Common.Tags.RoleBoddy;
        role.AddComponent<Animator>();
        var player = role.AddComponent<RoleController>();
        player.rigid = role.AddComponent<Rigidbody2D>();
        player.body = role.AddComponent<BoxCollider2D>();
        player.runSize = new Vector2(1, 2);
        player.jumpSize = new Vector2(1, 1.5f);
        player.mainGame = game;
        player.shadow = Child(role, "Shadow").transform;
        var magnet = Child(role, "Magnet");
        magnet.tag = Common.Tags.Magnet;
        magnet.AddComponent<BoxCollider2D>();
        magnet.AddComponent<RoleMagnet>();
        // The magnet child starts off even once Role is activated, since an object switched off
        // itself stays off.
        magnet.SetActive(false);

        var temp = Root("TempRole");
        temp.AddComponent<Animator>();
        var tempRole = temp.AddComponent<TempRole>();

        var background = Root("Background");
        var move = background.AddComponent<BGDoMove>();
        move.bgMoveSpeed = new Vector4(-0.5f, -1, -2, -4);
        move.sky = Layer(background, "Sky", BgLayerType.Sky);
        move.far = Layer(background, "Far", BgLayerType.Far);
        move.middle = Layer(background, "Middle", BgLayerType.Middle);
        move.near = Layer(background, "Near", BgLayerType.Near);

        var controller = Root("MainGameController").AddComponent<MainGameController>();
        controller.mainGame = game;
        controller.runPlayer = player;
        controller.tempRole = tempRole;
        controller.backgrounds = new List<GameObject> { Child(background, "Day"), Child(background, "Night") };
        // Day is left on and Night switched off, so only one background is active at start.
        controller.backgrounds[1].SetActive(false);

        var canvas = Root("Canvas");
        controller.mainBtn = Btn(canvas, "MainButton");
        // The main button exists from the start but refuses clicks until something sets
        // interactable.
        controller.mainBtn.interactable = false;
        // The magnet fill image lives under Canvas but is wired to the player, a reference that
        // crosses roots.
        player.magnetImage = Img(canvas, "MagnetFill");
        var panel = Child(canvas, "GamePanel").AddComponent<GamePanel>();
        panel.levelHead = Img(panel.gameObject, "LevelHead");
        panel.combo = Img(panel.gameObject, "Combo");
        panel.combo0 = Img(panel.gameObject, "Combo0");
        panel.combo1 = Img(panel.gameObject, "Combo1");
        panel.combo2 = Img(panel.gameObject, "Combo2");
        panel.combo3 = Img(panel.gameObject, "Combo3");
        panel.combo4 = Img(panel.gameObject, "Combo4");
        panel.combo5 = Img(panel.gameObject, "Combo5");
        panel.combo6 = Img(panel.gameObject, "Combo6");
        panel.combo7 = Img(panel.gameObject, "Combo7");

        var result = Child(canvas, "ResultUI");
        var ui = result.AddComponent<ResultUI>();
        ui.successText = Img(result, "SuccessText");
        ui.fullHpText = Img(result, "FullHpText");
        ui.coinText = Img(result, "CoinText");
        ui.scoreImg = Img(result, "ScoreImg");
        ui.scoreText = Txt(result, "Score");
        ui.goldText = Txt(result, "Gold");
        // Diamond sits one level deeper, at Canvas/ResultUI/DiamondRow/Diamond.
        ui.diamondText = Txt(Child(result, "DiamondRow"), "Diamond");
        ui.monsterKillCount = Txt(result, "Kills");
        ui.levelCount = Txt(result, "Levels");
        ui.maxComboNum = Txt(result, "MaxCombo");
        // One button serves two fields: doubleUpBtn gets its Image and seeAdBtn its object, and a
        // click calls GoToLookAd.
        var twice = Btn(result, "DoubleBtn", ui.GoToLookAd);
        ui.doubleUpBtn = twice.GetComponent<Image>();
        ui.seeAdBtn = twice.gameObject;
        ui.homeUpBtn = Btn(result, "HomeBtn", ui.GoToHomeScene).GetComponent<Image>();
        ui.intensifyBtn = Btn(result, "IntensifyBtn").GetComponent<Image>();
        ui.resurgence = Btn(result, "Resurgence", ui.Resurgence).gameObject;
        // ResultUI is switched off before Build activates Canvas, so ResultUI and its children do
        // not wake with the rest.
        result.SetActive(false);
    }

    /// <summary>Two pieces of a background layer, each with its TargetPos at its right end.</summary>
    static List<Transform> Layer(GameObject background, string name, BgLayerType type)
    {
        // Piece name0 sits at x 0 and name1 at x 24, each with a TargetPos 24 to its right, so
        // Sky0's target at 24 is where Sky1 begins and Sky1's target is at 48.
        var pieces = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            var piece = Child(background, name + i, i * 24);
            Child(piece, "TargetPos", 24).AddComponent<BorderTarget>().borderType = type;
            pieces.Add(piece.transform);
        }
        return pieces;
    }

    /// <summary>
    /// Every root starts inactive so components added during building do not wake early; only roots
    /// meant to be on are queued for Build.
    /// </summary>
    static GameObject Root(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (active) built.Add(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // Passing false keeps the local position given next as is rather than preserving a world
        // position.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Image Img(GameObject parent, string name) { return Child(parent, name).AddComponent<Image>(); }

    static Text Txt(GameObject parent, string name) { return Child(parent, name).AddComponent<Text>(); }

    static Button Btn(GameObject parent, string name, UnityAction click = null)
    {
        var go = Child(parent, name);
        // The Image comes first so callers can read it back with GetComponent<Image>, as the role
        // and result buttons do.
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }
}
