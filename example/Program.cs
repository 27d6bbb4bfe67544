// The example: the game as a player meets it, one typed command a line (see Host.Run).
using System;
using UnityEngine;

Host.Start();
Console.WriteLine("saves in " + Application.persistentDataPath);
string line;
while ((line = Console.ReadLine()) != null) Host.Run(line);
