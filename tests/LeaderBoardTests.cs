/*
 * Runs the leaderboard's upload and download against a local DreamloServer over HTTP. Scores from
 * other players are added through the server's add path with the private code, and the board is
 * read back as pipe-separated lines with the public code. xUnit builds a new instance, and so a
 * new empty server, for each test, and Dispose stops it. Launch points the board's webURL at that
 * server.
 */
using System;
using System.Net.Http;
using Dreamlo;
using UnityEngine;
using Xunit;

public class LeaderBoardTests : IDisposable
{
	/// <summary>
	/// The URLs below only reach the server's data when these match the codes it was built with.
	/// </summary>
	private const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
	private const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
	private static readonly HttpClient client = new HttpClient();
	private readonly DreamloServer server = new DreamloServer(privateCode, publicCode);

	public void Dispose()
	{
		server.Dispose();
	}

	private Scene Launch(int best)
	{
		Scene scene = Play.Launch(best);
		scene.board.webURL = server.url;
		return scene;
	}

	// Another player's score
	private void Add(string name, int score)
	{
		// Wait blocks until the server has stored the score, so it is on the board before the
		// scene asks for it.
		client.GetStringAsync(server.url + privateCode + "/add/" + name + "/" + score + "/0/").Wait();
	}

	private string Board()
	{
		return client.GetStringAsync(server.url + publicCode + "/pipe/").Result;
	}

	// Yes, the name and email typed, then RequestName and the frames its requests take
	private static void Request(Scene scene, string name, string email = "")
	{
		scene.board.Yes();
		scene.nameField.text = name;
		scene.emailField.text = email;
		scene.board.RequestName();
		// Half a second of frames lets the board's coroutine requests complete.
		Scene.Run(0.5f);
	}

	[Fact]
	public void ANewNameIsUploadedAndShownAtItsRankThenKept()
	{
		Add("Ana", 500);
		Add("Bia", 10);
		Scene scene = Launch(120);
		LeaderBoard board = scene.board;
		// With 500 and 10 on the board, 120 ranks second, so the player's entry fills row index 1
		// in the target color and the separate player line stays empty.
		Request(scene, "Hana", "hana@example.com");
		Assert.Contains("Hana|120|0|hana@example.com|", Board());
		Assert.True(board.leaderBoard.activeSelf);
		Assert.Equal("2. Hana", board.nameFields[1].text);
		Assert.Equal("120", board.scoreFields[1].text);
		Assert.Equal(board.icons[2], board.iconFields[1].sprite);
		Assert.Equal(board.targetColor, board.nameFields[1].color);
		Assert.Equal(Color.black, board.nameFields[0].color);
		Assert.Equal(string.Empty, board.yourName.text);
		// Only three entries exist, so the fourth row shows its rank with no name and a dash for
		// the score.
		Assert.Equal("4. ", board.nameFields[3].text);
		Assert.Equal("-", board.scoreFields[3].text);
		// The next launch
		PlayerPrefs.path = PlayerPrefs.path;
		// A new Scene without Play.Launch keeps the same preferences file, so the saved name and
		// email come back and the name field is locked.
		scene = new Scene();
		scene.board.Yes();
		Assert.False(scene.nameField.enabled);
		Assert.False(scene.board.inputName.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("Hana", scene.board.playerName.text);
		Assert.Equal("hana@example.com", scene.emailField.text);
		Assert.Equal("hana@example.com", scene.board.playerEmail.text);
	}

	[Fact]
	public void ANameOnTheBoardIsInUse()
	{
		Add("Hana", 500);
		Scene scene = Launch(120);
		Request(scene, "Hana");
		// The existing score of 500 stays and the board is not opened.
		Assert.Equal("Name already in use", scene.board.Label.text);
		Assert.StartsWith("Hana|500|", Board());
		Assert.False(scene.board.leaderBoard.activeSelf);
	}

	[Fact]
	public void AnEmptyOrSpecialNameOrEmailIsRefusedAndNothingUploaded()
	{
		Scene scene = Launch(120);
		Request(scene, "");
		Assert.Equal("Fill in the Name field", scene.board.Label.text);
		Request(scene, "Ha/na");
		Assert.Equal("Do not use spaces or special characters in the Name", scene.board.Label.text);
		Request(scene, "Hana", "hana example.com");
		Assert.Equal("Do not use spaces or special characters in the Email", scene.board.Label.text);
		// None of the three refused requests reached the server.
		Assert.Equal(string.Empty, Board());
	}

	[Fact]
	public void AServerThatIsDownGivesTheConnectionError()
	{
		Scene scene = Launch(120);
		server.Dispose();
		Request(scene, "Hana");
		Assert.Equal("Connection error", scene.board.Label.text);
		// A saved name goes straight to the upload
		scene.board.Label.text = string.Empty;
		PlayerPrefs.SetString("playerName", "Hana");
		Request(scene, "Hana");
		Assert.Equal("Connection error", scene.board.Label.text);
	}

	[Fact]
	public void OnlySeeFillsTheRowsWithoutThePlayersLine()
	{
		Add("Bia", 10);
		Add("Ana", 500);
		Scene scene = Launch(0);
		scene.board.Question();
		scene.board.OnlySee();
		Scene.Run(0.5f);
		Assert.False(scene.board.question.activeSelf);
		Assert.Equal("1. Ana", scene.board.nameFields[0].text);
		// Hana at rank 2 got icons[2] while Bia at rank 2 gets icons[0], so the icon follows the
		// score, not the rank.
		Assert.Equal(scene.board.icons[4], scene.board.iconFields[0].sprite);
		Assert.Equal("2. Bia", scene.board.nameFields[1].text);
		Assert.Equal(scene.board.icons[0], scene.board.iconFields[1].sprite);
		Assert.Equal(string.Empty, scene.board.yourName.text);
		Assert.False(scene.board.yourImage.enabled);
	}

	[Fact]
	public void DeletePlayerFromDatabaseRemovesTheEntry()
	{
		Add("Ana", 500);
		Add("Bia", 10);
		Scene scene = Launch(0);
		// DeletePlayerFromDatabase is a coroutine, so it runs only once started and given a frame.
		scene.board.StartCoroutine(scene.board.DeletePlayerFromDatabase("Ana"));
		Scene.Run(0.1f);
		Assert.StartsWith("Bia|10|0||", Board());
		Assert.DoesNotContain("Ana", Board());
	}
}
