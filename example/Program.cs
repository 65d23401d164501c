// The example host: the engine's part and no more. It builds the scenes, starts scene 0 and reads
// commands from standard input, one a line, until "quit", the end of input or Application.Quit.
using System;
using UnityEngine;

EngineHost.Echo = true;
if (!Console.IsInputRedirected) Console.WriteLine("Type commands (see README.md), or quit.");
Commands.Boot();
string line;
while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
    Commands.Run(line);
}
