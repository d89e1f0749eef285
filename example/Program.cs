// Plays the host's part that Unity would: builds the objects, adds the scripts and drives the frames.
using System;
using CodeStage.AntiCheat.Examples;
using UnityEngine;

GameObject rotating = new GameObject();
ActRotatorExample rotator = rotating.AddComponent (typeof(ActRotatorExample)) as ActRotatorExample;
Console.WriteLine ($"rotator speed: {rotator.speed} degrees per second");
foreach (float deltaTime in new[] { 0.02f, 0.05f, 0.1f }) {
	PlayerLoop.Frame (deltaTime);
	Console.WriteLine ($"frame of {deltaTime}s: Y angle {rotating.transform.eulerAngles.y}");
}
