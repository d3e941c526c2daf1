/*
 * Builds every scene in code whenever the engine loads one. Play registers Build as the engine's
 * scene builder, queues the scene name and runs one frame; during that frame the engine destroys
 * the old objects and calls Build before any script starts. Every scene gets a disabled
 * black-screen Image and a SceneLoader that holds it. Victory adds only two buttons, while any
 * other name builds a level along the x axis plus the hotbar and pause tools. Current records the
 * last scene built, for printing and tests.
 */
using PhantasmalWanderer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scenes that the engine would load, when SceneManager.LoadScene asks for them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is set inside Build, not by LoadScene, so it changes only in the frame in which the
    /// engine actually rebuilds the scene.
    /// </summary>
    public static string Current;

    public static void Play(string scene)
    {
        Engine.sceneBuilder = Build;
        SceneManager.LoadScene(scene);
        // LoadScene only records the name. This frame does the rebuild and advances time by one
        // 0.02 s step.
        Engine.RunFrame();
    }

    static void Build(string scene)
    {
        Current = scene;
        // The image is 100×100 at the origin, so while it is enabled it covers every point within
        // 50 units of the origin, and GraphicRaycaster reports it under any such click.
        Image blackScreen = Make("BlackScreen", 0, 0, 100, 100).AddComponent<Image>();
        // The tag lets Program and the tests find the image with FindWithTag.
        blackScreen.gameObject.tag = "BlackScreen";
        blackScreen.color = new Color(0, 0, 0, 1);
        blackScreen.enabled = false;
        SceneLoader loader = Make("SceneLoader", 0).AddComponent<SceneLoader>();
        loader.blackScreen = blackScreen;
        if ("Victory" == scene)
        {
            // The buttons are 1×1 and sit at x = -2 and x = 2 on y = 0, so "mouse 2 0" followed by
            // a click presses Quit.
            MakeButton("Play", -2, 0).onClick = () => loader.loadScene("Level1");
            MakeButton("Quit", 2, 0).onClick = () => loader.loadScene("Quit");
            return;
        }
        BuildWorld(scene);
        BuildTools();
    }

    static void BuildWorld(string scene)
    {
        // Camera.main looks for the MainCamera tag. ScreenToWorldPoint adds this position, so
        // screen x and y equal world x and y.
        GameObject camera = Make("Main Camera", 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        Animator transitioner = camera.AddComponent<Animator>();
        // The camera's Animator starts disabled, and the tests read its enabling as the start of a
        // level transition.
        transitioner.enabled = false;
        GameObject player = Make("Player", 0);
        player.tag = "Player";
        player.AddComponent<Collider2D>();
        // Only rotation is frozen at the start. The tests expect pausing to add both position
        // freezes.
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<Animator>();
        player.AddComponent<Movement>().movementModifier = 2;
        // Every object from Make is a 1×1 box on y = 0. Two boxes overlap when their centres are
        // less than 0.5 + 0.5 = 1 apart, so a trigger at x = 10 fires once the player's centre
        // passes x = 9. Spikes are at -6, the next-level trigger at 10, the gate trigger at 14
        // with the gate at 15, the alligator at 18 and the end at 24.
        MakeTrigger("Spikes", -6).AddComponent<Damage>();
        // There are two checkpoints tagged Respawn, one at x = 0 and one at x = 12.
        Make("Respawn", 0).tag = "Respawn";
        Make("Respawn", 12).tag = "Respawn";
        NextLevel nextLevel = MakeTrigger("NextLevel", 10).AddComponent<NextLevel>();
        nextLevel.camera = camera.AddComponent<Camera>();
        nextLevel.transitioner = transitioner;
        GameObject gate = Make("Gate", 15);
        gate.AddComponent<Animator>().enabled = false;
        MakeTrigger("ActivateAnim", 14).AddComponent<activateanim>().ToActivate = gate;
        GameObject alligator = MakeTrigger("Alligator", 18);
        alligator.AddComponent<Animator>();
        alligator.AddComponent<Damage>();
        alligator.AddComponent<AlligatorTaming>();
        // In Level1 the end trigger loads Level2. In any other level it gets a TriggerIdle
        // component instead.
        if ("Level1" == scene)
        {
            MakeTrigger("End", 24).AddComponent<SceneTrigger>().NextLevel = "Level2";
        }
        else
        {
            MakeTrigger("End", 24).AddComponent<TriggerIdle>();
        }
    }

    static void BuildTools()
    {
        Utilities utilities = Make("Utilities", 0).AddComponent<Utilities>();
        // Names and Colliders are parallel arrays: entry i of Names pairs with prefab i, and the
        // same index sets the hotkey and the button position below.
        utilities.Names = new[] { Illusion.RampLeft, Illusion.RampRight, Illusion.Cake, Illusion.BlockSmall, Illusion.BlockBig };
        // BlockBig is 2×2; every other prefab is 1×1.
        utilities.Colliders = new[] { MakePrefab("RampLeft", 1), MakePrefab("RampRight", 1), MakePrefab("Cake", 1), MakePrefab("BlockSmall", 1), MakePrefab("BlockBig", 2) };
        // Only the cake prefab carries the Cake tag. Instantiate copies tags, so placed cakes keep
        // it.
        utilities.Colliders[2].tag = "Cake";
        Instantiator instantiator = Make("Instantiator", 0).AddComponent<Instantiator>();
        instantiator.graphicRaycaster = Make("Canvas", 0).AddComponent<GraphicRaycaster>();
        instantiator.createSound = Make("CreateSound", 0).AddComponent<AudioSource>();
        instantiator.MaxIllusions = 4;
        Make("SoundManager", 0).AddComponent<soundManager>().deathSound = Make("DeathSound", 0).AddComponent<AudioSource>();
        Sprite highlighted = new Sprite();
        Sprite plain = new Sprite();
        for (int i = 0; i < utilities.Names.Length; i++)
        {
            // Buttons sit at x = 2i - 4, which gives -4, -2, 0, 2 and 4 on y = -4; for example,
            // BlockBig (i = 4) is at (4, -4). KeyCode.Alpha1 + i gives Alpha1 to Alpha5 because
            // those members are consecutive.
            Button button = MakeButton(utilities.Names[i].ToString(), 2 * i - 4, -4);
            button.GetComponent<Image>().sprite = plain;
            Highlight highlight = button.gameObject.AddComponent<Highlight>();
            highlight.associatedObject = utilities.Names[i];
            highlight.hotkey = KeyCode.Alpha1 + i;
            highlight.HighlightedSprite = highlighted;
            highlight.NoHighlight = plain;
            button.onClick = highlight.ChangeLight;
        }
        PauseGame pauseGame = Make("PauseGame", 0).AddComponent<PauseGame>();
        // The resume button sits at (0, 2). It starts inactive, so the engine neither finds it nor
        // clicks it until it is shown.
        Button resume = MakeButton("PauseMenu", 0, 2);
        resume.onClick = pauseGame.resume;
        pauseGame.PauseMenu = resume.gameObject;
        pauseGame.PauseMenu.SetActive(false);
    }

    static GameObject Make(string name, float x, float y = 0, float width = 1, float height = 1)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        obj.transform.localScale = new Vector3(width, height, 1);
        return obj;
    }

    static GameObject MakeTrigger(string name, float x)
    {
        GameObject obj = Make(name, x);
        obj.AddComponent<Collider2D>().isTrigger = true;
        return obj;
    }

    static GameObject MakePrefab(string name, float size)
    {
        // Engine.Prefab takes the object out of the scene list, so it never updates, never
        // collides and is never found. It serves only as a template for Instantiate.
        GameObject prefab = Engine.Prefab(Make(name, 0, 0, size, size));
        // Layer 2 is the layer Physics2D.Raycast skips, and Instantiate copies the layer to every
        // placed illusion.
        prefab.layer = 2;
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    static Button MakeButton(string name, float x, float y)
    {
        // Make gives a 1×1 scale, so the button's image covers its centre ±0.5 in each direction.
        GameObject obj = Make(name, x, y);
        obj.AddComponent<Image>();
        return obj.AddComponent<Button>();
    }
}
