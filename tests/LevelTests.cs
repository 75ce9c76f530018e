/*
 * Drives in-game behaviour through scripted input and checks the results on game state, recorded
 * output lines and the shown screen. Each test loads a level with Level, then hands Run a sequence
 * of commands such as swipe, hit, wait, click and back, and asserts on Output lines like "sound
 * ..." or "particles ...", on fields of the Game component and on which objects are Active. Order
 * and waits matter: losing a life, showing the end menu, saving and loading scenes only show up
 * once enough simulated time has passed after the triggering command.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : PlayerTest
{
	/// <summary>
	/// A swipe that counts as a throw. Going by the refused cases below, the numbers are start
	/// point, end point and duration in seconds: 400 px upward over 0.2 s.
	/// </summary>
	const string Throw = "swipe 400 100 400 500 0.2";

	static Game Game { get { return Get<Game>("Game"); } }
	/// <summary>
	/// Takes the last object named Ball, so once several balls exist the checks see the most recent
	/// one.
	/// </summary>
	static GameObject NewestBall { get { return Engine.Objects.Last(o => o.name == "Ball"); } }

	[Fact]
	public void SwipeThrowsTheBall()
	{
		Level(1);
		Run(Throw);
		Assert.Contains("sound ThrowSound", Output);
		Assert.True(Object.FindObjectsOfType<Flummi>().Single().thrown);
		Assert.True(Engine.Objects.First(o => o.name == "Ball").rigidbody.velocity.z > 55);
	}

	[Fact]
	public void TooQuickTooWeakAndTooFastSwipesAreRefused()
	{
		Level(1);
		// Refused in turn: zero duration, a 10 px swipe, and 1100 px in 0.02 s. None may play the
		// throw sound and the ball stays kinematic, yet a normal Throw afterwards still works.
		Run("swipe 400 100 400 500 0", "swipe 400 100 400 110 0.2", "swipe 400 100 400 1200 0.02");
		Assert.DoesNotContain("sound ThrowSound", Output);
		Assert.True(NewestBall.rigidbody.isKinematic);
		Run(Throw);
		Assert.Contains("sound ThrowSound", Output);
	}

	[Fact]
	public void ScoreAfterATouchAndCleanShotWithItsLife()
	{
		Level(1);
		// A floor bounce before the basket scores 1 but leaves lives at 3, and the second Basket
		// hit adds nothing. The next throw goes straight in, a clean shot, so it scores, raises
		// lives from 3 to 4 and plays the swish sound.
		Run(Throw, "hit Floor", "hit Basket", "hit Basket");
		Assert.Equal(1, Game.score);
		Assert.Contains("sound ScoreSound", Output);
		Assert.Equal(3, Game.lives);
		Run("wait 1", Throw, "hit Basket");
		Assert.Equal(2, Game.score);
		Assert.Equal(4, Game.lives);
		Assert.Contains("sound SwishSound", Output);
		// Language lines are key=value; the shown text must equal the value of some line whose key
		// starts with Swish.
		Assert.Contains(Get<TextMesh>("GameText").text, File.ReadAllLines("Languages/en.txt").Where(l => l.StartsWith("Swish")).Select(l => l.Split('=')[1]));
	}

	[Fact]
	public void CleanShotAtZeroLivesSaysSaved()
	{
		Level(1);
		Game.lives = 1;
		// The first throw misses and takes the last life. The second ball is still out, so the end
		// menu must not open yet, and a clean basket with it shows Saved! and gives one life back.
		Run(Throw, "hit Floor", "wait 0.6", Throw, "wait 3.5");
		Assert.Equal(0, Game.lives);
		Assert.False(Active("EndMenu"));
		Run("hit Basket");
		Assert.Equal("Saved!", Get<TextMesh>("GameText").text);
		Assert.Equal(1, Game.lives);
	}

	[Fact]
	public void MissCostsALifeCollisionsSparkAndNoLivesEndTheGame()
	{
		Level(1);
		Run(Throw, "hit Rim");
		Assert.Contains("sound CollideBasketSound", Output);
		Assert.Contains(Output, l => l.StartsWith("particles Sparks at"));
		// Four seconds after a rim hit with no score, the throw counts as a miss: 3 lives drop to
		// 2.
		Run("wait 4");
		Assert.Equal(2, Game.lives);
		Run(Throw, "hit Floor");
		Assert.Contains("sound CollideSound", Output);
		Game.lives = 1;
		Run("wait 4.5");
		Assert.True(Active("EndMenu"));
		Assert.Contains("sound GameOverSound", Output);
	}

	[Fact]
	public void GameOverWithANewBestSavesItAfterASecond()
	{
		Level(1);
		// One point, then ending the game, beats the stored best of 0, so fireworks, the highscore
		// sound and the new-best texts appear.
		Run(Throw, "hit Basket", "wait 1", "click Game EndGameButton", "wait 1.5");
		Assert.Contains("particles FireWorks on", Output);
		Assert.Contains("sound HighscoreSound", Output);
		var screen = Shown();
		Assert.Contains("text NewHighscoreText: New highscore!", screen);
		Assert.Contains("text ScoreShow: 1", screen);
		Assert.Contains("text Best: 1", screen);
		// Saving waits for Restart: saved flips after 0.8 s while the score still reads 1, and the
		// score is cleared one second later.
		Assert.False(Game.saved);
		Run("click Game Restart", "wait 0.8");
		Assert.True(Game.saved);
		Assert.Equal(1, Game.score);
		Run("wait 1");
		Assert.Equal(0, Game.score);
		Start();
		// After a fresh Start the menu lists the level-1 best as 1, so the saved value survives.
		Assert.Contains("text Best1: 1", Shown());
	}

	[Fact]
	public void GameOverWithoutANewBestAndDoublePoints()
	{
		Level(1);
		Run("click Game EndGameButton", "wait 1");
		Assert.DoesNotContain("sound HighscoreSound", Output);
		// With no new best, the shown text must be the value of a language line whose key starts
		// with NoHighscore.
		Assert.StartsWith("NoHighscore", File.ReadAllLines("Languages/en.txt").First(l => l.EndsWith("=" + Get<UnityEngine.UI.Text>("HighscoreText").text)));
		Game.score = 3;
		// Doubling takes the score from 3 to 6.
		Run("click Game DoublePoints");
		Assert.Equal(6, Game.score);
		Run("click Game MainMenu", "wait 1");
		// Main menu loads scene 0 after the one-second wait.
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackPausesAndResumesAndMenusReturnToPause()
	{
		Level(1);
		// Back pauses the game and opens the pause menu; throws are ignored while paused, and a
		// second back resumes.
		Run("back", "wait 1");
		Assert.True(Util.Pause && Active("PauseMenu"));
		Run(Throw);
		Assert.DoesNotContain("sound ThrowSound", Output);
		Run("back", "wait 1");
		Assert.False(Util.Pause || Active("PauseMenu"));
		// Back from the options or yes/no menu, opened over the pause menu, returns to the pause
		// menu instead of resuming.
		Run("back", "wait 1", "click Saver SetMenuActive OptionsMenu", "click OptionsMenu TurnOn", "click PauseMenu TurnOff", "wait 1");
		Get<SaveLoad>("Saver").MusicVolume = 30;
		Run("back", "wait 1");
		Assert.True(Active("PauseMenu") && !Active("OptionsMenu"));
		Run("click Saver SetMenuActive YesNoMenu", "click YesNoMenu TurnOn", "click PauseMenu TurnOff", "wait 1", "back", "wait 1");
		Assert.True(Active("PauseMenu") && !Active("YesNoMenu"));
		Run("click Game EndGameButton", "wait 1.5");
		Assert.True(Active("EndMenu") && !Active("PauseMenu"));
		Start();
		// The volume set during play must still be 30 after the game is ended and the menu started
		// again.
		Assert.Equal(30, Get<SaveLoad>("Saver").MusicVolume);
	}

	[Fact]
	public void Level2FourInARowFadeABucketAndTheOtherBringsItBack()
	{
		Level(2);
		// Five floor-touched scores in a row into bucket switch off its collider and BucketFloor1.
		// One score into basket2 then brings both back and resets TimesInRow to 0.
		for (int i = 0; i < 5; i++) Run(Throw, "hit Floor", "hit bucket", "wait 1");
		Assert.False(Get<MeshCollider>("bucket").enabled);
		Assert.False(Active("BucketFloor1"));
		Run(Throw, "hit Floor", "hit basket2", "wait 1.5");
		Assert.True(Get<MeshCollider>("bucket").enabled);
		Assert.True(Active("BucketFloor1"));
		Assert.Equal(0, Get<Level2>("Level2").TimesInRow);
	}

	[Fact]
	public void Level2CountStartsAgainAfterTheOtherBucket()
	{
		Level(2);
		// The basket2 score in the middle restarts the run, so bucket never gets enough hits in a
		// row to be switched off.
		foreach (string bucket in new[] { "bucket", "bucket", "bucket", "basket2", "bucket" })
			Run(Throw, "hit Floor", "hit " + bucket, "wait 1");
		Assert.True(Get<MeshCollider>("bucket").enabled);
		Assert.Equal(0, Get<Level2>("Level2").TimesInRow);
	}

	[Fact]
	public void Level3ScoreTurnsTheWindThatBlowsTheBall()
	{
		Level(3);
		Run(Throw, "wait 0.1");
		// The wind must have given the ball sideways speed 0.1 s after the throw.
		Assert.NotEqual(0, NewestBall.rigidbody.velocity.x);
		float pan = Get<AudioSource>("fan").pan;
		int changes = 0;
		// Over six scores the fan sound plays each time, and its stereo pan, used here as the
		// wind's direction, must change at least once but not every time: 1 to 5 changes.
		for (int i = 0; i < 6; i++)
		{
			Run("hit Basket", "wait 1", Throw);
			Assert.Contains(Output, l => l.StartsWith("sound fan"));
			changes += Get<AudioSource>("fan").pan != pan ? 1 : 0;
			pan = Get<AudioSource>("fan").pan;
		}
		Assert.InRange(changes, 1, 5);
	}

	[Fact]
	public void Level4RobotDrivesTurnsAndCarriesTheBasket()
	{
		Level(4);
		Transform mecha = Get<Transform>("Mecha");
		Assert.NotEqual(0, mecha.position.z);
		Assert.NotEqual(0, mecha.eulerAngles.y);
		Assert.NotEqual(0, Get<Transform>("Wheel1").eulerAngles.x);
		// The basket rides between 1.3 and 1.5 units behind the robot along z.
		Assert.InRange(Get<Transform>("Basket").position.z - mecha.position.z, -1.5f, -1.3f);
	}

	[Fact]
	public void Level5EachScoreFadesANewBucketIn()
	{
		Level(5);
		Level5 level5 = Get<Level5>("Level5");
		// Bucket objects are named from 1, so index currentBucket belongs to Bucket(currentBucket
		// + 1).
		int first = level5.currentBucket;
		Run("wait 0.5");
		Assert.False(Active("Bucket1"));
		// Scoring in the current bucket hides it after 1.5 s and switches currentBucket to another
		// bucket, which must be active.
		Run(Throw, "hit Bucket" + (first + 1), "wait 1.5");
		Assert.NotEqual(first, level5.currentBucket);
		Assert.False(Active("Bucket" + (first + 1)));
		Renderer bucket = level5.BucketRenderer[level5.currentBucket];
		Assert.True(bucket.gameObject.activeSelf);
		// The new bucket's colour must be one of Colors; only r, g and b are compared.
		Assert.Contains(level5.Colors, c => c.r == bucket.materials[0].color.r && c.g == bucket.materials[0].color.g && c.b == bucket.materials[0].color.b);
	}

	[Fact]
	public void PaintingFallsOnceForTenPoints()
	{
		Level(1);
		// The first hit on the painting gives 10 points, Secret! and the swish sound, and the
		// painting drops below y 0.
		Run(Throw, "hit Painting");
		Assert.Equal("Secret!", Get<TextMesh>("GameText").text);
		Assert.Contains("sound SwishSound", Output);
		Assert.Equal(10, Game.score);
		Run("wait 1");
		Assert.True(Get<Transform>("Painting").position.y < 0);
		Run(Throw, "hit Painting");
		// A second hit adds nothing, so the bonus is paid once.
		Assert.Equal(10, Game.score);
	}

	[Fact]
	public void AdsOneTimeInFourAlwaysOnRequestNeverInTheMenu()
	{
		Start();
		// In the menu neither call shows an ad. Once level 1 has started, ShowAdAlways shows one,
		// and 400 ShowAd calls must show between 70 and 130, around the expected 100 for one in
		// four.
		Run("click Ads ShowAdAlways", "click Ads ShowAd");
		Assert.DoesNotContain("ad shown", Output);
		Run("click Saver StartLevel 1", "click Ads ShowAdAlways");
		Assert.Contains("ad shown", Output);
		Run(Enumerable.Repeat("click Ads ShowAd", 400).ToArray());
		Assert.InRange(Output.Count(l => l == "ad shown"), 70, 130);
	}
}
