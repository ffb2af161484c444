// The start: does the engine's part with the two scenes built in code. It plays the story, then the
// level for 13 seconds with a jump and clicks on the enemy, printing what the player sees.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static void Main()
	{
		// This must come first, because LoadScene(0) runs Engine.scenes[0], the Story builder.
		Scenes.Register();
		SceneManager.LoadScene(0);
		// Only Level builds a CharacterManager, so the loop ends after the skip click that loads
		// it; each click waits until the button turns interactable.
		while (Engine.Find<CharacterManager>() == null)
		{
			Engine.Frame();
			var story = Engine.Find<SkipPage>();
			if (story.skip.interactable)
			{
				Print(Time.time, "narration over, skip clicked");
				story.skip.Click();
			}
		}

		var hero = Engine.Find<CharacterManager>();
		var enemy = Engine.Find<EnemyController>().gameObject;
		var wall = Engine.Find<BoxManager>().wall.transform;
		// 650 frames of 0.02 s make 13 s. Here time counts from the level's start, while Time.time
		// also holds the story's frames, because loading does not reset frameCount.
		for (int frame = 1; frame <= 650; frame++)
		{
			float time = frame * Time.deltaTime;
			// Right is held for frames 100 to 119, which is 0.4 s starting at 2.00 s.
			Input.SetAxis("Horizontal", frame >= 100 && frame < 120 ? 1 : 0);
			if (frame == 150)
			{
				Input.Press("Jump");
				Print(time, "jump");
			}
			// This runs every 0.5 s from 6 s while the enemy remains. Destroy drops it from
			// Engine.objects, but the held reference stays usable for the check.
			if (frame >= 300 && frame % 25 == 0 && Engine.objects.Contains(enemy))
			{
				// ScreenToWorldPoint adds the camera position back, so the forward ray starts one
				// unit before the enemy. For example, an enemy at (0, 3, 20) and a camera at (-10,
				// 1, 0) give a mouse position of (10, 2, 19) and a ray origin of (0, 3, 19).
				Input.mousePosition = enemy.transform.position - Camera.main.transform.position - Vector3.forward;
				Input.Press("Fire1");
				Print(time, "click on the enemy");
			}
			Engine.Frame();
			// Releasing after the frame keeps GetButtonDown true for that one frame only.
			Input.Release("Jump");
			Input.Release("Fire1");
			if (frame % 25 == 0)
				Print(time, $"hero at {hero.transform.position} ({(hero.isPlatform ? "platform" : "running")}, {Camera.main.name}), life {hero.lifeSlider.value}, "
					+ $"wall at y {wall.position.y:0.00}, enemy {(Engine.objects.Contains(enemy) ? "at " + enemy.transform.position : "gone")}");
		}
	}

	static void Print(float time, string what) => System.Console.WriteLine($"{time,5:0.00} s: {what}");
}

public static class Scenes
{
	/// <summary>
	/// Each array index is the number LoadScene takes: 0 is Story and 1 is Level.
	/// </summary>
	public static void Register() => Engine.scenes = new System.Action[] { Story, Level };

	/// <summary>
	/// The new GameObject adds itself to Engine.objects, and the component takes the object's name,
	/// which Print shows for the camera.
	/// </summary>
	static T Add<T>(string name, Vector3 position = default, int layer = 0) where T : Component, new()
	{
		var item = new GameObject(name) { layer = layer };
		item.transform.position = position;
		return item.AddComponent<T>();
	}

	// Scene 0: two pages, each an image and its narration, and the skip button.
	static void Story()
	{
		var story = Add<SkipPage>("Story");
		story.scenes = new Image[2];
		story.sources = new AudioSource[2];
		for (int i = 0; i < 2; i++)
		{
			story.scenes[i] = Add<Image>("Page " + (i + 1));
			story.scenes[i].enabled = false;
			story.sources[i] = Add<AudioSource>("Narration " + (i + 1));
			story.sources[i].length = 1 + i * 0.5f;
		}
		story.skip = Add<Button>("Skip");
		story.skip.onClick.AddListener(() => story.changeScene(1));
	}

	// Scene 1: the level.
	static void Level()
	{
		// The ground's top is at y 0, so the 1-unit hero box centred at y 0.5 starts resting on
		// it. The ground spans x -20 to 20 and z -50 to 150.
		Add<Collider>("Ground", new Vector3(0, -0.5f, 50), 9).size = new Vector3(40, 1, 200);

		var hero = Add<CharacterManager>("Hero", new Vector3(0, 0.5f, 0), 10);
		// These names must match the fields exactly; otherwise GetField returns null and Set
		// throws.
		Engine.Set(hero, "speed", 5f);
		Engine.Set(hero, "jumpSpeed", 300f);
		hero.explosion = new ExplosionParams { force = 500, radius = 8 };
		hero.multiplier = 1;
		hero.specialMoveTimeLimit = 5;
		hero.lifeValue = 3;
		hero.gameObject.AddComponent<Rigidbody>();
		hero.gameObject.AddComponent<Collider>();
		hero.specialSlider = Add<Slider>("Special bar");
		hero.lifeSlider = Add<Slider>("Life bar");
		hero.platformCamera = Add<Camera>("Platform camera", new Vector3(-10, 1, 0));
		hero.shooterCamera = Add<Camera>("Shooter camera", new Vector3(0, 2, -5));
		// Camera.main is the first active camera, so the platform camera starts as the main one.
		hero.shooterCamera.gameObject.SetActive(false);
		hero.effectAnim = Add<Animator>("Blast effect");
		hero.playerAnim = hero.gameObject.AddComponent<Animator>();

		var wave = Add<BoxManager>("First wave");
		wave.wall = new GameObject("Wall");
		wave.wall.transform.position = new Vector3(0, 10, 30);
		wave.inclined = new GameObject("Incline");
		wave.speedWall = 0.02f;
		wave.inclinedSpeed = 0.01f;

		var game = Add<GameManager>("Game manager");
		game.firstWave = wave;
		game.characterManager = hero;
		game.clip = Add<AudioSource>("Go clip");
		game.clip.length = 1;

		Zone(new Vector3(0, 1, 4), hero.SwitchToShooter);
		Zone(new Vector3(0, 1, 12), game.ChangeToPlatform);

		var enemy = Add<EnemyController>("Enemy", new Vector3(0, 3, 20), 8);
		enemy.maxHit = 3;
		enemy.explosion = new ExplosionParams { force = 300, radius = 5 };
		enemy.multiplier = 1;
		var flight = enemy.gameObject.AddComponent<MouseMovement>();
		flight.m_MovePower = 2;
		flight.speedLimit = 3;
		flight.movingDirection = Vector3.forward * -1;
		flight.impulseForce = 2;
		// Without gravity, and with a trigger collider that the landing step skips, the enemy
		// neither falls nor lands on the ground.
		enemy.gameObject.AddComponent<Rigidbody>().useGravity = false;
		enemy.gameObject.AddComponent<Collider>().isTrigger = true;

		Add<Collider>("Test target", new Vector3(5, 1, 6)).gameObject.AddComponent<TestTarget>();
		Add<MouseController>("Mouse").cursorTexture = new Texture2D(32, 32);
	}

	// A trigger zone across the track.
	static void Zone(Vector3 position, System.Action action)
	{
		// The 20 by 10 by 1 trigger spans the track, so a body moving along z overlaps it, and
		// both objects get OnTriggerEnter.
		var zone = Add<GameTrigger>("Zone", position);
		zone.triggerAction = new UnityEvent();
		zone.triggerAction.AddListener(action);
		var box = zone.gameObject.AddComponent<Collider>();
		box.size = new Vector3(20, 10, 1);
		box.isTrigger = true;
	}
}
