// The host: plays the Unity host's part. It builds the game's scene from the game's own components,
// with the inspector values they need, registers it as level 0, runs the player loop and takes
// commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lean;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    static readonly Dictionary<AudioSource, int> soundsShown = new Dictionary<AudioSource, int>();

    /// <summary>
    /// The save folder lies in the program's base directory, and the loop ends when ReadLine
    /// returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Launch(Path.Combine(AppContext.BaseDirectory, "save"));
        string line;
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    public static void Launch(string dataPath)
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        // The loader ignores the level number, so every level that LoadLevel asks for is built by
        // BuildScene; the folder is created first so that persistentDataPath names a directory
        // that exists.
        Application.sceneLoader = level => BuildScene();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// The first word selects the command: press &lt;method&gt; [int], toggle mute (any other word
    /// selects language), tap x y, hold x y seconds, wait seconds, or show; any other word is
    /// echoed as unknown.
    /// </summary>
    public static void Execute(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line returns here.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The UIManager is looked up on each command, so commands act on the UIManager in the
        // scene at that moment.
        UIManager ui = Object.FindObjectOfType<UIManager>();
        // Every word after the command becomes a float, 0 where it does not parse, so numbers[i]
        // is words[i + 1]; for example, "hold 240 100 1.5" gives [240, 100, 1.5].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : 0).ToArray();
        switch (words[0])
        {
            case "press":
                // Calls the public UIManager method named by the second word through reflection; a
                // third word is parsed as an int and passed as the single argument, otherwise the
                // method gets no arguments.
                typeof(UIManager).GetMethod(words[1]).Invoke(ui, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
                break;
            case "toggle":
                // The toggle's isOn is flipped before its handler is called, so the handler runs
                // with the toggle already in its new state.
                Toggle toggle = words[1] == "mute" ? ui.muteToggle : ui.languageToggle;
                toggle.isOn = !toggle.isOn;
                if (words[1] == "mute")
                    ui.ToggleMute();
                else
                    ui.ChangeLanguage();
                break;
            case "tap":
                // A tap holds the touch for one fixed step: fixedDeltaTime / fixedDeltaTime rounds
                // to exactly one frame.
                Touch(numbers[0], numbers[1], Time.fixedDeltaTime);
                break;
            case "hold":
                Touch(numbers[0], numbers[1], numbers[2]);
                break;
            case "wait":
                Run(numbers[0]);
                break;
            case "show":
                Show(ui);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // Frames of 0.02 s; a touch is released for one frame after it ends.
    static void Run(float seconds)
    {
        // The frame count is rounded, and the bound is recomputed on each pass: wait 1 runs 50
        // frames, wait 0.5 runs 25, and anything under 0.01 s runs none.
        for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
            PlayerLoop.Frame();
    }

    static void Touch(float x, float y, float seconds)
    {
        // x and y are screen pixels, the same space in which Screen prints positions, so a
        // position printed by show can be typed back as a tap target.
        Input.SetMouse(true, new Vector3(x, y, 0));
        Run(seconds);
        Input.SetMouse(false, new Vector3(x, y, 0));
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Prints each UIManager toggle and each visible text, image or button, one line of the panels
    /// on screen, then enemies, power-ups and projectiles at their screen positions, and last the
    /// sounds played since the previous show.
    /// </summary>
    static void Show(UIManager ui)
    {
        List<string> panels = new List<string>();
        // Public UIManager fields are sorted by runtime type; a Toggle is printed even when off
        // screen, while panels need OnScreen, and texts, images and buttons also need an enabled
        // component.
        foreach (FieldInfo field in typeof(UIManager).GetFields())
        {
            object value = field.GetValue(ui);
            if (value is Toggle toggle)
                Console.WriteLine(field.Name + ": " + (toggle.isOn ? "on" : "off"));
            else if (value is GameObject panel && OnScreen(panel.transform))
                panels.Add(field.Name);
            else if (value is Text text && text.enabled && OnScreen(text.transform))
                Console.WriteLine(field.Name + ": " + text.text);
            else if (value is Image image && image.enabled && OnScreen(image.transform))
                Console.WriteLine(field.Name + ": " + (image.sprite == null ? "" : image.sprite.name)
                    + (image.rectTransform.sizeDelta.x > 0 ? " width " + Math.Round(image.rectTransform.sizeDelta.x) : ""));
            else if (value is Button button && button.enabled && OnScreen(button.transform))
                Console.WriteLine(field.Name + ": button");
        }
        // All visible panels share one line, which ends after the colon when no panel is on
        // screen.
        Console.WriteLine("panels: " + string.Join(", ", panels));
        foreach (Donald donald in Object.FindObjectsOfType<Donald>())
            Console.WriteLine("enemy " + donald.type + " lives " + donald.Lives + " at " + Screen(donald.transform));
        foreach (PowerUp powerUp in Object.FindObjectsOfType<PowerUp>())
            Console.WriteLine("power-up " + powerUp.Type + " at " + Screen(powerUp.transform));
        foreach (Projectile projectile in Object.FindObjectsOfType<Projectile>())
            Console.WriteLine("projectile " + projectile.Type + " at " + Screen(projectile.transform));
        foreach (AudioSource sound in Object.FindObjectsOfType<AudioSource>())
        {
            // TryGetValue leaves shown at 0 for a source not seen before, so every play of that
            // source is counted.
            soundsShown.TryGetValue(sound, out int shown);
            if (sound.playCount > shown)
                Console.WriteLine("sound " + sound.name + " x" + (sound.playCount - shown));
            // For example, with playCount 5 and 3 already shown, the line reads x2 and 5 is stored
            // for the next show.
            soundsShown[sound] = sound.playCount;
        }
    }

    static string Screen(Transform transform)
    {
        // Math.Round sends halves to the even neighbour, so 240.5 prints as 240.
        Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
        return "(" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")";
    }

    static bool OnScreen(Transform transform)
    {
        // Visible means active in the hierarchy, not scaled to zero on x, and projected inside the
        // 480 x 854 pixel rectangle, edges included; an element shrunk to a zero x scale therefore
        // counts as hidden.
        Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
        return transform.gameObject.activeInHierarchy && transform.lossyScale.x != 0
            && p.x >= 0 && p.x <= 480 && p.y >= 0 && p.y <= 854;
    }

    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        // The parent is set before localPosition, so x and y are taken relative to the parent;
        // with a null parent they are world coordinates.
        GameObject made = new GameObject(name, components);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Each sound is a root object named after the field it fills, and that name is what show
    /// prints for its plays.
    /// </summary>
    static AudioSource Sound(string name) { return Make(name, null, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>(); }

    static LeanPool Pool(GameObject template)
    {
        // The pool's Prefab is a template object that lives in the scene, so each clone
        // Instantiate makes copies the template's state at that moment.
        LeanPool pool = Make(template.name + " Pool", null, 0, 0, typeof(LeanPool)).GetComponent<LeanPool>();
        pool.Prefab = template;
        return pool;
    }

    // World units: the camera shows 4.8 x 8.54 around the origin; the canvas maps 480 x 854 px onto it.
    static void BuildScene()
    {
        // Orthographic size is half the visible height: 4.27 x 2 = 8.54 world units.
        Make("Main Camera", null, 0, 0, typeof(Camera)).GetComponent<Camera>().orthographicSize = 4.27f;
        GameObject canvas = Make("Canvas", null, 0, 0, typeof(RectTransform), typeof(Canvas));
        // The 0.01 scale turns canvas units into world units: a child at local y -360 sits at
        // world y -3.6, and the scale of 100 given to templates and the barrel brings their world
        // scale back to 1.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Make("Music", null, 0, 0, typeof(AudioSource), typeof(AudioManager));

        // The controller and both managers share one object, so GetComponent on it finds each of
        // them.
        GameObject game = Make("Game", null, 0, 0, typeof(GameController), typeof(DonaldManager), typeof(PowerUpManager));
        GameController controller = game.GetComponent<GameController>();
        DonaldManager donalds = game.GetComponent<DonaldManager>();
        PowerUpManager powerUps = game.GetComponent<PowerUpManager>();
        UIManager ui = Make("UI", null, 0, 0, typeof(UIManager)).GetComponent<UIManager>();
        Cannon cannon = Make("Cannon", null, 0, 0, typeof(Cannon)).GetComponent<Cannon>();
        // At y 4.6 the marker lies above the camera's top edge at 4.27.
        GameObject spawnMarker = Make("Spawn Marker", null, 0, 4.6f);

        foreach (string wall in new[] { "Left Wall", "Right Wall" })
        {
            // Walls at x ±2.5 stand just outside the visible half width of 2.4; each is 0.2 wide
            // and 20 tall.
            GameObject made = Make(wall, null, wall == "Left Wall" ? -2.5f : 2.5f, 0, typeof(BoxCollider2D));
            made.tag = "Wall";
            made.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 20);
        }
        // The base strip spans x -3 to 3 and is 0.4 tall around y -3.4.
        GameObject baseObject = Make("Base", null, 0, -3.4f, typeof(BoxCollider2D));
        baseObject.tag = "Base";
        baseObject.GetComponent<BoxCollider2D>().size = new Vector2(6, 0.4f);

        controller.uiManager = ui;
        controller.cannon = cannon;
        controller.soundWin = Sound("soundWin");
        controller.soundLose = Sound("soundLose");
        controller.storyMode.waveData.totalWaves = 10;
        controller.storyMode.waveData.donaldsPerWave = 5;
        controller.storyMode.waveData.strongMininumRequiredWave = 3;

        // On this skeleton data, run lasts 1 s and raises nothing when it ends; idle ends after
        // 0.5 s and raises the event named destroyed.
        SkeletonDataAsset donaldSkeleton = new SkeletonDataAsset { name = "donald" };
        donaldSkeleton.animations["run"] = new Spine.Animation(1);
        donaldSkeleton.animations["idle"] = new Spine.Animation(0.5f, "destroyed");
        donalds.container = Make("Donalds", canvas.transform, 0, 0);
        donalds.spawnMarker = spawnMarker;
        donalds.soundFaceHit = Sound("soundFaceHit");
        donalds.soundMetalHit = Sound("soundMetalHit");
        donalds.maxSpawnOffsetX = 180;
        LeanPool[] donaldPools = new LeanPool[3];
        // The pools are read back by index 0, 1 and 2 as weak, strong and boss, which holds only
        // if casting these enum values gives those numbers.
        foreach (Donald.DonaldTypes type in new[] { Donald.DonaldTypes.Weak, Donald.DonaldTypes.Strong, Donald.DonaldTypes.Boss })
        {
            GameObject template = Make(type + " Donald", donalds.container.transform, 0, 0,
                typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SkeletonAnimation), typeof(Donald));
            template.transform.localScale = new Vector3(100, 100, 100);
            template.GetComponent<CircleCollider2D>().radius = 0.4f;
            template.GetComponent<SkeletonAnimation>().skeletonDataAsset = donaldSkeleton;
            Donald donald = template.GetComponent<Donald>();
            donald.type = type;
            donald.donaldManager = donalds;
            // Each template holds a reference to its own pool, so the clones made from it carry
            // that reference too.
            donald.pool = donaldPools[(int)type] = Pool(template);
        }
        donalds.weakDonaldsPool = donaldPools[0];
        donalds.strongDonaldsPool = donaldPools[1];
        donalds.bossDonaldsPool = donaldPools[2];

        powerUps.cannon = cannon;
        powerUps.uiManager = ui;
        powerUps.soundPowerUpActivated = Sound("soundPowerUpActivated");
        powerUps.maxSpawnOffsetX = 180;
        powerUps.container = Make("PowerUps", canvas.transform, 0, 0);
        powerUps.spawnMarker = spawnMarker;
        powerUps.timeData = new PowerUpManager.TimeData { TomatoGunDuration = 5, CakeGunDuration = 5, SlowTimeDuration = 5, SlowTimeScale = 0.5f };
        GameObject powerUpTemplate = Make("PowerUp", powerUps.container.transform, 0, 0,
            typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SkeletonAnimation), typeof(PowerUp));
        powerUpTemplate.transform.localScale = new Vector3(64, 64, 64);
        powerUpTemplate.GetComponent<CircleCollider2D>().radius = 1;
        powerUpTemplate.GetComponent<PowerUp>().powerUpManager = powerUps;
        powerUps.powerUpsPool = Pool(powerUpTemplate);

        cannon.gameController = controller;
        cannon.uiManager = ui;
        cannon.canvas = canvas.GetComponent<Canvas>();
        // The barrel sits at canvas y -360, which is world y -3.6, while the muzzle and the cannon
        // base are placed directly in world units, at -3.2 and -3.9.
        cannon.barrel = Make("Barrel", canvas.transform, 0, -360);
        cannon.barrel.transform.localScale = new Vector3(100, 100, 100);
        cannon.muzzle = Make("Muzzle", null, 0, -3.2f);
        cannon.cannonBase = Make("Cannon Base", null, 0, -3.9f);
        cannon.soundShoot = Sound("soundShoot");
        cannon.soundTomatoShoot = Sound("soundTomatoShoot");
        cannon.soundCakeShoot = Sound("soundCakeShoot");
        cannon.minShootAngle = 5;
        cannon.maxShootAngle = 175;
        cannon.tomatoShotDelay = 0.1f;
        LeanPool[] projectilePools = new LeanPool[3];
        // Casting gives 0, 1 and 2 for Boot, Tomatoe and Cake, the order of ProjectileTypes, and
        // the three pools are picked out below by those indexes.
        foreach (ProjectileTypes type in new[] { ProjectileTypes.Boot, ProjectileTypes.Tomatoe, ProjectileTypes.Cake })
        {
            // Only Tomatoe is renamed, so the object and pool names read Boot, Tomato and Cake,
            // while show prints the Type value as it stands.
            GameObject template = Make(type == ProjectileTypes.Tomatoe ? "Tomato" : type.ToString(), canvas.transform, 0, -360,
                typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LeanPooledRigidbody2D), typeof(Projectile));
            template.tag = "Projectile";
            template.transform.localScale = new Vector3(100, 100, 100);
            template.GetComponent<CircleCollider2D>().radius = 0.2f;
            Projectile projectile = template.GetComponent<Projectile>();
            projectile.Type = type;
            projectile.cannon = cannon;
            projectile.damage = 1;
            projectile.TravelSpeed = 8;
            projectile.pool = projectilePools[(int)type] = Pool(template);
        }
        cannon.bootsPool = projectilePools[0];
        cannon.tomatoesPool = projectilePools[1];
        cannon.cakesPool = projectilePools[2];

        BuildUserInterface(ui, canvas.transform);
        ui.gameController = controller;
    }

    // Each UIManager field gets an object named after it; panels start off screen.
    static void BuildUserInterface(UIManager ui, Transform canvas)
    {
        // Maps each field built so far to its transform, so a child goes under its parent only
        // when the parent's field comes earlier in GetFields order; otherwise it stays on the
        // canvas.
        Dictionary<string, Transform> made = new Dictionary<string, Transform>();
        foreach (FieldInfo field in typeof(UIManager).GetFields())
        {
            // Each Sprite field gets a new sprite named after the field, which is the name show
            // prints for an image that uses it.
            if (field.FieldType == typeof(Sprite))
                field.SetValue(ui, new Sprite { name = field.Name });
            // Only GameObject fields and fields of a Behaviour type get an object built for them.
            if (field.FieldType != typeof(GameObject) && !typeof(Behaviour).IsAssignableFrom(field.FieldType))
                continue;
            // A GameObject field gets a bare RectTransform, a Button also gets an Image, and any
            // other type gets a component of its own type; for example, a Text field labelScore
            // becomes an object labelScore with a RectTransform and a Text.
            Type[] components = field.FieldType == typeof(GameObject) ? new[] { typeof(RectTransform) }
                : field.FieldType == typeof(Button) ? new[] { typeof(RectTransform), typeof(Image), typeof(Button) }
                : new[] { typeof(RectTransform), field.FieldType };
            GameObject element = Make(field.Name, made.TryGetValue(ParentOf(field.Name), out Transform parent) ? parent : canvas, 0, 0, components);
            made[field.Name] = element.transform;
            // x -500 is 5 world units left through the canvas scale, beyond the visible half width
            // of 2.4.
            if (field.FieldType == typeof(GameObject))
                element.GetComponent<RectTransform>().anchoredPosition = new Vector2(-500, 0);
            field.SetValue(ui, field.FieldType == typeof(GameObject) ? element : (object)element.GetComponent(field.FieldType));
        }
        ui.labelScore.text = "0";
        ui.PowerUpBar.rectTransform.sizeDelta = new Vector2(200, 20);
        ui.buttonPause.rectTransform.anchoredPosition = new Vector2(200, 390);
        // Gives the pause button a collider of 80 x 60 canvas units at (200, 390), which
        // collider-overlap touch checks can hit.
        ui.buttonPause.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80, 60);
    }

    // A button's text lies on the button; the panels' elements lie on their panel.
    static string ParentOf(string field)
    {
        // The Text rule is checked first, so buttonPlayText goes under buttonPlay even when a name
        // ending in Text starts with panel.
        if (field.EndsWith("Text"))
            return field.Substring(0, field.Length - 4);
        // A panel that names itself, such as panelStoryGameOver, is not yet in the map when looked
        // up, so it stays on the canvas.
        if (field.StartsWith("panelStory"))
            return "panelStoryGameOver";
        if (field.StartsWith("panelSettings") || field.EndsWith("Toggle"))
            return "panelSettings";
        if (field.StartsWith("panelCredits") || new[] { "Programming", "Graphics", "Music", "Sounds" }.Any(field.EndsWith))
            return "panelCredits";
        // Any other panel goes under panelGameOver, and the empty string matches no field, so
        // every remaining name is placed on the canvas.
        return field.StartsWith("panel") ? "panelGameOver" : "";
    }
}
