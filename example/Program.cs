// Starts the game in the menu, plays each line of keys from standard input and shows the screen after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

Host.Start();
for (string line = ""; line != null && !Application.isQuitting; line = Console.ReadLine())
{
    foreach (char key in line.TakeWhile(_ => !Application.isQuitting))
        Host.Play(key);
    Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
    LevelSettings level = Object.FindObjectOfType<LevelSettings>();
    if (level != null)
        Console.WriteLine($"freed {level.receivedFreedom.text}   countdown {level.countdownTimer.text}");
    foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>())
        Console.WriteLine($"{sprite.name} {sprite.transform.position} {sprite.color} {sprite.sprite.name}");
}
