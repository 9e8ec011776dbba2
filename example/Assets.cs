// The prefabs and the blank placeholder art and sound that Unity's project would hold, registered
// under the Resources paths that the scripts load (../shared/scenes.md lists them).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Factory helpers used through "using static Make" here and in Scenes. Each returns the new
/// object, or for Label its Text, so calls can nest as in WithText(Btn(...)). Children are created
/// in call order, and that order sets their child index.
/// </summary>
static class Make
{
    // A new object at an offset from its parent; typeof(RectTransform) among the types makes a UI object.
    public static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent.transform);
        // The offset is added to the parent's world position, z included. Example: Wheel1 of a
        // game car, under Wheels at (0,0,0), lands at (-1,-1,0). A bottle with i = 2 in Crate0,
        // which sits at (0,1,0), lands at (2*0.3-1, 1+0.5) = (-0.4,1.5,0).
        g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, 0);
        return g;
    }

    public static GameObject Ui(string name, GameObject parent, params Type[] types)
    {
        // RectTransform goes in slot 0 and the caller's types follow in their own order. So every
        // Ui object is a UI object, placed exactly at its parent's position.
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        return Obj(name, parent, 0, 0, all);
    }

    public static Text Label(string name, GameObject parent)
    {
        // Returns the Text component rather than its object, so callers that need to store the
        // object write Label(...).gameObject.
        return Ui(name, parent, typeof(Text)).GetComponent<Text>();
    }

    public static GameObject Btn(string name, GameObject parent, Action click)
    {
        GameObject g = Ui(name, parent, typeof(Image), typeof(Button));
        // With a null action, onClick is left without a listener, as for the prefab buttons built
        // in Register.
        if (click != null) g.GetComponent<Button>().onClick.AddListener(click);
        return g;
    }

    // A child 0 Text on a new object, as many buttons and boxes have.
    public static GameObject WithText(GameObject g)
    {
        // Returns g itself, not the label, so it can wrap a Btn or Ui call inline. The label is
        // child 0 only when g has no children yet.
        Label("Text", g);
        return g;
    }

    public static GameObject Off(GameObject g)
    {
        // Deactivates g and hands it back, so a panel can be created off and still receive
        // children built under it afterwards.
        g.SetActive(false);
        return g;
    }

    public static GameObject Trigger(string name, GameObject parent, float x, float y, string tag, params Type[] types)
    {
        // Uses the same prepending as Ui, with BoxCollider2D in slot 0. The collider is made a
        // trigger and the tag is set; "Untagged" is passed where no tag is wanted.
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(BoxCollider2D);
        types.CopyTo(all, 1);
        GameObject g = Obj(name, parent, x, y, all);
        g.GetComponent<BoxCollider2D>().isTrigger = true;
        g.tag = tag;
        return g;
    }
}

/// <summary>
/// Register fills the resource table once at start. The private builders below make the prefab
/// objects it registers, and both car builders share CarBottles.
/// </summary>
static class Assets
{
    /// <summary>
    /// Bottle count per car, read as CarBottles[n - 1]: Car1 carries 1, Car2 6 and Car3 8. GameCar
    /// and UiCar both read it, so a car and its picture hold the same count. An n outside 1..3
    /// throws.
    /// </summary>
    static readonly int[] CarBottles = { 1, 6, 8 };

    static void Art(string path, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Each sprite is named after the last path segment, with "_i" added only when there are
        // several. "Sprites/Game/Cars/Car2_1" with count 2 gives Car2_1_0 and Car2_1_1, while
        // "Sprites/Game/beerbottle" gives a single beerbottle.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) + (count > 1 ? "_" + i : "") };
        Resources.Register(path, sprites);
    }

    public static void Register()
    {
        // Each clip is registered under "Sounds/" plus its name and carries that same name.
        foreach (string clip in new[] { "aim", "bottle_break", "level_failed", "timer", "reward", "Menu_Select", "Error", "bottlecap_open", "FunkZilla", "Generetic_Mini_Boss" })
            Resources.Register("Sounds/" + clip, new AudioClip { name = clip });
        for (int n = 1; n <= 3; n++)
        {
            // Three art variants, k = 0..2, for each car: the same number that GameCar and UiCar
            // set as carskinnr.
            for (int k = 0; k < 3; k++)
            {
                Art("Sprites/GUI/Cars/Car" + n + "_" + k, 1);
                // The GUI art of a variant is one sprite and the game art is two. So n = 1, k = 0
                // yields sprite Car1_0 for the GUI and Car1_0_0 and Car1_0_1 for the game.
                Art("Sprites/Game/Cars/Car" + n + "_" + k, 2);
            }
            // Each car gets a game prefab and a UI prefab under matching names,
            // Prefabs/Game/Cars/Carn and Prefabs/UI/Cars/Carn.
            Resources.Register("Prefabs/Game/Cars/Car" + n, GameCar(n));
            Resources.Register("Prefabs/UI/Cars/Car" + n, UiCar(n));
        }
        // Four mode sprites, gamemodes_0 to gamemodes_3, as many as the gamemode values 0 to 3
        // that Scenes gives its four level crates.
        Art("Sprites/GUI/gamemodes", 4);
        Art("Sprites/Maps/Map1/rocks", 8);
        Art("Sprites/Game/beerbottle", 1);
        Art("Sprites/Game/beerbottle_freeze", 1);
        Art("Sprites/Worlds/world1", 1);
        Art("Sprites/Worlds/world2", 1);

        Resources.Register("Prefabs/Extras/Sound", Obj("Sound", null, 0, 0, typeof(AudioSource), typeof(SoundClip)));
        Resources.Register("Prefabs/Particles/Ground_Coll", Obj("Ground_Coll", null, 0, 0));
        // The spawned bottle is tagged Bottle and has one child, a Marker with its own
        // SpriteRenderer at its centre.
        GameObject bottle = Obj("Bottle", null, 0, 0, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Beerbottle));
        bottle.tag = "Bottle";
        Obj("Marker", bottle, 0, 0, typeof(SpriteRenderer));
        Resources.Register("Prefabs/Spawning/Bottle", bottle);
        GameObject breakbottle = Obj("BreakBottle", null, 0, 0);
        // Two pieces at offsets i - 1.5, that is -0.5 and +0.5. Each has bottlechild set, unlike
        // the whole Bottle prefab.
        for (int i = 1; i <= 2; i++)
            Obj("Piece" + i, breakbottle, i - 1.5f, 0, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Beerbottle)).GetComponent<Beerbottle>().bottlechild = true;
        Resources.Register("Prefabs/Spawning/BreakBottle", breakbottle);
        GameObject stone = Obj("Stone", null, 0, 0, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Stone));
        Obj("Marker", stone, 0, 0, typeof(SpriteRenderer));
        Resources.Register("Prefabs/Spawning/Stone", stone);
        GameObject breakstone = Obj("BreakStone", null, 0, 0);
        // Built the same way as BreakBottle: fragments at -0.5 and +0.5, each with stonechild set.
        // Unlike the bottle pieces, each fragment also gets a SpriteRenderer.
        for (int i = 1; i <= 2; i++)
            Obj("Fragment" + i, breakstone, i - 1.5f, 0, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Stone)).GetComponent<Stone>().stonechild = true;
        Resources.Register("Prefabs/Spawning/BreakStone", breakstone);

        // The shield's child order is btn_choose, Lock, btn_chosen. The first two have a Text as
        // child 0, and btn_chosen starts inactive.
        GameObject shield = Ui("CarShield", null);
        WithText(Btn("btn_choose", shield, null));
        WithText(Ui("Lock", shield));
        Off(Btn("btn_chosen", shield, null));
        Resources.Register("Prefabs/UI/Cars/CarShield", shield);
        GameObject skinbox = Ui("SkinBox", null);
        Ui("Lock", skinbox, typeof(Image));
        Resources.Register("Prefabs/UI/Cars/SkinBox", skinbox);
        Resources.Register("Prefabs/UI/Rewards/Reward0", WithText(Ui("Reward0", null)));

        // Level1 to Level4 of World1, each built by Level(n).
        for (int n = 1; n <= 4; n++) Resources.Register("Prefabs/Levels/World1/Level" + n, Level(n));
        GameObject infinite = Obj("Infinite_World1", null, 0, 0);
        // Three Ground colliders at x = 0, 50 and 100, all at y = -2 and tagged Ground.
        for (int i = 0; i < 3; i++) Obj("Ground" + (i + 1), infinite, i * 50, -2, typeof(BoxCollider2D)).tag = "Ground";
        Resources.Register("Prefabs/Levels/Infinite/Infinite_World1", infinite);
    }

    // The game car: child 0 "Car" is the Player with body, wheels, crate and bottles.
    static GameObject GameCar(int n)
    {
        // The root stays an empty holder at the origin. All parts and scripts go under its child
        // Car.
        GameObject root = Obj("Car" + n, null, 0, 0);
        GameObject car = Obj("Car", root, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D));
        car.tag = "Player";
        GameObject body = Obj("Body", car, 0, 0, typeof(SpriteRenderer));
        GameObject wheels = Obj("Wheels", car, 0, 0);
        // The wheels sit one unit below and one unit to either side of the car's centre, each with
        // its own body, collider and CarWheel.
        GameObject wheel1 = Obj("Wheel1", wheels, -1, -1, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(CarWheel));
        GameObject wheel2 = Obj("Wheel2", wheels, 1, -1, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(CarWheel));
        GameObject crates = Obj("Crates", car, 0, 1);
        // Crate0 is a trigger tagged Crate, placed at (0,1) through Crates, and it is the parent
        // of the car's bottles.
        GameObject crate = Trigger("Crate0", crates, 0, 0, "Crate");
        // Bottles start at x = -1 and step 0.3 to the right, 0.5 above the crate. Car3's eight run
        // from world (-1,1.5) to (7*0.3-1, 1.5) = (1.1,1.5).
        for (int i = 0; i < CarBottles[n - 1]; i++)
            Obj("Bottle", crate, i * 0.3f - 1, 0.5f, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Beerbottle)).tag = "Bottle";
        GameObject arrow = Obj("Arrow", car, 0, 3);

        // These driving values are the same for every car. With n, only the bottle count,
        // starstounlock and, for car 2, the MotorController differ.
        CarControll control = car.AddComponent<CarControll>();
        control.wheels = wheels;
        control.crates = crates;
        control.arrow = arrow;
        control.add_speed = 2;
        control.add_rot = 0.5f;
        control.add_brake = 10;
        control.add_stab = 0.2f;
        CarSkin skin = car.AddComponent<CarSkin>();
        skin.mainpart = body;
        skin.wheels = wheels;
        skin.crates = crates;
        skin.showcrates = true;
        skin.carskinnr = 3;
        // Stars needed rise by 3 per car: Car1 0, Car2 3, Car3 6. UiCar and the garage scene use
        // the same formula.
        skin.starstounlock = 3 * (n - 1);
        WheelJoint2D back = car.AddComponent<WheelJoint2D>();
        WheelJoint2D front = car.AddComponent<WheelJoint2D>();
        // The chained assignment gives both joints the same suspension frequency, 4, and the same
        // maximum motor torque, 1000.
        back.suspension.frequency = front.suspension.frequency = 4;
        back.motor.maxMotorTorque = front.motor.maxMotorTorque = 1000;
        car.AddComponent<AudioSource>();
        AudioCar audio = car.AddComponent<AudioCar>();
        audio.wheel1 = wheel1;
        audio.wheel2 = wheel2;
        audio.car = car;
        audio.hasmotor = true;
        // Only car 2 gets a MotorController. It is handed the joint added first as backwheel, the
        // second as frontwheel, and the car's own Rigidbody2D.
        if (n == 2)
        {
            MotorController motor = car.AddComponent<MotorController>();
            motor.backwheel = back;
            motor.frontwheel = front;
            motor.rb = car.GetComponent<Rigidbody2D>();
        }
        return root;
    }

    // The garage and menu picture of a car, drawn with Images.
    static GameObject UiCar(int n)
    {
        // The root's child order is Wheels, Crates, then Body, since Body is created after the
        // crate's bottles. Wheel1 and Wheel2 are added to Wheels last.
        GameObject root = Ui("Car" + n, null);
        GameObject wheels = Ui("Wheels", root);
        GameObject crates = Ui("Crates", root);
        GameObject crate = Ui("Crate0", crates);
        for (int i = 0; i < CarBottles[n - 1]; i++) Ui("Bottle", crate, typeof(Image));
        CarSkin skin = root.AddComponent<CarSkin>();
        skin.mainpart = Ui("Body", root, typeof(Image));
        skin.wheels = wheels;
        Ui("Wheel1", wheels, typeof(Image));
        Ui("Wheel2", wheels, typeof(Image));
        skin.crates = crates;
        skin.showcrates = true;
        skin.carskinnr = 3;
        skin.starstounlock = 3 * (n - 1);
        return root;
    }

    static GameObject[] SpawnPoints(GameObject parent)
    {
        // Two points 15 units above the parent and 5 to either side. A parent at (40,0) gives
        // (35,15) and (45,15).
        return new[] { Obj("Spawn1", parent, -5, 15), Obj("Spawn2", parent, 5, 15) };
    }

    static void FlyingBottle(GameObject level, int nr, float x)
    {
        // The number only goes into the name. Each flying bottle is an untagged trigger one unit
        // above level height at x, with a SpriteRenderer and a FlyingBottle script.
        Trigger("FlyingBottle" + nr, level, x, 1, "Untagged", typeof(SpriteRenderer), typeof(FlyingBottle));
    }

    // Level n of world 1: start, camera stops, ground and goal, then the objects of that level.
    static GameObject Level(int n)
    {
        GameObject level = Obj("Level" + n, null, 0, 0);
        level.tag = "Level";
        LevelInfo info = level.AddComponent<LevelInfo>();
        // Only the start and the second camera stop are stored in LevelInfo; CamStop1 is just a
        // child at x = -15.
        info.start = Obj("StartPos", level, 0, 2);
        Obj("CamStop1", level, -15, 0);
        info.camstop = Obj("CamStop2", level, 200, 0);
        // One Ground collider centred at x = 100, between the start at 0 and the goal at 150.
        Obj("Ground", level, 100, -2, typeof(BoxCollider2D)).tag = "Ground";
        GameObject goal = Trigger("Goal", level, 150, 0, "Aim");
        GameObject trigger = Trigger("AimTrigger", goal, 0, 0, "Untagged");
        // The goal is a trigger tagged Aim at x = 150. Its untagged child AimTrigger holds the Aim
        // script, whose colliderbox is a Wall one unit further right, at (151,0).
        trigger.AddComponent<Aim>().colliderbox = Obj("Wall", trigger, 1, 0, typeof(BoxCollider2D));
        // For any n outside 1..4, the shared layout above is the whole level; each case adds that
        // level's own objects.
        switch (n)
        {
            case 1:
                FlyingBottle(level, 1, 20);
                GameObject spawner = Obj("SpawnBottles", level, 40, 0);
                SpawnBottles bottles = spawner.AddComponent<SpawnBottles>();
                // points is declared here; with the spawner at x = 40 it holds (35,15) and
                // (45,15).
                GameObject[] points = SpawnPoints(spawner);
                bottles.spawnpoint1 = points[0];
                bottles.spawnpoint2 = points[1];
                bottles.mintime = 3;
                bottles.maxtime = 5;
                Obj("Cloud1", level, 10, 8, typeof(SpriteRenderer), typeof(Cloud));
                Obj("Cloud2", level, 60, 9, typeof(SpriteRenderer), typeof(Cloud));
                // The Pit trigger, tagged GameOver, sits at (80,-10), below the ground line at y =
                // -2.
                Trigger("Pit", level, 80, -10, "GameOver");
                break;
            case 2:
                GameObject zone = Trigger("Stonezone", level, 60, 0, "Untagged");
                // Sign1 and Sign2 sit at x offset i*2-3, that is x = 59 and 61 at height 2. Each
                // has an inactive Warning one unit above it.
                for (int i = 1; i <= 2; i++) Off(Obj("Warning", Obj("Sign" + i, zone, i * 2 - 3, 2, typeof(SpriteRenderer)), 0, 1, typeof(SpriteRenderer)));
                Spawning stones = zone.AddComponent<Spawning>();
                // points is the array declared in case 1. Switch sections share one scope, so it
                // is reassigned here, before use, rather than declared again.
                points = SpawnPoints(zone);
                stones.spawnpoint1 = points[0];
                stones.spawnpoint2 = points[1];
                // selectedobj is set to 1 only for this zone; the Spawning in level 3 keeps its
                // default.
                stones.selectedobj = 1;
                stones.mintime = 1;
                stones.maxtime = 2;
                Stonezone stonezone = zone.AddComponent<Stonezone>();
                stonezone.time = 5;
                // The two shields stand 5 units to either side of the zone at x = 60.
                stonezone.shield1 = Obj("Shield1", level, 55, 0, typeof(SpriteRenderer));
                stonezone.shield2 = Obj("Shield2", level, 65, 0, typeof(SpriteRenderer));
                SpawnStones spawnstones = Obj("SpawnStones", level, 100, 0).AddComponent<SpawnStones>();
                // AddComponent returns the script, so its gameObject serves as the parent. The
                // points land at (95,15) and (105,15).
                points = SpawnPoints(spawnstones.gameObject);
                spawnstones.spawnpoint1 = points[0];
                spawnstones.spawnpoint2 = points[1];
                spawnstones.mintime = 4;
                spawnstones.maxtime = 6;
                GameObject ice = Obj("BreakableIce", level, 30, -1, typeof(SpriteRenderer), typeof(BoxCollider2D));
                ice.AddComponent<BreakableIce>().time = 1;
                // Broken starts inactive under the ice at (30,-1).
                Off(Obj("Broken", ice, 0, 0, typeof(SpriteRenderer)));
                GameObject block = Obj("MovingBlock", level, 120, 0, typeof(SpriteRenderer), typeof(BoxCollider2D));
                MovingBlock moving = block.AddComponent<MovingBlock>();
                moving.horizontal = true;
                moving.moveSpeed = 0.05f;
                Obj("Stop1", block, -2, 0);
                // Stop1 and Stop2 are children at x = 118 and 122, two units to either side of the
                // block.
                Obj("Stop2", block, 2, 0);
                FlyingBottle(level, 1, 20);
                FlyingBottle(level, 2, 40);
                break;
            case 3:
                // Only level 3 sets snowing.
                info.snowing = true;
                GameObject bottlezone = Obj("BottleZone", level, 40, 0);
                Spawning beer = bottlezone.AddComponent<Spawning>();
                points = SpawnPoints(bottlezone);
                beer.spawnpoint1 = points[0];
                beer.spawnpoint2 = points[1];
                beer.mintime = 2;
                beer.maxtime = 4;
                Trigger("Brewery", level, 10, 0, "Untagged", typeof(Brewery));
                // The Spikes trigger, tagged Danger, sits at (70,-1); the Brewery trigger at x =
                // 10 carries a Brewery script.
                Trigger("Spikes", level, 70, -1, "Danger");
                FlyingBottle(level, 1, 20);
                break;
            case 4:
                GameObject enemy = Obj("EnemyCar", level, -3, 1, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
                EnemyCar rival = enemy.AddComponent<EnemyCar>();
                // The enemy starts at (-3,1), left of the player start at (0,2). Its wheels land
                // at (-4,0) and (-2,0), each with a body, collider and EnemyWheel.
                rival.wheel1 = Obj("EnemyWheel1", enemy, -1, -1, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(EnemyWheel));
                rival.wheel2 = Obj("EnemyWheel2", enemy, 1, -1, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(EnemyWheel));
                rival.movespeed = 30;
                rival.rotatespeed = 2;
                rival.maxspeed = 8;
                rival.breakspeed = 5;
                FlyingBottle(level, 1, 20);
                FlyingBottle(level, 2, 40);
                break;
        }
        return level;
    }
}
