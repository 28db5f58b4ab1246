// The start: a console program. It loads the menu, then reads lines until `quit`, Yes_Exit or the
// end of input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var reader = new CommandReader(Console.Out);
        string line;
        while (!reader.Quit && (line = Console.ReadLine()) != null) reader.Execute(line);
        if (!reader.Quit) Application.Quit();
    }
}
