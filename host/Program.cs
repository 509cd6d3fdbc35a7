/*
 * Reads the command-line options, builds the title scene, runs one frame and prints the screen. It
 * then executes each input line until input ends or a line reads "quit".
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part, loads the title scene and runs the typed commands.
/// </summary>
public static class Program
{
    public static int Main(string[] _args)
    {
        string data = "userdata";
        bool capture = false;
        // --data and --seed use the next argument only when one follows; unknown arguments are
        // ignored. "--seed 7" seeds UnityEngine.Random with 7, and int.Parse throws on a value
        // that is not a number.
        for (int i = 0; i < _args.Length; i++)
        {
            if (_args[i] == "--data" && i + 1 < _args.Length)
            {
                data = _args[++i];
            }
            else if (_args[i] == "--seed" && i + 1 < _args.Length)
            {
                UnityEngine.Random.InitState(int.Parse(_args[++i]));
            }
            else if (_args[i] == "--capture")
            {
                capture = true;
            }
        }
        Application.persistentDataPath = data;
        TitleScene.Build(capture);
        EngineLoop.RunFrame();
        Shell shell = new Shell();
        Console.Write(shell.Show());
        string line;
        // The line is trimmed, so " quit " also stops. A command that throws is logged and the
        // loop goes on.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(shell.Execute(line));
            }
            catch (Exception xcp)
            {
                Debug.LogException(xcp);
            }
        }
        return 0;
    }
}
