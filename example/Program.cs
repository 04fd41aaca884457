using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part for the first scene: the screen's size, then the scene's object with AspectRatioSetter,
// which loads the menu that fits the screen.
Screen.width = args.Length > 1 ? int.Parse(args[0]) : 1280;
Screen.height = args.Length > 1 ? int.Parse(args[1]) : 720;
new GameObject("AspectRatio").AddComponent<AspectRatioSetter>();
Console.WriteLine(SceneManager.GetActiveScene().name);
