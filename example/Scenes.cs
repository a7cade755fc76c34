// The host's part, in place of the editor's scene files and the engine's player loop: builds scene 0 (main menu) and
// scene 1 (the game) in code with the fields the editor would load, and drives frames and input.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object here is made while Engine.loading is set, so Awake waits until Engine.Load wakes
/// the roots after the build.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// 1/32 s is exact in binary, so Time.time adds up without rounding, and Run(n) for a whole n
	/// gives exactly 32n frames.
	/// </summary>
	public const float Step = 1 / 32f;

	/// <summary>Called after every frame the host drives.</summary>
	public static System.Action AfterFrame;

	/// <summary>Starts the game afresh at the given scene: a 1920x1080 window, full volume, time running.</summary>
	public static void Start(int level)
	{
		// This must be set before LoadLevel, which builds the scene through it.
		Engine.BuildScene = Build;
		// These statics outlive a scene, so a fresh start sets them back itself.
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.fullScreen = false;
		AudioListener.volume = 1;
		Time.timeScale = 1;
		Application.quitRequested = false;
		Application.LoadLevel(level);
	}

	public static void Frame()
	{
		// The callback runs after the frame's timed destroys and input reset, so it sees what the
		// frame left behind.
		Engine.Frame(Step);
		AfterFrame?.Invoke();
	}

	public static void Run(float seconds)
	{
		// Time is counted in steps of 1/32. Run(1) gives 32 frames, Run(0.1) gives four (t = 0,
		// 0.03125, 0.0625, 0.09375) and Run(0) gives none.
		for (float t = 0; t < seconds; t += Step) Frame();
	}

	/// <summary>Presses a button or key for one frame and releases it in the next.</summary>
	public static void Tap(string name)
	{
		// The first frame sees the name held and down, and down clears at that frame's end. The
		// second frame sees it up, with a key-up GUI event, and both clear at that frame's end.
		Input.Press(name);
		Frame();
		Input.Release(name);
		Frame();
	}

	public static void Build(int level)
	{
		// Any level other than 0 builds the game.
		if (level == 0) Menu();
		else Game();
	}

	static void Menu()
	{
		MainCamera();
		var menu = Add<MainMenu>("Menu");
		// Starting state: intro and buttons shown, main menu and options hidden.
		menu.IntroGroup = Group("Intro", true);
		menu.MainMenuCanvasGroup = Group("MainMenu", false);
		menu.MainMenuButtonsGroup = Group("MainMenuButtons", true);
		menu.OptionsGroup = Group("Options", false);
		Options("Menu theme");
	}

	/// <summary>
	/// Prefabs are taken out of the scene, so Load's wake pass skips them and they keep awoken
	/// false. Each clone copies that flag and gets its own Awake from Instantiate.
	/// </summary>
	static void Game()
	{
		var fireball = Obj("Fireball");
		// Layer 9 is the one that Program's Fireball helper reads as enemy fire.
		fireball.layer = 9;
		fireball.AddComponent<Rigidbody>();
		fireball.AddComponent<SphereCollider>();
		var spell = fireball.AddComponent<Fireball>();
		spell.Core = Obj("Core", fireball);
		spell.AliveEffects = new[] { spell.Core.AddComponent<ParticleSystem>() };
		spell.AliveEffects[0].Play();
		spell.DeadSystem = Obj("DeadSystem", fireball);
		spell.DeadSystem.SetActive(false);
		spell.DeadEffects = new[] { spell.DeadSystem.AddComponent<ParticleSystem>() };
		spell.ExplosionLight = spell.DeadSystem.AddComponent<Light>();
		spell.ExplosionLight.intensity = 3;
		// This is called after the children exist, because Prefab recurses only through the
		// children present at the time of the call.
		Engine.Prefab(fireball);
		var gear = Trigger<GrabObject>("Gear").gameObject;
		gear.tag = "Gear";
		Engine.Prefab(gear);
		var scroll = Trigger<ScrollsScript>("Scroll").gameObject;
		Engine.Prefab(scroll);

		// The player and its Start point share z -10, behind the checkpoint at 10 and room 1 at
		// 20.
		var player = Obj("Player", null, -10);
		player.tag = "Player";
		player.layer = 10;
		player.AddComponent<CharacterController>();
		var manager = player.AddComponent<CharacterManager>();
		manager.Health = 100;
		manager.BoltSpeed = 500;
		manager.FireballPrefab = fireball;
		manager.ShieldGameObject = Obj("PlayerShield", player);
		manager.ShieldGameObject.tag = "SkillPlayer";
		manager.ShieldGameObject.AddComponent<Collider>();
		manager.ShieldGameObject.SetActive(false);
		// SpellSpawn sits one unit ahead of the player in local z.
		manager.SpellSpawn = Obj("SpellSpawn", player, 1).transform;
		manager.SpawnPoint = Obj("Start", null, -10).transform;
		var movement = player.AddComponent<CharacterMovement>();
		movement.MovementSpeed = 5;
		movement.JumpSpeed = 8;
		movement.RotationSpeed = 9;
		// The animator is on a child, so AttackClip's EndAttack goes to the behaviours on Player.
		Add<Animator>("PlayerModel", player).gameObject.AddComponent<AttackClip>();
		var focus = Obj("CameraFocus", player);
		focus.transform.localPosition = new Vector3(0, 1.5f, 0);

		var visualCamera = MainCamera().AddComponent<VisualCamera>();
		visualCamera.CameraFocus = focus.transform;
		visualCamera.zOffset = 3;
		visualCamera.height = 1;

		// The boss sits at z 35, and its spell spawn is one unit lower in local z, toward the
		// player's side.
		var boss = Obj("Boss", null, 35);
		boss.tag = "Enemy";
		boss.AddComponent<Collider>();
		var bossAI = boss.AddComponent<EnemyIA>();
		bossAI.FireballPrefab = fireball;
		bossAI.SpellSpawn = Obj("BossSpellSpawn", boss, -1).transform;
		bossAI.BoltSpeed = 300;
		bossAI.MinRate = 1;
		bossAI.MaxRate = 2;
		var bossStats = boss.AddComponent<BossStats>();
		bossStats.Health = 20;
		Add<Animator>("BossModel", boss).gameObject.AddComponent<AttackClip>();
		bossStats.Shield = Obj("Shield", boss);
		bossStats.Shield.tag = "SkillEnemy";
		bossStats.Shield.AddComponent<Collider>();
		bossStats.Shield.SetActive(false);
		var shieldTrigger = Trigger<ShieldTrigger>("ShieldSensor", boss);
		shieldTrigger.shieldGObj = bossStats.Shield;
		shieldTrigger.Duration = 2;
		Trigger<EnemyDetectSensor>("BossSensor", boss);

		var gui = Add<GUIManager>("HUD");
		gui.HealthSliderComponent = Add<Slider>("HealthSlider");
		gui.HealthSliderComponent.value = 1;
		gui.ShieldSliderComponent = Add<Slider>("ShieldSlider");
		gui.ShieldSliderComponent.value = 1;
		gui.DialogBoxComponent = Add<DialogBox>("DialogBox");
		gui.DialogBoxComponent.SliderComponent = Add<Slider>("DialogSlider");
		gui.DialogBoxComponent.TextComponent = Add<Text>("DialogText");
		gui.DialogBoxComponent.IconComponent = Add<Image>("DialogIcon");
		// The sprite names, player and wizard, are what Program prints for DialogIcon.
		gui.DialogBoxComponent.CharactersIcons = new[] { new Sprite { name = "player" }, new Sprite { name = "wizard" } };
		gui.AdviceTextComponent = Add<AdviceText>("Advice");
		gui.AdviceTextComponent.TextComponent = Add<Text>("AdviceText");
		gui.AdviceTextComponent.CanvasGroupComponent = gui.AdviceTextComponent.gameObject.AddComponent<CanvasGroup>();
		gui.EnemyHealthBarComponent = Add<EnemyHealthBar>("EnemyHealthBar");
		gui.EnemyHealthBarComponent.CanvasGroupComponent = Group("EnemyHealthBarGroup", false);
		gui.EnemyHealthBarComponent.EnemyHealthSlider = Add<Slider>("EnemyHealthSlider");
		gui.EnemyHealthBarComponent.EnemyHealthSlider.value = 1;
		gui.EnemyHealthBarComponent.BossEnemyStats = bossStats;
		var thirdRoomText = Add<Text>("ThirdRoomText");

		// End sits at z 110, the last stop of Program's walk.
		var end = Trigger<EndGame>("End", null, 110);
		end.CreditsGroup = Group("Credits", false);
		var gameMenu = Add<GameMenu>("GameMenu");
		gameMenu.GameMenuCanvasGroup = Group("GameMenuGroup", false);
		gameMenu.GameMenuButtonsGroup = Group("GameMenuButtons", true);
		gameMenu.OptionsGroup = Group("GameOptions", false);
		// Scene 1 gets its own SoundController and OptionsMenu, since loading removed scene 0's
		// roots.
		var options = Options("Level theme");
		options.GearImage = Add<Image>("GearImage");
		options.GearPrefab = gear;
		// Find works during the build because these objects are active. It must come after
		// Options, which creates SoundController.
		GameObject.Find("SoundController").GetComponent<SoundController>().BattleMusic = new AudioClip { name = "Battle theme" };

		var respawn = Add<SpawnController>("SpawnController");
		respawn.Player = player;
		respawn.PlayerRespawnAfter = 3;
		Trigger<SpawnPointSensor>("Checkpoint", null, 10);
		var lava = Trigger<LavaScript>("Lava").gameObject.AddComponent<LavaAnimation>();
		lava.Lava1 = Add<MeshRenderer>("Lava1", lava.gameObject).transform;
		// Lava1 is offset one unit in x from Lava2, which stays at the lava object's origin.
		lava.Lava1.position = new Vector3(-1, 0, 0);
		lava.Lava2 = Add<MeshRenderer>("Lava2", lava.gameObject).transform;
		var spinner = Add<Rotation>("Spinner", null, -5);
		spinner.TransformToRotate = spinner.transform;
		spinner.speedRotation = 90;
		Trigger<OpenDoor>("Door", null, -5);
		Trigger<InteractWithObject>("Lever", null, -5);

		// The rooms are built active so their children can be made under them, and they are
		// switched off further down.
		var room2 = Obj("Room2", null, 50);
		var room3 = Obj("Room3", null, 80);
		var room1 = Trigger<Stanza1>("Room1", null, 20);
		room1.Door = Add<Animator>("Room1Door", room1.gameObject, 20).gameObject;
		room1.Stanza2 = room2;
		room1.bossStats = bossStats;

		Trigger<Stanza2>("Room2Trigger", room2).DoorAnimator = Add<Animator>("Room2Door", room2, 20);
		var gears = Trigger<GearsScript>("Gears", room2, 10);
		gears.Stanza3 = room3;
		gears.GearAdded = Obj("GearAdded", gears.gameObject);
		gears.GearAdded.SetActive(false);
		gears.BridgeAnimator = Add<Animator>("Bridge", room2, 15);
		// Room2 is deactivated after its children exist. GameObject.Find skips it until something
		// sets it active, which Program's loop waits for.
		room2.SetActive(false);

		var stanza3 = room3.AddComponent<Stanza3>();
		stanza3.Door = Add<Animator>("Room3Door", room3, 20);
		stanza3.ThirdRoomText = thirdRoomText;
		for (int i = 0; i < 7; i++)
		{
			var sphere = Obj("Sphere" + i, room3, 10);
			// The spheres spread in x as 2i - 6, giving -6, -4, ..., 6 for i = 0 to 6. Each sits
			// one unit up and keeps Obj's z of 10.
			sphere.transform.localPosition = new Vector3(2 * i - 6, 1, 10);
			sphere.tag = "Enemy";
			sphere.AddComponent<MeshRenderer>();
			sphere.AddComponent<Halo>();
			sphere.AddComponent<SphereCollider>();
			var sphereAI = sphere.AddComponent<SphereEnemyIA>();
			sphereAI.FireballPrefab = fireball;
			sphereAI.SpellSpawn = sphere.transform;
			sphereAI.BoltSpeed = 200;
			sphereAI.MinRate = 2;
			sphereAI.MaxRate = 4;
			var sphereStats = sphere.AddComponent<SphereEnemyStats>();
			sphereStats.Health = 5;
			sphereStats.ScrollPrefab = scroll;
			sphereStats.Explosion = sphere.AddComponent<ParticleSystem>();
			Trigger<SphereEnemyDetectSensor>("SphereSensor" + i, sphere);
		}
		room3.SetActive(false);
	}

	static GameObject MainCamera()
	{
		var camera = Obj("Main Camera");
		// Camera.main looks for this tag on an enabled camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AspectUtility>();
		return camera;
	}

	/// <summary>The options panel: its slider and toggle call the game's handlers when they change, as wired in the editor.</summary>
	static OptionsMenu Options(string music)
	{
		// Each options panel gets its own SoundController. Both listeners below ignore the value
		// passed in and call their handler with no argument.
		var sound = Add<SoundController>("SoundController");
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.audioSource.clip = new AudioClip { name = music };
		var options = Add<OptionsMenu>("OptionsMenu");
		options.VolumeSlider = Add<Slider>("VolumeSlider");
		options.VolumeSlider.onValueChanged.AddListener(value => sound.ChangeVolumeValue());
		options.FullscreenToggle = Add<Toggle>("FullscreenToggle");
		options.FullscreenToggle.onValueChanged.AddListener(value => options.SwitchFullscreenToggle());
		return options;
	}

	static GameObject Obj(string name, GameObject parent = null, float z = 0)
	{
		var gameObject = new GameObject(name);
		// A null parent makes a root object, the kind that Engine.Load removes on the next load.
		gameObject.transform.SetParent(parent?.transform);
		gameObject.transform.localPosition = new Vector3(0, 0, z);
		return gameObject;
	}

	static T Add<T>(string name, GameObject parent = null, float z = 0) where T : Component
	{
		return Obj(name, parent, z).AddComponent<T>();
	}

	static T Trigger<T>(string name, GameObject parent = null, float z = 0) where T : Component
	{
		var gameObject = Obj(name, parent, z);
		// Engine.Contact reads each side's Collider and skips the contact if either one is
		// disabled. An object with no Collider would make it throw.
		gameObject.AddComponent<Collider>();
		return gameObject.AddComponent<T>();
	}

	static CanvasGroup Group(string name, bool shown)
	{
		var group = Add<CanvasGroup>(name);
		// Starting visibility is set through GameMenu.EnableCanvasGroup rather than by setting
		// fields here.
		GameMenu.EnableCanvasGroup(group, shown);
		return group;
	}
}

/// <summary>The attack clips' animation event: EndAttack reaches the character a second after the "Attack" trigger.</summary>
public class AttackClip : MonoBehaviour
{
	/// <summary>
	/// The number of the animator's triggers already scanned, so that each trigger is seen only
	/// once.
	/// </summary>
	int seen;
	/// <summary>
	/// The time when EndAttack is due; -1 means none is pending.
	/// </summary>
	float end = -1;

	void Update()
	{
		var triggers = GetComponent<Animator>().triggers;
		// Another Attack inside the second moves the end later. Example: an Attack at t = 2.0 sets
		// end to 3.0, and EndAttack goes out in the first Update with Time.time at least 3.0.
		for (; seen < triggers.Count; seen++)
			if (triggers[seen] == "Attack") end = Time.time + 1;
		if (end >= 0 && Time.time >= end)
		{
			end = -1;
			// SendMessage reaches every MonoBehaviour on the parent, so the Animator has to sit on
			// a child object, as Scenes builds it.
			transform.parent.gameObject.SendMessage("EndAttack");
		}
	}
}
