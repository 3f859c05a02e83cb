// Does the engine's part for the game: builds its scene, then plays it from commands typed on
// standard input, one a line.
using System;
using UnityEngine;

const string Commands = "commands: start | hold X Y | wait N | zone NAME | mask NAME | perm NAME | type TEXT | submit | enter | quit | show";

var scene = new Scene();
// The quit command's OnStopGame raises Application.quitting, which ends the process here.
Application.quitting += () => Environment.Exit(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Only the first space splits, so the argument keeps its inner spaces, e.g. 'type #define Move
    // 0000 0101'.
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    // A missing or non-numeric number, e.g. 'hold 1' or a bare 'wait', prints the command list and
    // the loop goes on.
    try
    {
        switch (words[0])
        {
            // An empty line is ignored rather than answered with the command list.
            case "": break;
            case "start": scene.controller.OnStartGame(); break;
            case "hold":
                string[] axes = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Held axes stay set for every later frame until the next hold, e.g. 'hold 0 0'
                // lets go.
                Input.axes["Horizontal"] = int.Parse(axes[0]);
                Input.axes["Vertical"] = int.Parse(axes[1]);
                break;
            case "wait": scene.Wait(int.Parse(argument)); break;
            case "zone":
                if (!scene.Zone(argument))
                    Console.WriteLine("no zone " + argument);
                break;
            case "mask": Scene.Click(scene.maskFeed, argument); break;
            case "perm": Scene.Click(scene.permissionFeed, argument); break;
            case "type": scene.inputField.text = argument; break;
            case "submit": scene.submitButton.onClick.Invoke(); break;
            case "enter": scene.inputField.onSubmit.Invoke(scene.inputField.text); break;
            case "quit": scene.controller.OnStopGame(); break;
            case "show": Console.Write(scene.Show()); break;
            default: Console.WriteLine(Commands); break;
        }
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
    {
        Console.WriteLine(Commands);
    }
}
