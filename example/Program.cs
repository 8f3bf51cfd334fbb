// Starts the example level and plays it from typed lines until the input ends. A line names the
// keys to hold (E, R, Mouse0, Mouse1) and the seconds to run with them held: "Mouse0 3". A key
// alone is pressed for one frame; a number alone runs with no key held.
using System;
using System.Collections.Generic;
using System.Globalization;
using FENDEVEX;
using UnityEngine;
using WeekendDrive;

Level level = Level.Build();
var gameManagerMaster = level.gameManager.GetComponent<GameManager_Master>();
gameManagerMaster.OnGameOver += () => Console.WriteLine($"[{Time.time:0.00}] GAME OVER");
gameManagerMaster.OnVictory += () => Console.WriteLine($"[{Time.time:0.00}] VICTORY");
// Nothing in the game listens to the helicopter's gun yet; the host shows that it fired.
level.helicopter.GetComponent<Helicopter_Master>().EventFireGun += () => Console.WriteLine($"[{Time.time:0.00}] helicopter gun fired");
Engine.Load();

string line;
while ((line = Console.ReadLine()) != null)
{
    var keys = new List<KeyCode>();
    float seconds = -1;
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        {
            seconds = number;
        }
        else if (Enum.TryParse(word, true, out KeyCode key))
        {
            keys.Add(key);
        }
        else
        {
            Console.WriteLine($"unknown key {word}: E, R, Mouse0 or Mouse1");
        }
    }
    Engine.Hold(keys.ToArray());
    if (seconds < 0)
    {
        Engine.Step();
    }
    else
    {
        Engine.Run(seconds);
    }
    Engine.Hold();
}
