// The host's walkthrough: starts the game at the main menu, plays its main path and prints what the screen shows as it changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Every lookup below searches only active objects by name, so each name must be built by Scenes
/// and active at that moment, or the lookup gives null and the next use throws.
/// </summary>
static class Program
{
	/// <summary>
	/// The last printed state of each screen part, keyed by object name. Show prints a part only
	/// when its state differs from this one, so objects that share a name share one entry.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// Each slider's value in the previous frame, so Show can tell a slider that is still moving
	/// from one at rest.
	/// </summary>
	static readonly Dictionary<string, float> sliders = new Dictionary<string, float>();

	static void Main()
	{
		// This is hooked before the first frame, so that frame prints every part, since shown
		// starts empty.
		Scenes.AfterFrame = Show;
		Step("start at the main menu");
		Scenes.Start(0);
		// Loading has already run Awake; Start and the first Update come only with this frame.
		Scenes.Frame();
		Step("release a key");
		Scenes.Tap("Space");
		var menu = Object.FindObjectsOfType<MainMenu>()[0];
		Step("open the options, set the volume to 0.8, close them");
		menu.OpenOptions();
		OptionsMenu.Current.VolumeSlider.value = 0.8f;
		Scenes.Frame();
		menu.CloseOptions();
		Scenes.Frame();
		Step("New Game");
		menu.StartNewGame();
		Scenes.Frame();

		// Player is built only in scene 1, so this lookup works only once that scene is loaded.
		var player = GameObject.Find("Player");
		Step("walk past the checkpoint into room 1 and up to the boss");
		WalkTo("Checkpoint");
		WalkTo("Room1");
		Engine.Touch(player, GameObject.Find("BossSensor"));
		// 36 seconds at 32 frames a second is 1152 frames.
		Scenes.Run(36);
		Step("take a boss fireball");
		Scenes.Run(2);
		// Last throws if no layer-9 fireball exists yet, so the two seconds above have to leave
		// time for one to be cast.
		Engine.Touch(player, Fireball(9));
		Scenes.Run(1);
		Step("mute the volume in the pause menu's options");
		Scenes.Tap("Escape");
		Object.FindObjectsOfType<GameMenu>()[0].OpenOptions();
		OptionsMenu.Current.VolumeSlider.value = 0;
		Scenes.Tap("Escape");
		Step("cast fireballs into the boss until the bar drains and dialog 4 ends");
		// Room2 is built inactive and Find skips inactive objects, so the loop ends only once
		// something activates Room2. If nothing does, it never ends.
		while (GameObject.Find("Room2") == null)
		{
			Scenes.Tap("Attack");
			Scenes.Run(1);
			Engine.Touch(Fireball(8), GameObject.Find("Boss"));
		}
		Step("walk into room 2, spawn the gear from the options, grab it and carry it onto the gears");
		WalkTo("Room2Trigger");
		Scenes.Tap("Escape");
		Object.FindObjectsOfType<GameMenu>()[0].OpenOptions();
		OptionsMenu.Current.SpawnGear();
		Scenes.Tap("Escape");
		// Instantiate names a root clone after its original with (Clone) added.
		var gear = GameObject.Find("Gear(Clone)");
		Engine.Touch(player, gear);
		Scenes.Tap("Interact");
		// Part ends the contact, so OnTriggerStay between the player and the gear stops.
		Engine.Part(player, gear);
		WalkTo("Gears");
		Engine.Touch(gear, GameObject.Find("Gears"));
		Scenes.Frame();
		Step("kill the spheres and pick up their scrolls");
		for (int i = 0; i < 7; i++)
		{
			Engine.Touch(player, GameObject.Find("SphereSensor" + i));
			Scenes.Tap("Attack");
			Scenes.Run(1);
			Engine.Touch(Fireball(8), GameObject.Find("Sphere" + i));
			Scenes.Frame();
			// Find returns the first active match in scene order, so if an earlier scroll were
			// still active, it would be touched instead.
			Engine.Touch(player, GameObject.Find("Scroll(Clone)"));
			Scenes.Frame();
		}
		Scenes.Run(6);
		// The door counts as open if any trigger was ever set on its animator.
		Step("the third door, with the clock running forward: " + (GameObject.Find("Room3Door").GetComponent<Animator>().triggers.Count == 0 ? "shut" : "open"));
		Step("touch the end, then press Escape");
		WalkTo("End");
		Scenes.Frame();
		Scenes.Tap("Escape");
		Scenes.Frame();
	}

	/// <summary>Walks the player forward until it reaches the object, then touches it.</summary>
	static void WalkTo(string name)
	{
		GameObject player = GameObject.Find("Player"), target = GameObject.Find(name);
		Input.SetAxis("Vertical", 1);
		while (player.transform.position.z < target.transform.position.z) Scenes.Frame();
		Input.SetAxis("Vertical", 0);
		Engine.Touch(player, target);
	}

	/// <summary>The newest fireball on a layer: 8 the player's, 9 the enemies'.</summary>
	static GameObject Fireball(int layer) { return Object.FindObjectsOfType<Fireball>().Last(f => f.gameObject.layer == layer).gameObject; }

	static void Step(string text) { Console.WriteLine("> " + text); }

	/// <summary>Prints every part of the screen whose state changed since the last frame.</summary>
	static void Show()
	{
		var screen = new List<(string, string)> { ("level loaded", Application.loadedLevel.ToString()), ("volume", SoundController.Volume.ToString("0.0")) };
		screen.AddRange(Object.FindObjectsOfType<CanvasGroup>().Select(g => (g.gameObject.name, g.alpha > 0 ? "shown" : "hidden")));
		foreach (var slider in Object.FindObjectsOfType<Slider>())
		{
			// A slider is shown once it stops moving.
			string name = slider.gameObject.name;
			// Example: values of 1.00, then 0.90, then 0.90 print 0.90 on the third frame only. A
			// slider's first frame never prints, since it has no earlier value.
			if (sliders.TryGetValue(name, out float before) && before == slider.value) screen.Add((name, slider.value.ToString("0.00")));
			sliders[name] = slider.value;
		}
		screen.AddRange(Object.FindObjectsOfType<Text>().Select(t => (t.gameObject.name, t.text)));
		// An image shows as hidden if it is disabled, otherwise as its sprite's name, or as shown
		// when it has no sprite.
		screen.AddRange(Object.FindObjectsOfType<Image>().Select(i => (i.gameObject.name, i.enabled ? i.sprite?.name ?? "shown" : "hidden")));
		// An animator's state is its latest trigger, or empty when it has none.
		screen.AddRange(Object.FindObjectsOfType<Animator>().Select(a => (a.gameObject.name, a.triggers.LastOrDefault() ?? "")));
		foreach (var (part, state) in screen)
			if (!shown.TryGetValue(part, out string before) || before != state)
			{
				shown[part] = state;
				Console.WriteLine("  {0,7:0.00}s  {1}: {2}", Time.time, part, state);
			}
	}
}
