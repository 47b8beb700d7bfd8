/*
 * Plays one scripted session against a loopback leaderboard server and prints, step by step, the
 * texts and states a player would see. Main works only through the fields of one Scene. Frames are
 * advanced with Scene.Run and Engine.Frame, and catches are simulated by calling Taker.Pontuar
 * directly. Each step reads what the step before left in the shared scripts and in the static Time
 * and Engine state, so the calls must keep their order. Show, ShowBoard, Shown and Medals only
 * format that state for the console.
 */
using System;
using Dreamlo;
using UnityEngine;
using UnityEngine.UI;

// Starts the scene and plays one session as a player would, printing what the screen shows
public static class Program
{
	public static void Main()
	{
		using DreamloServer server = new DreamloServer("YOUR_DREAMLO_PRIVATE_CODE", "YOUR_DREAMLO_PUBLIC_CODE");
		Scene scene = new Scene();
		// Pointing the board at the server's url sends the leaderboard's web requests to this
		// process's own loopback listener.
		scene.board.webURL = server.url;
		RestartGame game = scene.game;
		Taker taker = scene.taker;
		LocalizationManager texts = scene.texts;
		Show("launch", texts.play.text + " | " + texts.best.text + " " + taker.highScoreText.text + " | medals: " + Medals(game));

		game.InicioDeJogo();
		Show("play", texts.score.text + " " + game.scoreText.text + " | tutorial " + Shown(game.tuto));
		// Runs 25 frames of 0.1 s with a finger held at 0.75 of the 1080 px screen width, so x =
		// 810.
		Scene.Run(2.5f, Scene.Finger(Screen.width * 0.75f));
		Show("touch right", "catcher at x " + taker.transform.position.x);
		// Then runs 40 frames with the finger at x = 270, a quarter of the width.
		Scene.Run(4, Scene.Finger(Screen.width * 0.25f));
		Show("touch left", "catcher at x " + taker.transform.position.x + " | tutorial " + Shown(game.tuto));
		// Only objects in the scene are found, so the three prefabs never appear here, only their
		// clones.
		foreach (GameObject fruit in GameObject.FindGameObjectsWithTag("Fruit"))
			Show("launched", fruit.name + " at x " + fruit.transform.position.x);

		// Catching is the falling objects' own work: they call Pontuar as they would
		for (int i = 0; i < 40; i++)
			taker.Pontuar(1);
		for (int i = 0; i < 3; i++)
			taker.Pontuar(5);
		Show("catches", texts.score.text + " " + game.scoreText.text + (game.scoreText.color.r == 1 ? " (new best, red)" : string.Empty) + " | " + texts.best.text + " " + taker.highScoreText.text + " | second music layer " + game.secondAudio.volume + " | a launch every " + scene.launcher.time + " s");
		taker.Pontuar(0);
		// Ten frames of 0.1 s let the Updates and coroutines started by the last call run.
		Scene.Run(1);
		Show("game over", "final score " + game.fScoreText.text + " | medals: " + Medals(game));

		// The leaderboard
		LeaderBoard board = scene.board;
		board.Question();
		Show("question", texts.upMessage.text + " " + texts.yes.text + " / " + texts.onlySee.text + " / " + texts.no.text);
		board.Yes();
		// While the name field is enabled the hint text is printed; otherwise the name already
		// held in playerName is printed.
		Show("yes", texts.nameText.text + " " + (scene.nameField.enabled ? texts.nameHint.text : board.playerName.text) + " | " + board.Label.text);
		if (scene.nameField.enabled)
			scene.nameField.text = "Hana";
		// The email field is filled whatever the name field's state.
		scene.emailField.text = "hana@example.com";
		Show("typed", board.playerName.text + " " + board.playerEmail.text);
		board.RequestName();
		// Five frames let the leaderboard's coroutines step, and a coroutine waiting on a WWW
		// blocks in that frame until its request to the server ends.
		Scene.Run(0.5f);
		ShowBoard("ranking", board);
		board.OnlySee();
		Scene.Run(0.5f);
		ShowBoard("top10", board);

		game.ShowHint();
		Show("medal hint", Shown(game.medalHint));
		// Math.Round(2.1 × 10) gives 21 frames, so the second look comes after 2.1 s of scaled
		// time.
		Scene.Run(2.1f);
		Show("medal hint", Shown(game.medalHint));

		game.ShareTo("twitter");
		game.ShareTo("facebook");

		game.ReinicioDeJogo();
		Show("restart", texts.score.text + " " + game.scoreText.text + " | " + GameObject.FindGameObjectsWithTag("Fruit").Length + " objects falling | final board " + Shown(game.finalGroup));
		// A frame with no touches and the Escape key down, the key a device's back button reports.
		Engine.Frame(0.1f, null, KeyCode.Escape);
		Show("back button", texts.exitMessage.text + " " + texts.exit.text + " / " + texts.back.text + " | time scale " + Time.timeScale);
		game.Back();
		Show("back", "question " + Shown(game.exitQuestion) + " | time scale " + Time.timeScale);
		Engine.Frame(0.1f, null, KeyCode.Escape);
		// Engine.quit becomes true only through Application.Quit, so the last line shows whether
		// Exit reached it.
		game.Exit();
		Show("exit", Engine.quit ? "the game quit" : "still running");
	}

	private static void Show(string step, string screen)
	{
		Console.WriteLine("[" + step + "] " + screen);
	}

	// The rows with their icons, the player's own row marked, and the player's line below them
	private static void ShowBoard(string step, LeaderBoard board)
	{
		Show(step, board.LM.worldRanking.text);
		// All ten rows print, but an icon is added only for rows that have an entry in
		// highscoresList. A row is marked as the player's when its color equals targetColor field
		// by field, e.g. (1, 0.5, 0, 1).
		for (int i = 0; i < board.nameFields.Length; i++)
			Show(step, board.nameFields[i].text + " " + board.scoreFields[i].text + (i < board.highscoresList.Length ? " " + board.iconFields[i].sprite.name : string.Empty) + (board.nameFields[i].color.Equals(board.targetColor) ? " <- you" : string.Empty));
		// The player's own line is printed only while its image is enabled.
		if (board.yourImage.enabled)
			Show(step, board.yourName.text + " " + board.yourScore.text + " " + board.yourImage.sprite.name);
	}

	private static string Shown(GameObject gameObject)
	{
		// activeInHierarchy is also false under a hidden parent or for a destroyed object.
		return gameObject.activeInHierarchy ? "shown" : "hidden";
	}

	private static string Medals(RestartGame game)
	{
		// A flag the Animator never had set reads as false, so an untouched star counts as no
		// medal.
		string medals = (game.StarBrown.GetBool("bronze") ? " bronze" : string.Empty) + (game.StarSilver.GetBool("silver") ? " silver" : string.Empty) + (game.StarGold.GetBool("gold") ? " gold" : string.Empty) + (game.StarDiamond.GetBool("diamond") ? " diamond" : string.Empty);
		// Trim drops the leading space, so bronze and silver give "bronze silver"; an empty result
		// gives "none".
		return medals.Length > 0 ? medals.Trim() : "none";
	}
}
