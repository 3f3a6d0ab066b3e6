// The host's part: builds in code the objects a scene would hold, steps frames at a fixed step and
// feeds pointer input, so that the game's scripts run from the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every scene here is driven only by Host.Step, so Time.time starts at 0 and advances by the step
/// given to each call. Pointer edges come from Host.SetPointer and show up on the next step.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame lasts 0.02 s, so one second is 50 steps and every printed time is close to a
    /// multiple of 0.02.
    /// </summary>
    public const float Step = 0.02f;

    private const string Usage = "usage: color #RRGGBB [#RRGGBB] | hold SECONDS [exit] | fish good|wrong MULTIPLIER [catch] | tap X Y [X2 Y2] | menu awake|sleep legendary|common [sleep] [candy|food ITEM] [click X Y]";

    public static int Main(string[] args)
    {
        // With the invariant culture, float.Parse accepts "1.5" and every F-formatted number
        // prints with a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each command needs at least one argument after its name. Anything shorter, or an unknown
        // name, falls through to the usage text and exit code 1.
        switch (args.Length > 1 ? args[0] : "")
        {
            case "color":
                // Every argument after "color" is read as a hex colour; only exactly two of them
                // adds the comparison at the end.
                ColorScene(args.Skip(1).ToArray());
                return 0;
            case "hold":
                // Contains scans all arguments, so "exit" counts wherever it appears after the
                // seconds.
                HoldScene(float.Parse(args[1]), args.Contains("exit"));
                return 0;
            case "fish":
                FishScene(args[1] == "good", float.Parse(args[2]), args.Contains("catch"));
                return 0;
            case "tap":
                TapScene(args.Skip(1).Select(float.Parse).ToArray());
                return 0;
            case "menu":
                MenuScene(args);
                return 0;
        }
        Console.WriteLine(Usage);
        return 1;
    }

    public static void Frames(float seconds)
    {
        // The end time is pulled back by half a step so that float drift in Time.time neither adds
        // nor drops a frame. From time 0 with 0.1 s the target is 0.09, so exactly five steps run,
        // ending at 0.10.
        for (float time = Time.time + seconds - Step / 2; Time.time < time;)
            Host.Step(Step);
    }

    private static void ColorScene(string[] hexes)
    {
        foreach (string hex in hexes)
        {
            ZOColor c = new ZOColor(hex);
            Console.WriteLine($"{hex}: RGB({c.r:F3}, {c.g:F3}, {c.b:F3}) HSV({c.h:F3}, {c.s:F3}, {c.v:F3}) HSL({c.H:F3}, {c.S:F3}, {c.L:F3})");
            Console.WriteLine($"  XYZ({c.X:F4}, {c.Y:F4}, {c.Z:F4}) Lab({c.CieL:F2}, {c.Ciea:F2}, {c.Cieb:F2}) GetColor {c.GetColor()}");
            Console.WriteLine($"  ToHex {c.ToHex()}, ColorToHex(HexToColor) {ZOColor.ColorToHex(ZOColor.HexToColor(hex))}");
        }
        if (hexes.Length == 2)
        {
            ZOColor first = new ZOColor(hexes[0]), second = new ZOColor(hexes[1]);
            Console.WriteLine($"IsClose {first.IsClose(second)}, DistanceWith {first.DistanceWith(second):F2}");
        }
    }

    public static ButtonLongPress MakeButton()
    {
        // The Image is added before ButtonLongPress, so it is already on the object when the
        // button's Awake runs inside AddComponent.
        GameObject button = new GameObject("Button");
        button.AddComponent<Image>();
        return button.AddComponent<ButtonLongPress>();
    }

    private static void HoldScene(float seconds, bool exit)
    {
        ButtonLongPress button = MakeButton();
        Image icon = button.GetComponent<Image>();
        button.onClick.AddListener(() => Console.WriteLine($"{Time.time:F2}s onClick"));
        button.onLongPress.AddListener(() => Console.WriteLine($"{Time.time:F2}s onLongPress"));
        button.OnPointerDown(new PointerEventData());
        Console.WriteLine("pressed, holdTime 1");
        // Fill is reported every 0.1 s; Math.Min shortens the last chunk to what is left. With 0.3
        // s the reports come at 0.10, 0.20 and 0.30. The half-step margin stops a last report of
        // almost nothing.
        while (Time.time < seconds - Step / 2)
        {
            Frames(Math.Min(0.1f, seconds - Time.time));
            Console.WriteLine($"{Time.time:F2}s fill {icon.fillAmount:F2}");
        }
        // Leaving the button and lifting the pointer are sent as different events, so the two
        // endings can be compared in the output.
        if (exit)
            button.OnPointerExit(new PointerEventData());
        else
            button.OnPointerUp(new PointerEventData());
        Console.WriteLine(exit ? "left" : "released");
        // One more second of frames shows what the fill does after the pointer is gone.
        Frames(1);
        Console.WriteLine($"{Time.time:F2}s fill {icon.fillAmount:F2}");
    }

    public static FishSettings MakeFishSettings()
    {
        FishSettings settings = ScriptableObject.CreateInstance<FishSettings>();
        settings.jumpFXPrefab = MakeFX("JumpFX", 0.5f, 1f);
        settings.landFXPrefab = MakeFX("LandFX", 0.5f, 0.5f);
        return settings;
    }

    private static ParticleSystem MakeFX(string name, float duration, float lifetime)
    {
        ParticleSystem fx = new GameObject(name).AddComponent<ParticleSystem>();
        fx.main.duration = duration;
        fx.main.startLifetime = new ParticleSystem.MinMaxCurve(lifetime);
        return fx;
    }

    /// <summary>
    /// One fish at the water surface (height 0), in bounds of -2..2 on X and Z.
    /// </summary>
    public static Fish SpawnFish(FishSettings settings, bool good, float multiplier)
    {
        GameObject gameObject = new GameObject("Fish");
        gameObject.transform.position = new Vector3(1, 0, 1);
        Fish fish = gameObject.AddComponent<Fish>();
        // The fields are set by reflection after AddComponent, so Fish's Awake has already run
        // without them. Start, which comes on the first Host.Step, sees them. A field name that
        // does not exist makes GetField return null and SetValue throw.
        Host.SetField(fish, "fishSettings", settings);
        Host.SetField(fish, "fishCollider", gameObject.AddComponent<SphereCollider>());
        Host.SetField(fish, "animator", gameObject.AddComponent<Animator>());
        fish.Init(good, multiplier, -2, 2, -2, 2, 0);
        return fish;
    }

    private static void FishScene(bool good, float multiplier, bool catchIt)
    {
        // The fixed seed makes whatever the fish draws from UnityEngine.Random repeat from run to
        // run.
        UnityEngine.Random.InitState(3);
        Fish fish = SpawnFish(MakeFishSettings(), good, multiplier);
        Collider collider = fish.GetComponent<Collider>();
        Console.WriteLine($"{(good ? "good" : "wrong")} fish of weight {fish.Weight}g, jump speed x{multiplier}");
        List<GameObject> fxs = new List<GameObject>();
        bool colliderOn = false, gone = false;
        // The run ends once the fish is gone and every tracked effect has been destroyed. The
        // 10000-frame cap, about 200 s, bounds it otherwise.
        for (int frame = 1; frame < 10000 && (!gone || fxs.Count > 0); frame++)
        {
            Host.Step(Step);
            // fish != null uses Object's overloaded operator, which turns false once the fish is
            // destroyed. A collider toggle is printed at once; otherwise a line is printed every
            // 25 frames, which is 0.5 s.
            if (fish != null && collider.enabled != colliderOn)
            {
                colliderOn = collider.enabled;
                Console.WriteLine($"{Time.time:F2}s collider {(colliderOn ? "on" : "off")}, scale {fish.transform.localScale.x:F2} at {fish.transform.position}");
            }
            else if (fish != null && frame % 25 == 0)
                Console.WriteLine($"{Time.time:F2}s scale {fish.transform.localScale.x:F2} at {fish.transform.position}");
            // Instantiate appends "(Clone)" to the copy's name, so this picks up the effects
            // spawned from the two templates but not the templates themselves. Checking fxs keeps
            // each one from being reported twice.
            foreach (GameObject fx in Host.Objects.Where(o => o.name.EndsWith("(Clone)") && !fxs.Contains(o)))
            {
                fxs.Add(fx);
                Console.WriteLine($"{Time.time:F2}s {fx.name} made at {fx.transform.position}");
            }
            // ToList is needed because fxs changes inside the loop. A destroyed object compares
            // equal to null, yet the reference still holds its name for the message.
            foreach (GameObject fx in fxs.Where(o => o == null).ToList())
            {
                fxs.Remove(fx);
                Console.WriteLine($"{Time.time:F2}s {fx.name} destroyed");
            }
            if (fish == null && !gone)
            {
                gone = true;
                Console.WriteLine($"{Time.time:F2}s fish gone");
            }
            else if (!gone && catchIt && colliderOn && fish.transform.position.y > 0.5f)
                fish.Catch();
        }
    }

    /// <summary>
    /// A camera tagged MainCamera at z -10 seeing 800 x 600 pixels, two enemies at screen
    /// (220, 300) and (580, 420), a third at (400, 180) behind an untagged rock, and the cursor.
    /// </summary>
    public static void BuildTapScene()
    {
        MakeCamera();
        Place("Enemy1", new Vector3(-3, 0, 0), true);
        Place("Enemy2", new Vector3(3, 2, 0), true);
        Place("Enemy3", new Vector3(0, -2, 0), true);
        // The rock has the same x and y as Enemy3 but sits at z -3, 7 units from the camera
        // instead of 10, so it lies on the line from the camera to Enemy3.
        Place("Rock", new Vector3(0, -2, -3), false);
        GameObject cursor = new GameObject("Cursor");
        // CursorController looks up TapPatternDetector in Start, which runs on the first step
        // after both components are added, so the order of these two lines does not matter.
        cursor.AddComponent<CursorController>();
        cursor.AddComponent<TapPatternDetector>();
    }

    private static void MakeCamera()
    {
        GameObject camera = new GameObject("Camera");
        // CursorController never gets a camera assigned and falls back to Camera.main, which finds
        // the camera by this tag.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    private static void Place(string name, Vector3 position, bool enemy)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        gameObject.AddComponent<SphereCollider>();
        if (enemy)
        {
            gameObject.tag = "Enemy";
            gameObject.AddComponent<Enemy>();
        }
    }

    /// <summary>
    /// Presses at one screen point and releases at another, a frame apart.
    /// </summary>
    public static void Tap(Vector3 press, Vector3 release)
    {
        // Each Host.Step calls Input.NextFrame. The first step sees the button go down at the
        // press point. The second only moves the pointer while it is held. The third sees the
        // button go up with the pointer already at the release point.
        Host.SetPointer(press, true);
        Host.Step(Step);
        Host.SetPointer(release, true);
        Host.Step(Step);
        Host.SetPointer(release, false);
        Host.Step(Step);
    }

    private static void TapScene(float[] at)
    {
        BuildTapScene();
        Vector3 press = new Vector3(at[0], at[1], 0);
        // Two numbers tap in place; four numbers press at the first pair and release at the
        // second.
        Tap(press, at.Length >= 4 ? new Vector3(at[2], at[3], 0) : press);
        // Host.Objects leaves out destroyed objects, so enemies destroyed by the tap are missing
        // from this list.
        Console.WriteLine("left: " + string.Join(", ", Host.Objects.Select(o => o.name)));
    }

    /// <summary>
    /// The bar with its buttons and panels, both panels a strip at the bottom of the screen
    /// (40..760 by 0..120 pixels), the cat awake or asleep, common or legendary, and a camera.
    /// </summary>
    public static MenuBar BuildMenu(bool sleeping, bool legendary)
    {
        MakeCamera();
        MenuBar bar = new GameObject("MenuBar").AddComponent<MenuBar>();
        bar.rabbitModel = new GameObject("Cat").AddComponent<CatModel>();
        bar.rabbitModel.Cat.legendary = legendary ? CAT_LEGENDARY.KITSUNE : CAT_LEGENDARY.NONE;
        if (sleeping)
            bar.rabbitModel.SetState(CAT_STATE.SLEEP, float.MaxValue);
        bar.actionsSub = Panel("Actions", bar.transform);
        bar.itemsSub = Panel("Items", bar.transform);
        bar.itemsContent = new GameObject("Content").transform;
        // Setting parent adds the transform to the new parent's children, which is what lets Show
        // count slots through itemsContent.childCount.
        bar.itemsContent.parent = bar.itemsSub;
        bar.foodButton = Button("Food", bar.actionsSub);
        bar.candyButton = Button("Candy", bar.actionsSub);
        bar.consumablesButton = Button("Consumables", bar.actionsSub);
        bar.alarmButton = Button("Alarm", bar.actionsSub);
        bar.sellButton = Button("Sell", bar.actionsSub);
        bar.hutchButton = Button("Hutch", bar.actionsSub);
        bar.sleepButton = Button("Sleep", bar.actionsSub);
        return bar;
    }

    private static RectTransform Panel(string name, Transform parent)
    {
        // Passing RectTransform makes it replace the plain Transform, so the cast succeeds;
        // without it the cast would throw InvalidCastException.
        RectTransform panel = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        panel.parent = parent;
        panel.position = new Vector3(0, -4, 0);
        // The world corners are (-6, -5) and (6, -3). At the 60 pixels per unit that maps 12 units
        // onto 720 pixels around the screen centre (400, 300), they land at 40..760 by 0..120.
        panel.rect = new Rect(-6, -1, 12, 2);
        return panel;
    }

    private static GameObject Button(string name, Transform parent)
    {
        // Buttons are bare game objects under the actions panel. Show reads activeSelf, so a
        // button reports on even while its panel is off.
        GameObject button = new GameObject(name);
        button.transform.parent = parent;
        return button;
    }

    /// <summary>
    /// One slot for the item in the items list, as the inventory would place it; golden items have
    /// a 2D material.
    /// </summary>
    public static ItemUI PlaceItem(MenuBar bar, string name)
    {
        Item item = ScriptableObject.CreateInstance<Item>();
        item.name = name;
        // The sprite is named after the item so that Show can print which sprite a slot displays.
        item.sprite = new Sprite { name = name };
        item.material2D = name.StartsWith("golden") ? new Material { name = "Gold" } : null;
        ItemUI slot = new GameObject("Slot " + name).AddComponent<ItemUI>();
        slot.transform.parent = bar.itemsContent;
        slot.imageIcon = slot.GetComponent<Image>();
        slot.nbText = new GameObject("Count").AddComponent<Text>();
        slot.nbText.transform.parent = slot.transform;
        slot.Init(bar, bar.rabbitModel, item);
        slot.Refresh();
        return slot;
    }

    private static void MenuScene(string[] args)
    {
        MenuBar bar = BuildMenu(args[1] == "sleep", args.Length > 2 && args[2] == "legendary");
        // One step first lets every behaviour's Start run before Back is called.
        Host.Step(Step);
        bar.Back();
        Console.WriteLine("Back");
        Show(bar);
        // These are the words that count as actions, so a word after candy or food that is not one
        // of them is taken as an item name. For example, "food apple candy" places an apple slot
        // after food and none after candy.
        string[] clicks = { "sleep", "candy", "food", "click" };
        for (int i = 3; i < args.Length; i++)
        {
            string click = args[i];
            if (click == "sleep")
            {
                bar.OnClickSleep();
                // Refresh is called right after the sleep click, before the frame step.
                bar.Refresh();
            }
            else if (click == "candy")
                bar.SelectCandy();
            else if (click == "food")
                bar.OnClickFood();
            else if (click == "click")
            {
                // "click" consumes the next two arguments as screen x and y. The continue skips
                // the frame step and the Show that other actions get.
                Vector3 position = new Vector3(float.Parse(args[i + 1]), float.Parse(args[i + 2]), 0);
                Console.WriteLine($"ClickedOn{position}: {bar.ClickedOn(position)}");
                i += 2;
                continue;
            }
            if ((click == "candy" || click == "food") && i + 1 < args.Length && !clicks.Contains(args[i + 1]))
                PlaceItem(bar, args[++i]);
            // Each action is followed by one frame, so the Update calls it triggers have run
            // before the state is printed.
            Host.Step(Step);
            Console.WriteLine(click);
            Show(bar);
        }
    }

    private static void Show(MenuBar bar)
    {
        GameObject[] shown = { bar.actionsSub.gameObject, bar.itemsSub.gameObject, bar.foodButton, bar.candyButton, bar.consumablesButton, bar.alarmButton, bar.sellButton, bar.hutchButton, bar.sleepButton };
        Console.WriteLine($"  bar {bar.State}, cat {bar.rabbitModel.State}");
        Console.WriteLine("  on: " + string.Join(", ", shown.Where(o => o.activeSelf).Select(o => o.name)));
        Console.WriteLine("  off: " + string.Join(", ", shown.Where(o => !o.activeSelf).Select(o => o.name)));
        for (int i = 0; i < bar.itemsContent.childCount; i++)
        {
            ItemUI slot = bar.itemsContent.GetChild(i).GetComponent<ItemUI>();
            // A slot with no material prints "none"; otherwise it prints the material's name.
            Console.WriteLine($"  slot {slot.GetItem().name}: sprite {slot.imageIcon.sprite.name}, count {slot.nbText.text}, material {(slot.imageIcon.material != null ? slot.imageIcon.material.name : "none")}");
        }
    }
}
