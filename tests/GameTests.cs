/*
 * Tests the game through the same text commands the example host reads, checking the scene's
 * objects and the printed lines afterwards. The constructor captures console output, clears the
 * static quit flag and selection, and starts Level1. Because the engine, input and selection are
 * static, the assembly turns off parallel test runs. Frame counts follow from the fixed 0.02 s
 * step, and positions follow from the layout that Scenes builds.
 */
using System.IO;
using System.Linq;
using PhantasmalWanderer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts Level1 afresh with nothing selected and plays it through the example's commands.
public class GameTests
{
    /// <summary>
    /// Collects all printed output. Count uses it to check lines such as "Sound: CreateSound".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output is redirected for each test, so Count sees only the current test's lines.
        System.Console.SetOut(output);
        Engine.quit = false;
        // The selection is static and would otherwise carry over from the previous test.
        Highlight.HighlightCheck = Illusion.Empty;
        // Time.time is never reset between tests, so the tests measure waits and positions rather
        // than absolute time.
        Scenes.Play("Level1");
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    static T Find<T>()
    {
        return Object.FindObjectOfType<T>();
    }

    static Movement Player => Find<Movement>();

    static Sprite SpriteOf(Illusion illusion)
    {
        // Finds the hotbar button bound to the given illusion and returns the sprite currently on
        // its image.
        return Object.FindObjectsOfType<Highlight>().First(button => button.associatedObject == illusion).GetComponent<Image>().sprite;
    }

    int Count(string line)
    {
        // Trim also strips the '\r' that Windows line endings leave before each '\n'.
        return output.ToString().Split('\n').Count(printed => printed.Trim() == line);
    }

    [Fact]
    public void PlayerWalksRightAndTurnsAtABlock()
    {
        // Alpha4 selects BlockSmall (index 3), and "wait 1.4" runs 70 frames.
        Do("key Alpha4", "wait 1.4");
        Assert.Equal(1, Player.directionModifier);
        Assert.InRange(Player.transform.position.x, 2.5f, 3f);
        // A block placed at (6, 0) stands in the player's way, so the player turns: the direction
        // and scale.x both become -1.
        Do("mouse 6 0", "click", "wait 2");
        Assert.Equal(-1, Player.directionModifier);
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.InRange(Player.transform.position.x, 2.5f, 4.9f);
    }

    [Fact]
    public void HotkeyAndHotbarButtonSelectAndHighlight()
    {
        Sprite highlighted = Find<Highlight>().HighlightedSprite;
        Do("key Alpha3");
        Assert.Equal(Illusion.Cake, Highlight.HighlightCheck);
        Assert.Same(highlighted, SpriteOf(Illusion.Cake));
        // The BlockBig button is at x = 2·4 - 4 = 4, y = -4.
        Do("mouse 4 -4", "click");
        Assert.Equal(Illusion.BlockBig, Highlight.HighlightCheck);
        Assert.Same(highlighted, SpriteOf(Illusion.BlockBig));
        Assert.NotSame(highlighted, SpriteOf(Illusion.Cake));
    }

    [Fact]
    public void ClickPlacesTheSelectionExceptOverButtonsThePlayerAndTheCap()
    {
        // With nothing selected yet, the click places nothing and nothing throws.
        Do("wait 1.4", "mouse 3 3", "click");
        Assert.Null(Find<fadeout>());
        Assert.DoesNotContain("Exception", output.ToString());
        Do("key Alpha4", "click");
        GameObject placed = Find<fadeout>().gameObject;
        Assert.Equal("BlockSmall", placed.name);
        Assert.Equal((3f, 3f, 2f), (placed.transform.position.x, placed.transform.position.y, placed.transform.position.z));
        Assert.Equal(1, Count("Sound: CreateSound"));
        // The click at (-4, -4) lands on a hotbar button, and (3, 0) is where the player stands,
        // so neither click places anything.
        Do("mouse -4 -4", "click", "mouse 3 0", "click");
        Assert.Single(Object.FindObjectsOfType<fadeout>());
        // Only three of these four clicks can place an illusion, because the cap of four is
        // reached.
        Do("mouse 5 3", "click", "mouse 7 3", "click", "mouse 9 3", "click", "mouse 11 3", "click");
        Assert.Equal(4, Object.FindObjectsOfType<fadeout>().Length);
        Assert.Equal(4, Count("Sound: CreateSound"));
    }

    [Fact]
    public void PlacedIllusionStaysTwoSecondsThenFadesAway()
    {
        // About 1.9 s after placement the illusion is still fully opaque.
        Do("key Alpha4", "wait 1.4", "mouse 3 3", "click", "wait 1.9");
        SpriteRenderer sprite = Find<fadeout>().GetComponent<SpriteRenderer>();
        Assert.Equal(1, sprite.color.a);
        Do("wait 1");
        Assert.InRange(sprite.color.a, 0.1f, 0.9f);
        Do("wait 3.5");
        Assert.Null(Find<fadeout>());
    }

    [Fact]
    public void EscapePausesAndResumeOrEscapeUndoesIt()
    {
        // Escape pauses the game. The player's position and the illusion's alpha are saved so the
        // test can check that nothing moves or fades during the pause.
        Do("key Alpha4", "wait 1.4", "mouse 3 3", "click", "wait 2.5", "key Escape");
        PauseGame pauseGame = Find<PauseGame>();
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        SpriteRenderer sprite = Find<fadeout>().GetComponent<SpriteRenderer>();
        (float x, float alpha) = (Player.transform.position.x, sprite.color.a);
        Do("wait 1", "mouse 6 3", "click");
        Assert.True(pauseGame.Paused);
        Assert.False(Player.moving);
        Assert.Equal(true, Player.GetComponent<Animator>().parameters["Idle"]);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Assert.Equal((x, alpha), (Player.transform.position.x, sprite.color.a));
        Assert.Single(Object.FindObjectsOfType<fadeout>());
        // (0, 2) is the resume button, which is visible only while the game is paused.
        Do("mouse 0 2", "click");
        Assert.False(pauseGame.Paused);
        Assert.Equal(false, Player.GetComponent<Animator>().parameters["Idle"]);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
        // Pressing Escape twice pauses and then resumes, after which play and fading continue and
        // a new click places an illusion.
        Do("key Escape", "key Escape", "wait 0.5", "mouse 6 3", "click");
        Assert.False(pauseGame.Paused);
        Assert.True(Player.transform.position.x > x);
        Assert.True(sprite.color.a < alpha);
        Assert.Equal(2, Object.FindObjectsOfType<fadeout>().Length);
    }

    [Fact]
    public void SpikesKillThePlayerWhoRespawnsAtTheLeftmostCheckpoint()
    {
        // A block at x = 4.5 turns the player back toward the spikes at x = -6.
        Do("key Alpha4", "wait 1.3", "mouse 4.5 0", "click", "wait 4", "mouse 8 3", "click", "wait 1");
        Image blackScreen = GameObject.FindWithTag("BlackScreen").GetComponent<Image>();
        Assert.Equal(1, Count("Sound: DeathSound"));
        Assert.True(blackScreen.enabled);
        Assert.NotEmpty(Object.FindObjectsOfType<fadeout>());
        Do("wait 1.2");
        Assert.InRange(Player.transform.position.x, 0f, 1f);
        Assert.Equal((1, 1f), (Player.directionModifier, Player.transform.localScale.x));
        Assert.Empty(Object.FindObjectsOfType<fadeout>());
        Assert.Equal(true, Find<AlligatorTaming>().GetComponent<Animator>().parameters["Reset"]);
        // Moves the player next to the alligator. The following asserts expect no second death in
        // the next 1.5 s.
        Player.transform.position = new Vector3(17.5f, 0, 0);
        Do("wait 1.5");
        Assert.Equal(1, Count("Sound: DeathSound"));
        Assert.False(blackScreen.enabled);
    }

    [Fact]
    public void CakeOnTheAlligatorIsEatenUntilThePlayerDies()
    {
        AlligatorTaming alligator = Find<AlligatorTaming>();
        // The cake placed on the alligator at x = 18 is eaten, which leaves no illusion in the
        // scene.
        Do("key Alpha3", "wait 1.3", "mouse 18 0", "click", "wait 0.1");
        Assert.False(alligator.hungry);
        Assert.False(alligator.GetComponent<Damage>().DamageEnabled);
        Assert.Equal(true, alligator.GetComponent<Animator>().parameters["Eat"]);
        Assert.Null(Find<fadeout>());
        Do("mouse 18.5 0.9", "click", "wait 0.1");
        Assert.NotNull(Find<fadeout>());
        // A block at x = 4.5 sends the player back to the spikes. After that death the alligator
        // is hungry again and can damage the player.
        Do("key Alpha4", "mouse 4.5 0", "click", "wait 7");
        Assert.Equal(1, Count("Sound: DeathSound"));
        Assert.True(alligator.hungry);
        Assert.True(alligator.GetComponent<Damage>().DamageEnabled);
        Do("wait 8.5");
        Assert.Equal(2, Count("Sound: DeathSound"));
        // The second death respawns the player near the checkpoint at x = 12.
        Assert.InRange(Player.transform.position.x, 12f, 14f);
    }

    [Fact]
    public void NextLevelTriggerRaisesTheStageAndStartsTheCamera()
    {
        NextLevel nextLevel = Find<NextLevel>();
        Animator transitioner = Camera.main.GetComponent<Animator>();
        int stage = nextLevel.getTransitionStage();
        // The player starts at x = 0 and reaches the trigger's edge at x = 9 somewhere between 4.4
        // s and 4.6 s.
        Do("wait 4.4");
        Assert.False(transitioner.enabled);
        Do("wait 0.2");
        Assert.Equal(stage + 1, nextLevel.getTransitionStage());
        Assert.Equal(stage + 1, transitioner.parameters["TransitionStage"]);
        Assert.True(transitioner.enabled);
    }

    [Fact]
    public void ActivateAnimTriggerStartsTheGate()
    {
        Animator gate = Find<activateanim>().ToActivate.GetComponent<Animator>();
        // The gate trigger at x = 14 is reached at its edge, x = 13, between 6.4 s and 6.6 s.
        Do("wait 6.4");
        Assert.False(gate.enabled);
        Do("wait 0.2");
        Assert.True(gate.enabled);
    }

    [Fact]
    public void ScenesFadeInAndOutFromLevel1ToLevel2AndQuit()
    {
        Image blackScreen = GameObject.FindWithTag("BlackScreen").GetComponent<Image>();
        Assert.True(blackScreen.enabled);
        Assert.True(blackScreen.color.a > 0.9f);
        // Feeding the alligator lets the player walk on to the end trigger at x = 24.
        Do("key Alpha3", "wait 1.3", "mouse 18 0", "click");
        Assert.False(blackScreen.enabled);
        Do("wait 10.5");
        Assert.True(blackScreen.enabled);
        Assert.Equal("Level1", Scenes.Current);
        Do("wait 1.5");
        Assert.Equal("Level2", Scenes.Current);
        // Victory is built directly. "mouse 2 0" is the Quit button.
        Scenes.Play("Victory");
        Do("mouse 2 0", "click", "wait 1.5");
        Assert.True(Engine.quit);
        Assert.Equal(1, Count("Quit"));
    }

    [Fact]
    public void EndOfLevel2StopsThePlayerAndLoadsVictory()
    {
        // In Level2 the end trigger holds a TriggerIdle component instead of loading another
        // scene.
        Scenes.Play("Level2");
        Do("key Alpha3", "wait 1.3", "mouse 18 0", "click", "wait 10.5");
        Assert.False(Player.moving);
        Assert.Equal(true, Player.GetComponent<Animator>().parameters["Idle"]);
        Do("wait 1.5");
        Assert.Equal("Level2", Scenes.Current);
        Do("wait 2");
        Assert.Equal("Victory", Scenes.Current);
    }
}
