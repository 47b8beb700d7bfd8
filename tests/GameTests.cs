/*
 * Drives whole rounds through scenes from Play.Launch and asserts on texts, animator flags,
 * positions, sounds and saved preferences. Each test starts on a new preferences file holding the
 * given best score and a random generator seeded with 1, so spawn positions repeat from run to
 * run. Time passes only through Scene.Run and Engine.Frame, and AtualizarFrequency is called
 * directly to put the game in a score band without playing up to it. Objects are found by tag
 * across the whole engine, so every assertion sees whatever the engine holds at that moment.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Touches at three quarters and one quarter of the screen width, one on each half; both are
	/// computed once, from Screen.width when the class is first used.
	/// </summary>
	private static readonly Touch right = Scene.Finger(Screen.width * 0.75f);
	private static readonly Touch left = Scene.Finger(Screen.width * 0.25f);

	/// <summary>
	/// The banner is held in a non-public field, so reflection reads it; if the field is renamed,
	/// GetField returns null and the call throws.
	/// </summary>
	private static BannerView Banner(RestartGame game)
	{
		return (BannerView)typeof(RestartGame).GetField("bannerView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
	}

	[Fact]
	public void LaunchShowsTheTextsInTheLanguageAndTheSavedBestWithItsMedals()
	{
		Assert.Equal("JOGAR", Play.Launch(0, SystemLanguage.Portuguese).texts.play.text);
		Assert.Equal("Jugar", Play.Launch(0, SystemLanguage.Spanish).texts.play.text);
		Scene scene = Play.Launch(120);
		Assert.Equal("Play", scene.texts.play.text);
		Assert.Equal("120", scene.game.hScoreText.text);
		// A best of 120 already sets the bronze and silver flags at launch, but not gold.
		Assert.True(scene.game.StarBrown.GetBool("bronze") && scene.game.StarSilver.GetBool("silver"));
		Assert.False(scene.game.StarGold.GetBool("gold"));
	}

	[Fact]
	public void PlayStartsAtZeroAndLaunchesNearThePlayerInsideTheBorders()
	{
		Scene scene = Play.Launch();
		scene.game.InicioDeJogo();
		Assert.Equal("0", scene.game.scoreText.text);
		Assert.True(scene.game.scoreText.gameObject.activeSelf);
		// No fruit exists after 1.9 s but one does after 2.1 s, so the first launch falls between
		// the two.
		Scene.Run(1.9f, right);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Fruit"));
		Scene.Run(0.2f, right);
		GameObject fruit = Assert.Single(GameObject.FindGameObjectsWithTag("Fruit"));
		// After 2.1 s of right touch the taker is already held at the border of 2.3125, so the
		// range checks that the fruit lands between 0.3125 and the player.
		Assert.InRange(fruit.transform.position.x, 2.3125f - 2, 2.3125f);
	}

	[Fact]
	public void TouchesSteerBothWaysAndHoldAtTheBorder()
	{
		Scene scene = Play.Launch();
		scene.game.InicioDeJogo();
		Scene.Run(0.4f, right);
		// The third argument compares to three decimal places.
		Assert.Equal(1, scene.taker.transform.position.x, 3);
		Scene.Run(2, right);
		Assert.Equal(2.3125f, scene.taker.transform.position.x, 3);
		// Three seconds to the left cover the 4.625 from one border to the other, so the taker
		// ends held at the left one.
		Scene.Run(3, left);
		Assert.Equal(-2.3125f, scene.taker.transform.position.x, 3);
	}

	[Fact]
	public void TutorialHidesOnceBothHalvesAreTouchedAndIsNotShownFromABestOfFive()
	{
		Scene scene = Play.Launch(4);
		scene.game.InicioDeJogo();
		Assert.True(scene.tutorial.setas.activeInHierarchy);
		// A right touch alone keeps the tutorial on; only a touch on the left half as well hides
		// it.
		Scene.Run(1, right);
		Assert.True(scene.game.tuto.activeSelf);
		Scene.Run(0.1f, left);
		Assert.False(scene.game.tuto.activeSelf);
		scene = Play.Launch(5);
		scene.game.InicioDeJogo();
		Assert.False(scene.game.tuto.activeSelf);
	}

	[Fact]
	public void CatchesScoreSaveANewBestAndRaiseDifficultyAndMusicByBand()
	{
		Scene scene = Play.Launch(5);
		RestartGame game = scene.game;
		Lançador launcher = scene.launcher;
		game.InicioDeJogo();
		scene.taker.Pontuar(1);
		// At a score of 1 the red channel is 0; after the catch worth 5 the score of 6 turns it to
		// 1, and since 6 beats the saved 5 it becomes the shown and saved best.
		Assert.Equal(0, game.scoreText.color.r);
		scene.taker.Pontuar(5);
		Assert.Equal("6", game.scoreText.text);
		Assert.Equal(1, game.scoreText.color.r);
		Assert.Equal("6", game.hScoreText.text);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(6, PlayerPrefs.GetInt("highScore"));
		// Up to 150 it gets harder
		Assert.Equal(1.9f, launcher.time, 3);
		Assert.Equal(1.9f, launcher.distanceRate, 3);
		Assert.Equal(2.6f, scene.taker.velocidade, 3);
		Assert.Equal(0, game.secondAudio.volume);
		// 151 to 175 it eases off; above 50 the second layer plays
		game.AtualizarFrequency(160);
		Assert.Equal(1.2f, launcher.time, 3);
		Assert.Equal(1.5f, launcher.distanceRate, 3);
		// In the band that eases off, the spawn rate for bad fruit goes below zero.
		Assert.Equal(-0.1f, launcher.badSpawnRate, 3);
		Assert.Equal(1, game.secondAudio.volume);
		// Above 175 it gets harder again
		game.AtualizarFrequency(180);
		Assert.Equal(1.175f, launcher.time, 3);
		Assert.Equal(0, launcher.badSpawnRate, 3);
		Assert.Equal(2.7f, scene.taker.velocidade, 3);
		// No frames run anywhere in this test, so the five tagged fruits come from the calls
		// themselves.
		game.AtualizarFrequency(303);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Fruit").Length);
	}

	[Fact]
	public void GameOverShowsTheFinalScoreAndBannerAndRevealsOnlyTheNewMedal()
	{
		Scene scene = Play.Launch(80);
		scene.game.InicioDeJogo();
		// Twenty-four catches of 5 make 120, and the catch of 0 that follows ends the round with
		// that score.
		for (int i = 0; i < 24; i++)
			scene.taker.Pontuar(5);
		// Sounds from the catches are dropped so that only the game-over sounds are compared.
		scene.game.ignoreListener.shots.Clear();
		scene.taker.Pontuar(0);
		Assert.Equal("120", scene.game.fScoreText.text);
		Assert.True(scene.game.finalGroup.activeSelf);
		Assert.True(Banner(scene.game).shown);
		// Bronze is held already, so silver turns at once, with no bronze reveal before it
		Assert.True(scene.game.StarSilver.GetBool("silver"));
		Scene.Run(1);
		Assert.False(scene.game.StarGold.GetBool("gold"));
		// Across the game over and one more second, the one sound played is hSaudio.
		Assert.Equal(new[] { scene.game.hSaudio }, scene.game.ignoreListener.shots);
	}

	[Fact]
	public void RestartClearsTheRoundAndItsBoardsButKeepsThePrefabs()
	{
		Scene scene = Play.Launch();
		scene.game.InicioDeJogo();
		// Running 2.1 s lets a fruit launch, so the restart has one to clear.
		Scene.Run(2.1f);
		scene.taker.Pontuar(3);
		scene.taker.Pontuar(0);
		scene.board.Question();
		scene.game.ReinicioDeJogo();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Fruit"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("UIBoard"));
		Assert.False(scene.game.StarBrown.GetComponent<Image>().enabled);
		Assert.False(Banner(scene.game).shown);
		Assert.Equal("0", scene.game.scoreText.text);
		// Fruit is launched again within two seconds of the restart, so the prefabs it copies were
		// not destroyed.
		Scene.Run(2);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Fruit"));
	}

	[Fact]
	public void MedalHintGoesAfterTwoSecondsButStaysWhileTheGameIsFrozen()
	{
		Scene scene = Play.Launch();
		scene.game.ShowHint();
		Scene.Run(1.9f);
		Assert.True(scene.game.medalHint.activeSelf);
		Scene.Run(0.2f);
		Assert.False(scene.game.medalHint.activeSelf);
		scene.game.ShowHint();
		// Escape sets the time scale to zero, and the hint's two seconds do not pass while it
		// stays there.
		Engine.Frame(0.1f, null, KeyCode.Escape);
		Scene.Run(3);
		Assert.True(scene.game.medalHint.activeSelf);
	}

	[Fact]
	public void ShareOpensEachDestinationWithTheTrophyTierInTheLanguage()
	{
		Scene scene = Play.Launch(150, SystemLanguage.Portuguese);
		// A best of 150 gives the silver text, while the shared score is the current round's 0.
		Assert.StartsWith("OpenURL http://twitter.com/intent/tweet?text=Peguei%200%20Sakuras", Play.Printed(() => scene.game.ShareTo("twitter")));
		string facebook = Play.Printed(() => scene.game.ShareTo("facebook"));
		Assert.StartsWith("OpenURL http://www.facebook.com/dialog/feed?app_id=", facebook);
		Assert.Contains(Uri.EscapeDataString("Consegui a Sakura de Prata"), facebook);
		Assert.Contains(Uri.EscapeDataString("http://i.imgur.com/4uhjCk1.png"), facebook);
		// A destination other than these two opens nothing.
		Assert.Equal(string.Empty, Play.Printed(() => scene.game.ShareTo("mail")));
		// Any language but Portuguese gets English
		scene = Play.Launch(150, SystemLanguage.Spanish);
		Assert.Contains(Uri.EscapeDataString("I got a Silver Sakura"), Play.Printed(() => scene.game.ShareTo("facebook")));
	}

	[Fact]
	public void EscapeOrPauseFreezesAndAsksBackResumesUnlessConfiguringAndExitQuits()
	{
		RestartGame game = Play.Launch().game;
		Engine.Frame(0.1f, null, KeyCode.Escape);
		Assert.True(game.exitQuestion.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// While the configurations panel is active, Back hides the exit question but leaves time
		// frozen; only once that panel is inactive does Back set the time scale back to 1.
		game.ShowConfigs();
		game.Back();
		Assert.False(game.exitQuestion.activeSelf);
		Assert.Equal(0, Time.timeScale);
		game.configurations.SetActive(false);
		game.Back();
		Assert.Equal(1, Time.timeScale);
		Engine.Pause(true);
		Assert.True(game.exitQuestion.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Exit quits and also sets the time scale back to 1.
		game.Exit();
		Assert.True(Engine.quit);
		Assert.Equal(1, Time.timeScale);
	}
}
