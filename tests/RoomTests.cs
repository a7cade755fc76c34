/*
 * Checks the story rooms of level 1: the dialog box that pages through phrases on a timer, and the
 * rooms whose triggers, enemies and items advance the dialog and reveal the next room. Each test
 * starts a fresh level with one frame run. Later rooms are reached directly by calling
 * Stanza1.Current.IsEndedDialog or activating a stanza, and the rest is driven by Engine.Touch and
 * Scenes.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	readonly GameObject player;
	readonly DialogBox box;

	public RoomTests()
	{
		Scenes.Start(1);
		Scenes.Frame();
		player = GameObject.Find("Player");
		box = DialogBox.Current;
	}

	/// <summary>
	/// Lists the trigger names fired on the named object's Animator, so an empty array means the
	/// object was never animated.
	/// </summary>
	static string[] Triggers(string name) { return GameObject.Find(name).GetComponent<Animator>().triggers.ToArray(); }

	[Fact]
	public void ADialogShowsAPhraseEveryFiveSecondsWithItsSpeakersIconAndTellsTheRoomsWhenItEnds()
	{
		box.SetNewDialog(1);
		Assert.Equal(("As long as I can pronounce my spells,", "wizard"), (box.TextComponent.text, box.IconComponent.sprite.name));
		Scenes.Run(2);
		Assert.Equal(1, box.SliderComponent.value);
		// A new dialog replaces the current one at once, with its own speaker icon.
		box.SetNewDialog(7);
		Assert.Equal(("Time...", "player"), (box.TextComponent.text, box.IconComponent.sprite.name));
		// Phrases change every 5 s: still the first at 4.9 s, the second at 5.0 s.
		Scenes.Run(4.9f);
		Assert.Equal("Time...", box.TextComponent.text);
		Scenes.Run(0.1f);
		Assert.Equal("I think I have to alter the time...", box.TextComponent.text);
		// The end of dialog 7 reveals Room2, which is absent after 5 s and present 10 s later.
		Assert.Null(GameObject.Find("Room2"));
		Scenes.Run(10);
		Assert.NotNull(GameObject.Find("Room2"));
		Scenes.Run(0.5f);
		// Entering Room2 starts its dialog. The slider reads 1 after 2 s and has fallen to 0.2
		// after 11.6 s.
		Engine.Touch(player, GameObject.Find("Room2Trigger"));
		Scenes.Run(2);
		Assert.Equal(1, box.SliderComponent.value);
		Scenes.Run(9.6f);
		Assert.Equal(0.2f, box.SliderComponent.value);
	}

	[Fact]
	public void RoomOneStartsTheBossAndItsHintsWhoseMutedDeathDrainsTheBarAndOpensTheDoor()
	{
		var room = GameObject.Find("Room1");
		var boss = GameObject.Find("Boss").GetComponent<BossStats>();
		var bar = GUIManager.Current.EnemyHealthBarComponent;
		Engine.Touch(player, GameObject.Find("BossSensor"));
		Engine.Touch(player, room);
		// Entering with the boss sensor touched shows the enemy health bar and starts dialog 0.
		Assert.Equal((1f, 0), (bar.CanvasGroupComponent.alpha, box.DialogIndex));
		Scenes.Run(5);
		// The exit and re-entry do not restart dialog 0: 5 s in, it shows its next phrase.
		Engine.Part(player, room);
		Engine.Touch(player, room);
		Assert.Equal("This is a test... A test for your mind.", box.TextComponent.text);
		// No fireball appears for 29.9 s. After that the hints cycle through 1, 2, 3 and back to 1
		// every 15 s, and the boss is casting by the end.
		Scenes.Run(29.9f);
		Assert.Empty(Object.FindObjectsOfType<Fireball>());
		foreach (int hint in new[] { 1, 2, 3, 1 })
		{
			Scenes.Run(15);
			Assert.Equal(hint, box.DialogIndex);
		}
		Assert.NotEmpty(Object.FindObjectsOfType<Fireball>());
		OptionsMenu.Current.VolumeSlider.value = 0;
		// With the volume at 0, the shield sensor neither raises the boss's shield nor brings a
		// new cast within 2 s.
		Engine.Touch(player, GameObject.Find("ShieldSensor"));
		var casts = boss.GetComponentInChildren<Animator>().triggers;
		int cast = casts.Count;
		Scenes.Run(2);
		Assert.Equal(cast, casts.Count);
		Assert.False(boss.Shield.activeSelf);
		// Twenty points kill the boss. The bar drains to about 0.5 in 2 s, and after 4 s it is
		// hidden and dialog 4 runs.
		boss.TakeDamage(20);
		Scenes.Run(2);
		Assert.Equal(0.5f, bar.EnemyHealthSlider.value, 1);
		Scenes.Run(2);
		Assert.Equal((0f, 4), (bar.CanvasGroupComponent.alpha, box.DialogIndex));
		// Ten seconds later Room2 exists and the Room1 door has fired only Open.
		Scenes.Run(10);
		Assert.NotNull(GameObject.Find("Room2"));
		Assert.Equal(new[] { "Open" }, Triggers("Room1Door"));
	}

	[Fact]
	public void RoomTwoLoopsItsDialogsAndTheOnlyGearCarriedOntoTheGearsRaisesTheBridge()
	{
		// Ending dialog 4 by hand skips room one.
		Stanza1.Current.IsEndedDialog(4);
		Scenes.Frame();
		Engine.Touch(player, GameObject.Find("Room2Trigger"));
		// Room two alternates dialogs 5 and 6 every 15 s.
		foreach (int dialog in new[] { 5, 6, 5 })
		{
			Assert.Equal(dialog, box.DialogIndex);
			Scenes.Run(15);
		}
		// A second SpawnGear leaves a single gear. The spawned gear sits on the player, and the
		// gear icon is hidden.
		OptionsMenu.Current.SpawnGear();
		OptionsMenu.Current.SpawnGear();
		var gear = Object.FindObjectsOfType<GrabObject>().Single().gameObject;
		Assert.False(OptionsMenu.Current.GearImage.enabled);
		Assert.Equal(player.transform.position, gear.transform.position);
		Engine.Touch(player, gear);
		Scenes.Tap("Interact");
		// The gear carried onto Gears is destroyed, and the advice is cleared. The bridge rises,
		// the door opens, and Room3 and GearAdded appear.
		Engine.Touch(gear, GameObject.Find("Gears"));
		Assert.True(gear == null);
		Assert.Equal("", GUIManager.Current.AdviceTextComponent.TextComponent.text);
		Assert.Equal(new[] { "Rise" }, Triggers("Bridge"));
		Assert.Equal(new[] { "Open" }, Triggers("Room2Door"));
		Assert.NotNull(GameObject.Find("Room3"));
		Assert.NotNull(GameObject.Find("GearAdded"));
		// With the gear gone, Interact grabs nothing.
		Scenes.Tap("Interact");
		Assert.True(CharacterManager.Current.GrabbedObject == null);
	}

	[Fact]
	public void RoomThreeSpheresDropScrollsSpellingTheSentenceAndTheDoorWaitsForTheClockToGoBack()
	{
		Stanza1.Current.IsEndedDialog(4);
		// Activating the third stanza directly skips the gear puzzle.
		GameObject.Find("Gears").GetComponent<GearsScript>().Stanza3.SetActive(true);
		Scenes.Frame();
		Engine.Touch(player, GameObject.Find("SphereSensor0"));
		// Each of the seven spheres dies at 5 damage. It hides its mesh, halo and collider, plays
		// its particles, and drops one scroll at its position, which a touch collects.
		for (int i = 0; i < 7; i++)
		{
			var sphere = GameObject.Find("Sphere" + i);
			sphere.GetComponent<SphereEnemyStats>().TakeDamage(5);
			Assert.Equal((false, false, false, true), (sphere.GetComponent<MeshRenderer>().enabled, ((Behaviour)sphere.GetComponent("Halo")).enabled, sphere.GetComponent<Collider>().enabled, sphere.GetComponent<ParticleSystem>().isPlaying));
			var scroll = GameObject.Find("Scroll(Clone)");
			Assert.Equal(sphere.transform.position, scroll.transform.position);
			Engine.Touch(player, scroll);
			Assert.True(scroll == null);
		}
		// The text is split on apostrophes and spaces, and the words are compared in any order, so
		// only the set of words counts.
		var words = GameObject.Find("ThirdRoomText").GetComponent<UnityEngine.UI.Text>().text.Split('\'', ' ').Where(w => w != "");
		Assert.Equal("You have to go back in time".Split(' ').OrderBy(w => w), words.OrderBy(w => w));
		Scenes.Run(5);
		Assert.Equal(7, box.DialogIndex);
		// Twenty-two seconds later "Time..." is shown again, yet the Room3 door has fired no
		// trigger and no fireball exists.
		Scenes.Run(22);
		Assert.Equal("Time...", box.TextComponent.text);
		Assert.Empty(Triggers("Room3Door"));
		Assert.Empty(Object.FindObjectsOfType<Fireball>());
	}
}
