// The start: does the engine's part for the scripts in src/ and no more. It builds the scene in
// code, hands the player's clicks from standard input to the scripts and prints what the screen shows.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static game Game;
    public static StartButtons SingleButton;
    public static StartButtons MultiButton;

    public static void BuildScene()
    {
        Game = new game();
        foreach (FieldInfo field in typeof(game).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(Game, new GameObject());
            if (field.FieldType == typeof(Text))
                field.SetValue(Game, new Text());
        }
        // The board waits for a mode; the result and its buttons show at the end of a round.
        Game.blockLayer.SetActive(true);
        Game.GewonnenTextObject.SetActive(false);
        Game.WeiterButton.SetActive(false);
        Game.NeuButton.SetActive(false);
        Game.NewRecordLayer.SetActive(false);

        AudioController audio = new AudioController();
        audio.audioSource = new AudioSource();
        // Blank placeholders: no sound files are shipped.
        audio.winClip = new AudioClip { name = "win" };
        audio.failClip = new AudioClip { name = "fail" };
        audio.clickClip = new AudioClip { name = "click" };

        demo2 ads = new demo2();
        ads.adUnitId = "interstitial";

        SingleButton = new StartButtons { Mode = "Singleplayer" };
        MultiButton = new StartButtons { Mode = "Multiplayer" };

        MonoBehaviour[] scripts = { Game, audio, ads, SingleButton, MultiButton };
        foreach (MonoBehaviour script in scripts)
            script.SendMessage("Awake");
        foreach (MonoBehaviour script in scripts)
            script.SendMessage("Start");
    }

    /// <summary>
    /// Hands one line of input to the scripts as the click it names.
    /// </summary>
    public static void Click(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int x, y;
        if (line == "single" || line == "multi")
        {
            (line == "single" ? SingleButton : MultiButton).setMode();
            Game.Reset();
        }
        else if (words.Length == 2 && int.TryParse(words[0], out x) && int.TryParse(words[1], out y)
            && x >= 0 && x <= 2 && y >= 0 && y <= 2)
        {
            // The block layer covers the board.
            if (!Game.blockLayer.activeSelf)
                Game.addXY(x, y);
        }
        else if (line == "weiter")
        {
            if (Game.WeiterButton.activeSelf)
                Game.Reset();
        }
        else if (line == "neu")
        {
            if (Game.NeuButton.activeSelf)
            {
                Game.resetPoints();
                Game.Reset();
            }
        }
        else if (line == "ok")
            Game.NewRecordLayer.SetActive(false);
        else
            Console.WriteLine("Unknown command: " + line + " (single, multi, X Y, weiter, neu, ok)");
    }

    public static void PrintScreen()
    {
        for (int x = 0; x <= 2; x++)
        {
            string row = "";
            for (int y = 0; y <= 2; y++)
                row += Game.myarray[x, y] == "" ? "." : Game.myarray[x, y];
            Console.WriteLine(row);
        }
        Console.WriteLine(Game.TurnText.text + " | " + Game.PointsText.text);
        if (Game.GewonnenTextObject.activeSelf)
            Console.WriteLine(Game.GewonnenText.text);
        Console.WriteLine("Wins " + Game.WinsText.text + " | Draws " + Game.DrawsText.text + " | Loses " + Game.LoseText.text);
        if (Game.WeiterButton.activeSelf)
            Console.WriteLine("[Weiter]");
        if (Game.NeuButton.activeSelf)
            Console.WriteLine("[Neu]");
        if (Game.NewRecordLayer.activeSelf)
            Console.WriteLine("New record! [ok]");
        Console.WriteLine();
    }

    static void Main()
    {
        BuildScene();
        Console.WriteLine("Commands: single, multi, X Y (0 to 2), weiter, neu, ok");
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Click(line.Trim());
            PrintScreen();
        }
    }
}
