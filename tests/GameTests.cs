using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays it as a player would.
public class GameTests
{
	static T Load<T>(int scene = 1)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame();
		return Engine.Find<T>();
	}

	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());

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
}
