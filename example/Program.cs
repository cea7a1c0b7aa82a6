// The start: registers the two scenes, loads the title scene ("Webservice") and runs the host loop
// on the commands typed on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Webservice");
        Host.Run(Console.In);
    }
}
