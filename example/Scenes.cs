// The scenes of Unity's project, built in code when one is loaded: the objects, tags, components,
// field values, references and children that the scripts look up, and each button wired to its
// method (../shared/scenes.md lists them).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Ferr.Example;
using static Make;

/// <summary>
/// Build is the one entry point, called with a scene name. Each private builder below stands alone
/// and shares only the Make helpers and Camera.
/// </summary>
static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "Worlds": Worlds(); break;
            case "Levels1": Levels(); break;
            case "PlayRoom": PlayRoom(); break;
            case "CarChoose": Garage(); break;
            case "Infinitive_World1": Endless(); break;
            // A name with no builder throws; from the "load" command this shows up as a printed
            // error. The endless scene is loaded under the name Infinitive_World1.
            default: throw new ArgumentException("no scene " + name);
        }
    }

    static GameObject Camera()
    {
        GameObject cam = Obj("Main Camera", null, 0, 0, typeof(UnityEngine.Camera));
        cam.tag = "MainCamera";
        // The camera moves to z = -10 right after creation, so children made later under it, such
        // as Snow, start at that depth too.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // An object whose child 0 is a Text.
    static GameObject Boxed(string name, GameObject parent)
    {
        return WithText(Ui(name, parent));
    }

    // A button whose child 0 holds the crossed-out icon.
    static GameObject Toggle(string name, GameObject parent, Action click)
    {
        GameObject button = Btn(name, parent, click);
        // Icon is child 0 of the button and holds Crossed as its only child.
        Ui("Crossed", Ui("Icon", button, typeof(Image)), typeof(Image));
        return button;
    }

    static void Worlds()
    {
        // The CarChoose script lives on the camera, and clicking World1 calls goToMenu on that
        // same instance.
        CarChoose choose = Camera().AddComponent<CarChoose>();
        GameObject canvas = Ui("Canvas", null);
        choose.star = Boxed("Stars", canvas);
        Obj("Cars", null, 0, 0);
        // The camera stops are root objects at x = -10 and 30.
        Obj("CamStop1", null, -10, 0);
        Obj("CamStop2", null, 30, 0);
        canvas.AddComponent<CanvasWorlds>().txt_caps = Label("Caps", canvas).gameObject;
        Btn("World1", canvas, choose.goToMenu);
        GameObject background = Obj("Background", null, 0, 0);
        FreeParallaxDemo demo = background.AddComponent<FreeParallaxDemo>();
        demo.parallax = background.AddComponent<FreeParallax>();
        Obj("Layer1", background, 0, 0, typeof(SpriteRenderer));
        Obj("Layer2", background, 0, 2, typeof(SpriteRenderer));
        // The cloud is a root object, not a child of Background, and has its own Rigidbody2D.
        demo.cloud = Obj("Cloud", null, 0, 4, typeof(SpriteRenderer), typeof(Rigidbody2D));
    }

    static void Levels()
    {
        Camera();
        GameObject levels = Obj("Levels", null, 0, 0);
        // Time per level, indexed n - 1: only level 2 gets 60, the rest get -1.
        float[] times = { -1, 60, -1, -1 };
        for (int n = 1; n <= 4; n++)
        {
            // Crates stand 4 apart at x = n*4-10, giving -6, -2, 2 and 6.
            GameObject crate = Obj("Level" + n, levels, n * 4 - 10, 0, typeof(BoxCollider2D));
            LevelCrate script = crate.AddComponent<LevelCrate>();
            // Level 4 asks for 2 bottles and the others for 1; gamemode runs from 0 to 3.
            script.aimbottles = n == 4 ? 2 : 1;
            script.gamemode = n - 1;
            script.time = times[n - 1];
            script.aimshields = Obj("AimShield", crate, 0, 1);
            Obj("Icon", script.aimshields, 0, 0, typeof(SpriteRenderer));
            script.startshields = Obj("StartShields", crate, 0, 0);
            Obj("Open", script.startshields, 0, 0, typeof(SpriteRenderer));
            Obj("Locked", script.startshields, 0, 0, typeof(SpriteRenderer));
            script.stars = Off(Obj("Stars", crate, 0, -1));
            // Stars and its three children start inactive, with the stars at x = -1, 0 and 1
            // relative to the crate.
            for (int i = 1; i <= 3; i++) Off(Obj("Star" + i, script.stars, i - 2, 0, typeof(SpriteRenderer)));
            script.leveltext = Boxed("LevelText", crate);
        }

        GameObject canvas = Ui("Canvas", null);
        GameObject holder = Ui("LevelBox", canvas);
        LevelBox box = holder.AddComponent<LevelBox>();
        GameObject panel = Off(Ui("Panel", holder));
        // One button is stored in both btn_play and playbutton. Its children are Text (child 0)
        // and Locked.
        box.btn_play = box.playbutton = Btn("Play", panel, box.playLevel);
        Label("Text", box.playbutton);
        Ui("Locked", box.playbutton, typeof(Image));
        box.leveltitle = Ui("Title", panel);
        Label("Text", box.leveltitle);
        Ui("Mode", box.leveltitle, typeof(Image));
        GameObject starspanel = Ui("StarsPanel", panel);
        Label("Text", starspanel);
        box.stars = Ui("Stars", starspanel);
        for (int i = 1; i <= 3; i++) Ui("Car", Ui("Star" + i, box.stars, typeof(Image)), typeof(Image));
        box.time = Ui("Time", panel);
        // NoLimit is a child of the Time label's object, not of Time itself.
        Ui("NoLimit", Label("Text", box.time).gameObject, typeof(Image));
        box.aim = Ui("Aim", panel);
        Boxed("Bottles", box.aim);
        Boxed("Distance", box.aim);
        Ui("Icon", box.aim, typeof(Image));
        Label("Text", Label("ModeTitle", box.aim).gameObject);
        Btn("btn_close", panel, box.closeBox);

        // The back and garage buttons load a scene by name through a lambda rather than through a
        // script method.
        box.btn_back = Btn("btn_back", canvas, () => SceneManager.LoadScene("Worlds"));
        box.btn_carchoose = Btn("btn_carchoose", canvas, () => SceneManager.LoadScene("CarChoose"));
        GameObject reward = Ui("DailyReward", canvas);
        // The reward script is created before btn_reward so its lambda can capture daily.
        // btn_powerups is likewise built after shop.
        DailyReward daily = reward.AddComponent<DailyReward>();
        box.btn_reward = Btn("btn_reward", canvas, () => daily.setActiveBox(true));
        box.btn_endless = Btn("btn_endless", canvas, box.playEndless);
        // The record label sits four levels down: btn_endless, Frame, Board, Record, then its
        // Text.
        Label("Text", Ui("Record", Ui("Board", Ui("Frame", box.btn_endless))));
        PowerupsBox shop = Ui("PowerupsBox", canvas).AddComponent<PowerupsBox>();
        GameObject btn_powerups = Btn("btn_powerups", canvas, () => shop.setActiveBox(true));

        // The reward's children are Teaser and then RewardBox, even though RewardBox is built
        // after other canvas buttons.
        Ui("Teaser", reward, typeof(Image));
        GameObject rewardbox = Off(Ui("RewardBox", reward));
        daily.title = Label("Title", rewardbox).gameObject;
        daily.rewards = Ui("Rewards", rewardbox);
        // Five days, each an Image holding, in order, a Text, an Amount box with its own Text, and
        // a Done image.
        for (int i = 1; i <= 5; i++)
        {
            GameObject day = Ui("Day" + i, daily.rewards, typeof(Image));
            Label("Text", day);
            Boxed("Amount", day);
            Ui("Done", day, typeof(Image));
        }
        daily.chest = Ui("Chest", rewardbox);
        RewardChest chest = daily.chest.AddComponent<RewardChest>();
        chest.toppart = Ui("Top", daily.chest, typeof(Image));
        chest.bottompart = Ui("Bottom", daily.chest, typeof(Image));
        chest.effect = Off(Ui("Effect", daily.chest, typeof(Image)));
        chest.reward = Ui("Reward", daily.chest);
        chest.rewardtext = Label("RewardText", daily.chest).gameObject;
        daily.button = WithText(Btn("btn_getreward", rewardbox, daily.getReward));
        Btn("btn_rewardclose", rewardbox, () => daily.setActiveBox(false));
        // These fields hold the same button objects that LevelBox holds. UnlockedBox below gets
        // the same four as well.
        daily.btn_back = box.btn_back;
        daily.btn_carchoose = box.btn_carchoose;
        daily.btn_endless = box.btn_endless;

        GameObject unlocked = Ui("UnlockedBox", canvas);
        UnlockedBox notice = unlocked.AddComponent<UnlockedBox>();
        GameObject unlockbox = Off(Ui("UnlockBox", unlocked));
        Btn("btn_unlockclose", unlockbox, notice.closeBox);
        notice.carimage = Ui("CarImage", unlockbox, typeof(Image));
        notice.carimage.GetComponent<Image>().enabled = false;
        notice.txt_title = Label("UnlockTitle", unlockbox).gameObject;
        notice.backbutton = box.btn_back;
        notice.carchoosebutton = box.btn_carchoose;
        notice.btn_reward = box.btn_reward;
        notice.btn_endless = box.btn_endless;

        GameObject tutorial = Ui("TutorialUI", canvas);
        TutorialUI help = tutorial.AddComponent<TutorialUI>();
        Btn("btn_tutorialclose", Ui("TutorialBox", tutorial), help.closeBox);
        Btn("btn_help", tutorial, help.openBox);

        GameObject shoppanel = Off(Ui("PowerupsPanel", shop.gameObject));
        shop.powerups = Ui("PowerupList", shoppanel);
        string[] rows = { "Boost", "Freeze", "Fill" };
        for (int i = 0; i < 3; i++)
        {
            GameObject row = Ui(rows[i], shop.powerups);
            Label("Name", row);
            Boxed("Count", row);
            GameObject price = Ui("Price", row);
            Ui("Icon", price, typeof(Image));
            Boxed("Tag", price);
            // Price indices count down: Boost 2, Freeze 1, Fill 0, matching btn_boost 2,
            // btn_freeze 1 and btn_fill 0 in the play scene. nr is a fresh copy on each pass
            // because a for loop has one i for all passes. Capturing i would make every button
            // pass 2 - 3 = -1.
            int nr = 2 - i;
            Btn("btn_buy" + rows[i].ToLower(), row, () => shop.buyPowerup(nr));
        }
        shop.caps = Boxed("Caps", shoppanel);
        shop.description = Label("Description", shoppanel).gameObject;
        Btn("btn_shopclose", shoppanel, () => shop.setActiveBox(false));
        shop.btn_powerups = btn_powerups;
        shop.btn_back = box.btn_back;

        Quests quests = Ui("Quests", canvas).AddComponent<Quests>();
        // The Quests script's quests field points at its own object, which holds Quest1 to Quest3.
        quests.quests = quests.gameObject;
        for (int i = 1; i <= 3; i++) Label("Quest" + i, quests.quests);
    }

    static void PlayRoom()
    {
        GameObject cam = Camera();
        // Snow starts inactive as a child of the camera, at the camera's z of -10.
        cam.AddComponent<LevelControll>().snow = Off(Obj("Snow", cam, 0, 0));
        cam.AddComponent<CamControll>();
        Obj("BG_Sky", null, 0, 0, typeof(SpriteRenderer), typeof(BG_Sky));

        GameObject canvas = Ui("Canvas", null);
        CanvasControll hud = canvas.AddComponent<CanvasControll>();
        hud.bottles_nr = Label("Bottles", canvas);
        // The Time label itself is active but sits under the inactive Timer, so it stays hidden
        // until Timer is turned on.
        hud.time = Label("Time", Off(Ui("Timer", canvas, typeof(Image)))).gameObject;
        hud.testtime = Off(Label("TestTime", canvas).gameObject);
        hud.stonezonetime = Off(Boxed("StonezoneTime", canvas));
        hud.enemy_info = Ui("EnemyInfo", canvas);
        Off(Boxed("EnemyLeft", hud.enemy_info));
        Off(Boxed("EnemyRight", hud.enemy_info));
        // The game-over box, its Star and its Cups start inactive; its button calls goToMenu.
        hud.gameoverbox = Off(Ui("GameOverBox", canvas));
        Ui("Background", hud.gameoverbox, typeof(Image));
        WithText(Btn("btn_gameover", hud.gameoverbox, hud.goToMenu));
        Label("GameOverText", hud.gameoverbox);
        Off(Ui("Star", hud.gameoverbox, typeof(Image)));
        Off(Boxed("Cups", hud.gameoverbox));
        hud.pausebox = Off(Ui("PauseBox", canvas));
        // Continue closes the pause box through the same pauseBoxActive that btn_pause uses to
        // open it.
        WithText(Btn("btn_continue", hud.pausebox, () => hud.pauseBoxActive(false)));
        WithText(Btn("btn_again", hud.pausebox, hud.restartGame));
        WithText(Btn("btn_menu", hud.pausebox, hud.goToMenu));
        hud.btn_pause = Btn("btn_pause", canvas, () => hud.pauseBoxActive(true));
        hud.btn_restart = Btn("btn_restart", canvas, hud.restartGame);
        hud.btn_sound = Toggle("btn_sound", canvas, hud.setSoundVolume);
        hud.btn_music = Toggle("btn_music", canvas, hud.setMusicVolume);

        GameObject bar = Ui("DistanceBar", canvas);
        CanvasDistance distance = bar.AddComponent<CanvasDistance>();
        distance.carimage = Ui("CarIcon", bar, typeof(Image));
        distance.aimimage = Ui("AimIcon", bar, typeof(Image));
        // The two icons are placed after creation, 400 apart at height 500, instead of at the
        // bar's position.
        distance.carimage.transform.position = new Vector3(-200, 500, 0);
        distance.aimimage.transform.position = new Vector3(200, 500, 0);

        GameObject powerups = Ui("Powerups", canvas);
        Powerups buttons = powerups.AddComponent<Powerups>();
        string[] names = { "btn_fill", "btn_freeze", "btn_boost" };
        for (int i = 0; i < 3; i++)
        {
            // The copy gives btn_fill 0, btn_freeze 1 and btn_boost 2. Each button's Count box is
            // its child 0.
            int nr = i;
            Boxed("Count", Btn(names[i], powerups, () => buttons.activatePowerup(nr)));
        }
    }

    static void Garage()
    {
        CarChoose choose = Camera().AddComponent<CarChoose>();
        // Moving the CarChoose transform moves the camera itself, keeping z = -10 and shifting x
        // to 1.
        choose.transform.position = new Vector3(1, 0, -10);
        GameObject cars = Obj("Cars", null, 0, 0);
        for (int n = 1; n <= 3; n++)
        {
            // Cars stand 10 apart at x = 0, 10 and 20, with stars to unlock of 0, 3 and 6, the
            // same formula as the car prefabs.
            CarChooseCar car = Obj("Car" + n, cars, (n - 1) * 10, 0).AddComponent<CarChooseCar>();
            car.carnr = n;
            car.starstounlock = 3 * (n - 1);
        }
        Obj("CamStop1", null, -5, 0);
        // The garage's camera stops at -5 and 25 span the three cars.
        Obj("CamStop2", null, 25, 0);

        GameObject canvas = Ui("Canvas", null);
        choose.star = Boxed("Stars", canvas);
        GameObject back = Btn("btn_back", canvas, choose.goToMenu);
        GameObject upgrade = Ui("CarUpgradeBox", canvas);
        UpgradeBox box = upgrade.AddComponent<UpgradeBox>();
        GameObject panel = Off(Ui("UpgradePanel", upgrade));
        // SkinChoose is a sibling of UpgradePanel, not inside it; btn_skins in the panel opens it.
        GameObject holder = Ui("SkinChoose", upgrade);
        SkinChoose skins = holder.AddComponent<SkinChoose>();
        Btn("btn_skins", panel, () => skins.setActiveBox(true));
        Btn("btn_upgradeclose", panel, () => box.setActiveBox(false));
        GameObject skinpanel = Off(Ui("SkinPanel", holder));
        skins.title = Label("Title", skinpanel).gameObject;
        skins.infotext = Label("Info", skinpanel).gameObject;
        skins.skins = Ui("Skins", skinpanel);
        // Row spreads whatever children are added to Skins 3 units apart, every frame.
        skins.skins.AddComponent<Row>();
        skins.centerpoint = Ui("CenterPoint", skinpanel);
        skins.selection = Ui("Selection", skinpanel, typeof(Image));
        // The skin chooser's backbutton is the same btn_back object that goes to the menu.
        skins.backbutton = back;
        skins.choose_btn = WithText(Btn("btn_chooseskin", skinpanel, skins.chooseModell));
        Btn("btn_skinclose", skinpanel, () => skins.setActiveBox(false));
    }

    static void Endless()
    {
        GameObject cam = Camera();
        cam.AddComponent<LevelControll>().snow = Off(Obj("Snow", cam, 0, 0));
        // The terrain camera script starts disabled. StartPos here is a root at (0,2), whereas the
        // levels keep it as a child.
        cam.AddComponent<InfiniteTerrainCamera>().enabled = false;
        Obj("StartPos", null, 0, 2);

        GameObject canvas = Ui("Canvas", null);
        CanvasInfinite hud = canvas.AddComponent<CanvasInfinite>();
        hud.ui_time = Boxed("Distance", canvas);
        hud.ui_bottle = Boxed("BottleCount", canvas);
        hud.ui_record = Boxed("Record", canvas);
        hud.btn_pause = Btn("btn_pause", canvas, () => hud.pauseBoxActive(true));
        hud.btn_music = Toggle("btn_music", canvas, hud.setMusicVolume);
        hud.btn_sound = Toggle("btn_sound", canvas, hud.setSoundVolume);
        hud.pausebox = Off(Ui("PauseBox", canvas));
        hud.btn_resume = WithText(Btn("btn_resume", hud.pausebox, () => hud.pauseBoxActive(false)));
        // Both the pause box's bn_restart and btn_gameoverrestart call restartRoom.
        hud.bn_restart = WithText(Btn("bn_restart", hud.pausebox, hud.restartRoom));
        hud.btn_menu = WithText(Btn("btn_menu", hud.pausebox, hud.goToMenu));
        hud.gameoverbox = Off(Ui("GameOverBox", canvas));
        GameObject result = Ui("Result", hud.gameoverbox);
        Label("Text", result);
        Boxed("Distance", result);
        Boxed("Record", result);
        Btn("btn_gameoverrestart", hud.gameoverbox, hud.restartRoom);
        Btn("btn_gameovermenu", hud.gameoverbox, hud.goToMenu);
        hud.gameoverCounter = Off(Boxed("GameOverCounter", canvas));
    }
}

// What a layout group does for the skin list in Unity: lays its children out in a row, 3 units apart.
class Row : MonoBehaviour
{
    void Update()
    {
        // Positions are reset every Update from the row's own position, so a child added at any
        // time lines up on the next frame. Child 2, for example, goes 6 units right of the row.
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).position = transform.position + new Vector3(i * 3, 0, 0);
    }
}
