/*
 * Reads commands from standard input and plays the game by running engine frames, printing one
 * status line after each readable command. Main builds Level1 through Scenes.Play, then passes
 * each line to Execute until input ends or a quit is requested. "wait" runs a number of frames,
 * "key" and "click" set one input and run a single frame, and "mouse" only moves the pointer. The
 * engine clears key and click input at the end of every frame, so each one lasts exactly one
 * frame. Screen then reads the player, the placed illusions, the pause state, the level's triggers
 * and the black screen from the live scene.
 */
using System;
using System.Globalization;
using PhantasmalWanderer;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: loads Level1, then runs frames from typed commands and prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Play("Level1");
        string command;
        // The loop ends when ReadLine returns null at the end of input, or after Application.Quit
        // has set Engine.quit during a frame.
        while (!Engine.quit && null != (command = Console.ReadLine()))
        {
            Execute(command);
        }
    }

    public static void Execute(string command)
    {
        // Repeated spaces are dropped. An empty line gives an empty array, so words[0] throws
        // IndexOutOfRangeException and the line is reported as unreadable.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "key":
                    // A name that is not a KeyCode member makes Enum.Parse throw
                    // ArgumentException. The key counts as down only for the frame run next.
                    Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                    Engine.RunFrame();
                    break;
                case "mouse":
                    // No frame runs here, so game time stays where it was; the next click uses
                    // this position.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "click":
                    Input.mouseDown = true;
                    Engine.RunFrame();
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception error) when (error is FormatException || error is ArgumentException || error is IndexOutOfRangeException)
        {
            Console.WriteLine("Can't read: " + command);
            return;
        }
        Console.WriteLine(Screen());
    }

    static float Number(string word)
    {
        // The invariant culture makes "1.4" parse with a dot whatever the machine's locale is.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Wait(float seconds)
    {
        // The number of frames is seconds divided by the fixed 0.02 s step, rounded; for example,
        // "wait 1.4" runs 70 frames. The loop stops early if a frame requests a quit.
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime) && !Engine.quit; frame++)
        {
            Engine.RunFrame();
        }
    }

    static string Screen()
    {
        string line = $"{Time.time:0.00}s {Scenes.Current}";
        Movement player = Object.FindObjectOfType<Movement>();
        // Only level scenes have a player, so the Victory scene prints just the time, the scene
        // and the black screen.
        if (null != player)
        {
            NextLevel nextLevel = Object.FindObjectOfType<NextLevel>();
            // Scenes builds the PauseGame, AlligatorTaming, NextLevel and activateanim objects in
            // every level alongside the player, so these lookups find them.
            line += $" | player x={player.transform.position.x:0.00} dir={player.directionModifier} {(player.moving ? "walking" : "standing")}"
                + $" | {(Object.FindObjectOfType<PauseGame>().Paused ? "paused" : "playing")} | selected {Highlight.HighlightCheck}";
            foreach (fadeout illusion in Object.FindObjectsOfType<fadeout>())
            {
                line += $" | {illusion.gameObject.name} x={illusion.transform.position.x:0.00} alpha={illusion.GetComponent<SpriteRenderer>().color.a:0.00}";
            }
            line += $" | alligator {(Object.FindObjectOfType<AlligatorTaming>().hungry ? "hungry" : "fed")}"
                + $" | stage {nextLevel.getTransitionStage()} camera {Running(nextLevel.camera.GetComponent<Animator>())}"
                + $" | gate {Running(Object.FindObjectOfType<activateanim>().ToActivate.GetComponent<Animator>())}";
        }
        // Scenes.Build makes this tagged image in every scene. Its alpha is shown only while it is
        // enabled.
        Image blackScreen = GameObject.FindWithTag("BlackScreen").GetComponent<Image>();
        return blackScreen.enabled ? line + $" | black {blackScreen.color.a:0.00}" : line;
    }

    static string Running(Animator animator)
    {
        // The Animator here plays nothing, so this only shows whether the game has switched it on.
        return animator.enabled ? "animating" : "still";
    }
}
