/*
 * Drives level 1 through the engine's simulated scene and checks behaviour only from outside. Each
 * test gets a new instance, whose constructor starts level 1. The test then feeds input through
 * Input and Scenes.Tap, advances simulated time with Scenes.Run and Scenes.Frame, and reads
 * results back from scene objects, GUI sliders and static engine state. Contacts are staged
 * directly with Engine.Touch and Engine.Part rather than coming from physics, so a test decides
 * exactly when each collision happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Found by name after the first frame. Tests move it, damage it and read its position, active
	/// flag and children.
	/// </summary>
	readonly GameObject player;

	public GameTests()
	{
		Scenes.Start(1);
		// One frame runs before any step, so every test begins from the scene's state after its
		// first update, not straight after loading.
		Scenes.Frame();
		player = GameObject.Find("Player");
	}

	/// <summary>
	/// Health is read through the GUI slider, so it is a fraction in 0..1, not hit points.
	/// TakeDamage(40) shows as 0.6, which puts the maximum at 100.
	/// </summary>
	static float Health { get { return GUIManager.Current.HealthSliderComponent.value; } }
	/// <summary>
	/// The layer separates the casters: the tests use 8 for the player's fireballs and 9 for the
	/// boss's.
	/// </summary>
	static Fireball[] Fireballs(int layer) { return Object.FindObjectsOfType<Fireball>().Where(f => f.gameObject.layer == layer).ToArray(); }

	[Fact]
	public void EscapeOpensThePauseMenuFreezingTimeAndClosesItResettingTheOptions()
	{
		var menu = Object.FindObjectsOfType<GameMenu>()[0];
		var advice = GUIManager.Current.AdviceTextComponent.CanvasGroupComponent;
		Scenes.Tap("Escape");
		// A timeScale of 0 is what freezes the game. The advice text's group is hidden while the
		// menu is open.
		Assert.Equal((true, 0f, 1f, 0f), (GameMenu.IsOpened, Time.timeScale, menu.GameMenuCanvasGroup.alpha, advice.alpha));
		menu.OpenOptions();
		float time = Time.time;
		// With timeScale at 0, a full second of Scenes.Run must leave Time.time where it was.
		Scenes.Run(1);
		Assert.Equal(time, Time.time);
		Scenes.Tap("Escape");
		// Escape while the options panel is open also hides the options and restores the buttons,
		// so the menu reopens on its buttons.
		Assert.Equal((false, 1f, 0f, 0f, 1f, 1f), (GameMenu.IsOpened, Time.timeScale, menu.GameMenuCanvasGroup.alpha, menu.OptionsGroup.alpha, menu.GameMenuButtonsGroup.alpha, advice.alpha));
		menu.ExitGame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ThePlayerWalksJumpsAndTurnsWithTheCameraBehindIt()
	{
		var camera = Camera.main.transform;
		// The camera starts 2.2 units behind a player at z = -10, as the positions after the walk
		// confirm.
		Assert.Equal(new Vector3(0, 2.5f, -12.2f), camera.position);
		Input.SetAxis("Vertical", 1);
		Scenes.Run(1);
		Input.SetAxis("Vertical", 0);
		// One second at full Vertical input moves the player from z = -10 to -5, so the walk speed
		// is 5 units per second.
		Assert.Equal(new Vector3(0, 0, -5), player.transform.position);
		Assert.Equal(new Vector3(0, 2.5f, -7.2f), camera.position);
		Assert.True(player.GetComponentInChildren<Animator>().bools["isWalking"]);
		Input.Press("Jump");
		Scenes.Frame();
		Input.Release("Jump");
		// After a single frame the test only checks that the player left the ground. A further
		// second must bring it back to exactly y = 0.
		Assert.True(player.transform.position.y > 0);
		Scenes.Run(1);
		Assert.Equal(0, player.transform.position.y);
		Input.SetAxis("Mouse X", 1);
		Scenes.Run(1);
		Input.SetAxis("Mouse X", 0);
		// One second of Mouse X at 1 turns the player 90 degrees, from +z to +x. The camera stays
		// 2.2 units behind along the new forward, so it moves from (0, 2.5, -7.2) to (-2.2, 2.5,
		// -5).
		Assert.Equal(new Vector3(1, 0, 0), player.transform.forward);
		Assert.Equal(new Vector3(-2.2f, 2.5f, -5), camera.position);
	}

	[Fact]
	public void AFireballCastAfterHalfASecondHurtsAnEnemyAndTheNextWaitsForTheEndOfTheAttack()
	{
		var boss = GameObject.Find("Boss");
		Scenes.Tap("Attack");
		// The cast is delayed: nothing exists right after the press, and within half a second one
		// fireball flies along +z, the player's starting forward.
		Assert.Empty(Fireballs(8));
		Scenes.Run(0.5f);
		var fireball = Fireballs(8).Single();
		Assert.True(fireball.rigidbody.velocity.z > 0);
		// A second press during the attack is ignored: half a second later there is still only one
		// player fireball.
		Scenes.Tap("Attack");
		Scenes.Run(0.5f);
		Assert.Single(Fireballs(8));
		Engine.Touch(fireball.gameObject, boss);
		// The boss starts at 20, as the next test shows, so one fireball deals 5.
		Assert.Equal(15, boss.GetComponent<BossStats>().Health);
		// On impact the collider turns off so the fireball cannot hit twice, and the dead effects
		// replace the alive ones. The light fades to zero within a quarter second, and the object
		// is destroyed within the next second.
		Assert.Equal((false, true, true, false), (fireball.collider.enabled, fireball.DeadSystem.activeSelf, fireball.DeadEffects[0].isPlaying, fireball.AliveEffects[0].isPlaying));
		Scenes.Run(0.25f);
		Assert.True(fireball.ExplosionLight.intensity <= 0);
		Scenes.Run(1);
		Assert.True(fireball == null);
	}

	[Fact]
	public void AnEnemySkillOrLayerElevenOnlyExplodesAFireball()
	{
		var boss = GameObject.Find("Boss");
		var shield = boss.GetComponent<BossStats>().Shield;
		shield.SetActive(true);
		// A bare collider on layer 11. Like the boss's shield, it must stop the fireball without
		// hurting the boss.
		var wall = new GameObject("Wall", typeof(Collider)) { layer = 11 };
		foreach (var target in new[] { shield, wall })
		{
			Scenes.Tap("Attack");
			Scenes.Run(0.5f);
			// Last picks the newest fireball, because the previous pass's fireball may still be
			// exploding.
			var fireball = Fireballs(8).Last();
			Engine.Touch(fireball.gameObject, target);
			Assert.False(fireball.collider.enabled);
			// Waiting out the rest of the attack lets the next press cast again.
			Scenes.Run(0.5f);
		}
		// Health is still the starting 20: neither target passed damage on.
		Assert.Equal(20, boss.GetComponent<BossStats>().Health);
	}

	[Fact]
	public void TheShieldDrainsInFiveSecondsAndCanOnlyBeRaisedAgainWhenRecharged()
	{
		var shield = CharacterManager.Current.ShieldGameObject;
		// A single tap keeps the shield up with no key held. At 4.8 s the slider is near 0.2 / 5 =
		// 0.04, and at 5 s the shield drops.
		Scenes.Tap("Block");
		Scenes.Run(4.8f);
		Assert.True(shield.activeSelf);
		Assert.InRange(GUIManager.Current.ShieldSliderComponent.value, 0.01f, 0.05f);
		Scenes.Run(0.2f);
		Assert.False(shield.activeSelf);
		// A tap while drained does nothing. After 10 s the slider is full again, and a tap raises
		// the shield.
		Scenes.Tap("Block");
		Assert.False(shield.activeSelf);
		Scenes.Run(10);
		Assert.Equal(1, GUIManager.Current.ShieldSliderComponent.value);
		Scenes.Tap("Block");
		Assert.True(shield.activeSelf);
	}

	[Fact]
	public void ADeadPlayerVanishesAndComesBackAtTheLastCheckpointWithFullHealth()
	{
		var camera = Camera.main.transform;
		// Touching the checkpoint records it and removes it from the scene.
		Engine.Touch(player, GameObject.Find("Checkpoint"));
		Assert.Null(GameObject.Find("Checkpoint"));
		CharacterManager.Current.TakeDamage(40);
		Assert.Equal(0.6f, Health);
		CharacterManager.Current.TakeDamage(60);
		// From 0.6, 60 points reach 0 and mark the player dead. The camera is detached from the
		// player.
		Assert.Equal((true, 0f), (CharacterManager.Current.IsDead, Health));
		Assert.Null(camera.parent);
		// Damage after death must not fire the death animation again, so Die is recorded once.
		CharacterManager.Current.TakeDamage(5);
		Assert.Single(player.GetComponentInChildren<Animator>().triggers, "Die");
		// Input while dead is ignored, so the player stays at its start, z = -10.
		Input.SetAxis("Vertical", 1);
		Scenes.Run(1.9f);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(new Vector3(0, 0, -10), player.transform.position);
		Assert.True(player.activeSelf);
		// The body vanishes about two seconds after death. Three seconds later it is back at the
		// checkpoint's z = 10 with full health, and the camera is reparented to CameraFocus.
		Scenes.Run(0.2f);
		Assert.False(player.activeSelf);
		Scenes.Run(3);
		Assert.Equal((true, false, 1f), (player.activeSelf, CharacterManager.Current.IsDead, Health));
		Assert.Equal(new Vector3(0, 0, 10), player.transform.position);
		Assert.Equal(GameObject.Find("CameraFocus").transform, camera.parent);
	}

	[Fact]
	public void LavaKillsThePlayerWhileItsStripsScrollAndWrapAndItsTextureBreathes()
	{
		var lava = GameObject.Find("Lava");
		var strip = GameObject.Find("Lava1").transform;
		// The strip is at -0.5 after one second and at -1 after four. Moving on at that speed
		// would reach -2, so it wraps. The precision of 1 compares to one decimal.
		Scenes.Run(1);
		Assert.Equal(-0.5f, strip.position.x, 1);
		Scenes.Run(3);
		Assert.Equal(-1, strip.position.x, 1);
		float scale = strip.GetComponent<MeshRenderer>().material.mainTextureScale.y;
		Assert.InRange(scale, 0.99f, 1.01f);
		// The scale is near 1 but not exactly 1, which shows the texture is being animated.
		Assert.NotEqual(1, scale);
		// Both a layer-10 child collider and the player itself touch the lava. After one frame the
		// player is dead with health 0, though it had taken no other damage.
		var body = new GameObject("Body", typeof(Collider)) { layer = 10 };
		body.transform.SetParent(player.transform);
		Engine.Touch(body, lava);
		Engine.Touch(player, lava);
		Scenes.Frame();
		Assert.True(CharacterManager.Current.IsDead);
		Assert.Equal(0, Health);
	}

	[Fact]
	public void InteractiveObjectsAdviseAndAGrabbedObjectIsCarriedUntilTheNextPress()
	{
		var advice = GUIManager.Current.AdviceTextComponent.TextComponent;
		// Each object sets its own advice while the player touches it and clears it to "" when the
		// contact ends.
		foreach (var (name, text) in new[] { ("Door", "Press [e] to open the door"), ("Lever", "Press [e] to interact") })
		{
			Engine.Touch(player, GameObject.Find(name));
			Assert.Equal(text, advice.text);
			Engine.Part(player, GameObject.Find(name));
			Assert.Equal("", advice.text);
		}
		OptionsMenu.Current.SpawnGear();
		var gear = GameObject.Find("Gear(Clone)");
		Engine.Touch(player, gear);
		Assert.Equal("Press [e] to grab the object", advice.text);
		// Once grabbed, the gear sits exactly on the player after a second of walking, so it is
		// carried along.
		Scenes.Tap("Interact");
		Input.SetAxis("Vertical", 1);
		Scenes.Run(1);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(player.transform.position, gear.transform.position);
		// The second press drops it unparented at z = -5, where it was released, while the player
		// walks on to z = 0.
		Scenes.Tap("Interact");
		Input.SetAxis("Vertical", 1);
		Scenes.Run(1);
		Input.SetAxis("Vertical", 0);
		Assert.Null(gear.transform.parent);
		Assert.Equal((-5f, 0f), (gear.transform.position.z, player.transform.position.z));
	}

	[Fact]
	public void AnEnemyCastsHomingFireballsThatHurtTheLivingPlayerOnly()
	{
		var boss = GameObject.Find("Boss");
		// The sensor alone starts no casting: nothing appears within a second until EnemyIA.Play
		// is called.
		Engine.Touch(player, GameObject.Find("BossSensor"));
		Scenes.Run(1);
		Assert.Empty(Fireballs(9));
		boss.GetComponent<EnemyIA>().Play();
		Scenes.Run(0.6f);
		var fireball = Fireballs(9).Single();
		// Both the boss and its fireball face -z, toward the player.
		Assert.True(boss.transform.forward.z < -0.99f);
		Assert.True(fireball.transform.forward.z < -0.99f);
		Engine.Touch(player, fireball.gameObject);
		// One boss fireball costs 5 points, 0.95 on the slider.
		Assert.Equal(0.95f, Health);
		Scenes.Tap("Block");
		Scenes.Run(1);
		// A fireball meeting the raised shield leaves health at 0.95.
		Engine.Touch(CharacterManager.Current.ShieldGameObject, Fireballs(9).Last().gameObject);
		Assert.Equal(0.95f, Health);
		var casts = boss.GetComponentInChildren<Animator>().triggers;
		// Once the player is dead, the boss fires no animator trigger for 1.5 s, so it stops
		// casting.
		CharacterManager.Current.TakeDamage(100);
		int cast = casts.Count;
		Scenes.Run(1.5f);
		Assert.Equal(cast, casts.Count);
	}

	[Fact]
	public void TheEnemyShieldShowsOnContactAndHidesItsDurationAfterTheLast()
	{
		var shield = GameObject.Find("Boss").GetComponent<BossStats>().Shield;
		var sensor = GameObject.Find("ShieldSensor");
		// The shield is up within 3 s of contact. It is still up 1.9 s after the contact ends and
		// gone by 2.1 s.
		Engine.Touch(player, sensor);
		Scenes.Run(3);
		Assert.True(shield.activeSelf);
		Engine.Part(player, sensor);
		Scenes.Run(1.9f);
		Assert.True(shield.activeSelf);
		Scenes.Run(0.2f);
		Assert.False(shield.activeSelf);
	}

	[Fact]
	public void TheEndShowsTheCreditsFreezesTheGameAndEscapeLoadsTheMenu()
	{
		var end = Object.FindObjectsOfType<EndGame>()[0];
		Engine.Touch(player, end.gameObject);
		// The credits are fully visible, and timeScale 0 freezes the game.
		Assert.Equal((1f, 0f), (end.CreditsGroup.alpha, Time.timeScale));
		Scenes.Tap("Escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Single(Object.FindObjectsOfType<MainMenu>());
	}

	[Fact]
	public void BattleMusicReplacesTheLevelClipUntilStopped()
	{
		var sound = Object.FindObjectsOfType<SoundController>()[0];
		var level = sound.audioSource.clip;
		// Stopping the battle music restores the exact clip that played before it.
		sound.StartBattleMusic();
		Assert.Same(sound.BattleMusic, sound.audioSource.clip);
		sound.StopBattleMusic();
		Assert.Same(level, sound.audioSource.clip);
	}

	[Fact]
	public void RotationSpinsItsTargetAboutTheWorldUpAxis()
	{
		var spinner = Object.FindObjectsOfType<Rotation>()[0].TransformToRotate;
		// Tilting 30 degrees about x gives forward a y part. One second must turn it 90 degrees
		// about world up, so (x, y, z) becomes (z, y, -x) with y unchanged, which a turn about the
		// tilted local up would not give.
		spinner.rotation = Quaternion.Euler(30, 0, 0);
		Vector3 before = spinner.forward;
		Scenes.Run(1);
		Assert.Equal(new Vector3(before.z, before.y, -before.x), spinner.forward);
	}
}
