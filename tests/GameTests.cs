/*
 * Each fact registers the example's scenes, loads one, runs a first frame so that every
 * behaviour's Start has run, and then drives the stub engine by hand with input presses, axis
 * values and Engine.Run. It then asserts on positions, velocities, sliders and console text. The
 * engine's objects, input and frame count are static and shared, so parallel runs are turned off.
 * Each load clears the objects and the input, but the frame count keeps growing from test to test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays it as a player would.
public class GameTests
{
	/// <summary>
	/// The first frame runs every Start before Find, so values set there, such as slider limits,
	/// are already in place; Find gives the first active match in creation order.
	/// </summary>
	static T Load<T>(int scene = 1)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame();
		return Engine.Find<T>();
	}

	/// <summary>
	/// Debug.Log writes to the console, so a fresh writer catches only what the test prints after
	/// this call.
	/// </summary>
	static StringWriter Log()
	{
		var log = new StringWriter();
		System.Console.SetOut(log);
		return log;
	}

	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());

	/// <summary>
	/// This undoes the stub's ScreenToWorldPoint, so the forward ray starts one unit before the
	/// point and runs into a box centred on it.
	/// </summary>
	static void Point(Vector3 at) => Input.mousePosition = at - Camera.main.transform.position - Vector3.forward;

	static void Click(Vector3 at)
	{
		Point(at);
		Input.Press("Fire1");
		Engine.Frame();
		Input.Release("Fire1");
	}

	/// <summary>
	/// This gives the change in vertical speed over one frame with Jump down; a negative value
	/// means that frame added no lift and gravity alone acted.
	/// </summary>
	static float Jump(Rigidbody body)
	{
		float before = body.velocity.y;
		Input.Press("Jump");
		Engine.Frame();
		return body.velocity.y - before;
	}

	/// <summary>
	/// The first click comes while page 1 narrates and changes nothing. After page 1's 1 s, a click
	/// turns to page 2, whose 1.5 s narration keeps skip disabled, and the click after that builds
	/// the level.
	/// </summary>
	[Fact]
	public void StoryPagesPlayInTurnAndTheLastLoadsTheLevel()
	{
		var story = Load<SkipPage>(0);
		Assert.True(story.scenes[0].enabled && story.sources[0].isPlaying);
		story.skip.Click();
		Assert.True(story.scenes[0].enabled && !story.scenes[1].enabled);
		Engine.Run(story.sources[0].length);
		story.skip.Click();
		Assert.True(!story.scenes[0].enabled && story.scenes[1].enabled && story.sources[1].isPlaying && !story.skip.interactable);
		Engine.Run(story.sources[1].length);
		story.skip.Click();
		Assert.NotNull(Engine.Find<CharacterManager>());
	}

	/// <summary>
	/// Load runs 1 frame, Run(4.9) runs 245 and Run(0.2) runs 10, so movement is first measured on
	/// frame 257, at 5.14 s. Run(5.5) brings the count to frame 532, at 10.64 s.
	/// </summary>
	[Fact]
	public void WaveMovesAfterFiveSecondsAndTheHeroGoesInOnceAt10_5()
	{
		var game = Load<GameManager>();
		Transform wall = game.firstWave.wall.transform, incline = game.firstWave.inclined.transform;
		Vector3 wallAt = wall.position, inclineAt = incline.position;
		Engine.Run(4.9f);
		Assert.True(wallAt.Equals(wall.position) && inclineAt.Equals(incline.position));
		Engine.Run(0.2f);
		(wallAt, inclineAt) = (wall.position, incline.position);
		Engine.Frame();
		Near(wallAt + Vector3.down * game.firstWave.speedWall, wall.position);
		Near(inclineAt + Vector3.up * game.firstWave.inclinedSpeed, incline.position);
		Assert.True(game.characterManager.isPlatform && !game.clip.isPlaying);
		Engine.Run(5.5f);
		Assert.True(game.clip.isPlaying);
		Assert.False(game.characterManager.isPlatform);
		Engine.Run(2);
		Assert.Equal(new[] { "Go" }, game.characterManager.playerAnim.triggers);
	}

	/// <summary>
	/// Each 0.2 s is 10 frames, which is 1 unit at speed 5. As shooter the hero gains +z whatever
	/// the axis, while the axis moves it along x, with right going toward -x.
	/// </summary>
	[Fact]
	public void HeroWalksOnlyRightOnPlatformsAndAlwaysRunsAsShooter()
	{
		var hero = Load<CharacterManager>();
		var start = hero.transform.position;
		Input.SetAxis("Horizontal", -1);
		Engine.Run(0.2f);
		Assert.Equal(start, hero.transform.position);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.2f);
		Near(start + new Vector3(0, 0, 1), hero.transform.position);
		hero.isPlatform = false;
		Engine.Run(0.2f);
		Near(start + new Vector3(-1, 0, 2), hero.transform.position);
		Input.SetAxis("Horizontal", -1);
		Engine.Run(0.2f);
		Near(start + new Vector3(0, 0, 3), hero.transform.position);
	}

	[Fact]
	public void JumpAndDoubleJumpComeBackOnLanding()
	{
		var body = Load<CharacterManager>().GetComponent<Rigidbody>();
		Assert.Equal(6, Jump(body), 3);
		Engine.Run(0.1f);
		Assert.True(Jump(body) > 5);
		Engine.Run(0.1f);
		// A third press in the air adds no lift.
		Assert.True(Jump(body) < 0);
		Engine.Run(4);
		Assert.Equal(6, Jump(body), 3);
		Engine.Run(0.1f);
		Assert.True(Jump(body) > 5);
		// Ground on another layer gives nothing back.
		Engine.objects.Find(o => o.name == "Ground").layer = 0;
		Engine.Run(4);
		Assert.True(Jump(body) <= 0);
	}

	/// <summary>
	/// At 3 units ahead, the enemy is inside the explosion's radius of 8. After the 55 frames of
	/// Run(1.1), the bar reads 1.1, so it refills at 1 per second from empty, and the single
	/// trigger shows that no second blast came.
	/// </summary>
	[Fact]
	public void FullChargeBlastsEnemiesAwayAndThenRecharges()
	{
		var hero = Load<CharacterManager>();
		var enemy = Engine.Find<EnemyController>();
		Assert.Equal(hero.specialMoveTimeLimit, hero.specialSlider.maxValue);
		enemy.transform.position = new Vector3(0, 2, 3);
		Input.Press("Fire2");
		Engine.Frame();
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.Equal(Vector3.zero, hero.GetComponent<Rigidbody>().velocity);
		Assert.Equal(new[] { "Active" }, hero.effectAnim.triggers);
		Engine.Run(1.1f);
		Assert.DoesNotContain(enemy.gameObject, Engine.objects);
		Assert.Single(hero.effectAnim.triggers);
		Assert.Equal(1.1f, hero.specialSlider.value, 3);
	}

	[Fact]
	public void EnemyTouchCostsOneLifeAndDeathIsLogged()
	{
		var hero = Load<CharacterManager>();
		var enemy = Engine.Find<EnemyController>().gameObject;
		Assert.True(hero.lifeSlider.value == hero.lifeValue && hero.lifeSlider.maxValue == hero.lifeValue);
		// The two boxes overlap, and the enemy's trigger sends OnTriggerEnter to both objects.
		enemy.transform.position = hero.transform.position;
		Engine.Frame();
		Assert.Equal(hero.lifeValue - 1, hero.lifeCount);
		Assert.Equal(hero.lifeCount, hero.lifeSlider.value);
		Assert.DoesNotContain(enemy, Engine.objects);
		var log = Log();
		hero.lifeCount = -1;
		Engine.Frame();
		Assert.Equal("Sei Morto", log.ToString().Trim());
		// And after a fall below -30.
		log = Log();
		hero.lifeCount = 0;
		Engine.objects.Find(o => o.name == "Ground").SetActive(false);
		// Falling from y 0.5, at 0.02 s per step, the hero passes -30 near frame 124, about 2.5 s,
		// so the log is still empty after 2 s and holds the message after 3 s.
		Engine.Run(2);
		Assert.Equal("", log.ToString());
		Engine.Run(1);
		Assert.Contains("Sei Morto", log.ToString());
	}

	[Fact]
	public void ZonesSwitchToShooterAndBackToPlatform()
	{
		var hero = Load<CharacterManager>();
		Input.SetAxis("Horizontal", 1);
		// At 5 units per second the hero passes the zone at z 4 within 1 s, and 1.5 s more carry
		// it to about z 12.5, through the second zone.
		Engine.Run(1);
		Assert.False(hero.isPlatform);
		Assert.Same(hero.shooterCamera, Camera.main);
		Input.SetAxis("Horizontal", 0);
		Engine.Run(1.5f);
		Assert.True(hero.isPlatform);
		Assert.Same(hero.platformCamera, Camera.main);
		Assert.False(hero.shooterCamera.gameObject.activeSelf);
	}

	[Fact]
	public void TouchesFromOtherLayersAndClicksAwayDoNothing()
	{
		var hero = Load<CharacterManager>();
		var enemy = Engine.Find<EnemyController>().gameObject;
		enemy.layer = 0;
		enemy.transform.position = hero.transform.position;
		hero.gameObject.layer = 0;
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.Equal(hero.lifeValue, hero.lifeCount);
		Assert.Same(hero.platformCamera, Camera.main);
		var log = Log();
		for (int i = 0; i < 3; i++)
			Click(enemy.transform.position + Vector3.up * 2);
		Assert.Contains(enemy, Engine.objects);
		Assert.False(Engine.Find<TestTarget>().flag);
		Assert.Equal("", log.ToString());
	}

	[Fact]
	public void EnoughClicksOnTheEnemyBlastAndRemoveIt()
	{
		var enemy = Load<EnemyController>();
		// With maxHit 3, two clicks leave the enemy in place; the third removes it at the end of
		// that frame and pushes its body upward.
		for (int i = 1; i < enemy.maxHit; i++)
			Click(enemy.transform.position);
		Assert.Contains(enemy.gameObject, Engine.objects);
		Click(enemy.transform.position);
		Assert.DoesNotContain(enemy.gameObject, Engine.objects);
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.y > 0);
	}

	[Fact]
	public void EnemyWaitsFiveSecondsThenFliesItsWayAtMostAtItsSpeedLimit()
	{
		var flight = Load<MouseMovement>();
		var body = flight.m_Rigidbody;
		var start = body.transform.position;
		Assert.InRange(flight.impulseTimerLimit, 2, 6);
		flight.impulseTimerLimit = 100;
		// The body stays at its start through frame 246, 4.92 s. It then gains speed along
		// movingDirection, which is -z, and after 4 s more it moves at exactly speedLimit.
		Engine.Run(4.9f);
		Assert.Equal(start, body.transform.position);
		Engine.Run(0.2f);
		Assert.True(body.velocity.z < 0);
		Engine.Run(4);
		Near(Vector3.forward * -flight.speedLimit, body.velocity);
	}

	[Fact]
	public void RandomImpulsesNeverPushTheEnemyBack()
	{
		var flight = Load<MouseMovement>();
		flight.movingDirection = Vector3.zero;
		// With no direction set, only the random impulses move the body; one period past the 5 s
		// wait gives at least one.
		Engine.Run(5.1f + flight.impulseTimerLimit);
		Assert.NotEqual(Vector3.zero, flight.m_Rigidbody.velocity);
		Assert.True(flight.m_Rigidbody.velocity.z >= 0);
	}

	[Fact]
	public void CursorIsItsTextureWithTheHotspotAtItsCentre()
	{
		var mouse = Load<MouseController>();
		Assert.Same(mouse.cursorTexture, Cursor.texture);
		// This is half of the 32 by 32 texture.
		Assert.Equal(new Vector2(16, 16), Cursor.hotspot);
	}

	[Fact]
	public void LeftMouseHeldOverTheTargetLogsOnce()
	{
		var target = Load<TestTarget>();
		var log = Log();
		Point(target.transform.position);
		Input.Press("Fire1");
		// Five frames of holding Fire1 over the target still log a single line.
		Engine.Run(0.1f);
		Assert.True(target.flag);
		Assert.Equal("eccomi", log.ToString().Trim());
	}
}
