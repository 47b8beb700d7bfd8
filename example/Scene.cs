/*
 * Builds a fresh scene by hand, creating each object and wiring the scripts' public fields to one
 * another. Several fields share one object, so the score Text and the Animator are the same
 * instance in both RestartGame and Taker. Fill then gives every public field still null a new
 * object of its type. The panels are hidden next, and only then is the engine started, because
 * Engine.Start sends Awake and Start only to objects that are active at that moment. Run and
 * Finger let the host feed timed frames and touches afterwards.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Does the scene's part: builds the objects the scene holds, sets their public fields as the scene
// would, then starts them
public class Scene
{
	public readonly RestartGame game;
	public readonly Taker taker;
	public readonly Lançador launcher;
	public readonly tutorial tutorial;
	public readonly LocalizationManager texts;
	public readonly LeaderBoard board;
	public readonly InputField nameField;
	public readonly InputField emailField;

	public Scene()
	{
		// Must come first: each GameObject constructor adds itself to the engine's scene list, and
		// Reset empties that list, the routines and the time.
		Engine.Reset();
		GameObject controller = new GameObject("GameController");
		controller.tag = "GameController";
		controller.AddComponent<AudioSource>();
		game = controller.AddComponent<RestartGame>();
		game.degreFrequency = 0.05f;

		// The player
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector2(0, -3.5f);
		taker = player.AddComponent<Taker>();
		// The chained assignment makes taker.animator and game.playerAnimator the same component.
		taker.animator = game.playerAnimator = player.AddComponent<Animator>();
		taker.head = player.AddComponent<SpriteRenderer>();
		taker.head.bounds = new Bounds(player.transform.position, new Vector3(1, 1, 0));
		taker.velocidade = 2.5f;
		taker.gameControl = game;
		// These three chains share one AudioSource and two Text objects between Taker and
		// RestartGame, so a value either script writes is the one the other reads.
		taker.ignoreListener = game.ignoreListener = new GameObject("Effects").AddComponent<AudioSource>();
		taker.scoreText = game.scoreText = new GameObject("Score").AddComponent<Text>();
		taker.highScoreText = game.hScoreText = new GameObject("Best").AddComponent<Text>();
		game.taker = taker;

		// The launcher and the falling objects
		launcher = game.lancador = new GameObject("Launcher").AddComponent<Lançador>();
		launcher.playerTrans = player.transform;
		launcher.playerRenderer = taker.head;
		// The prefabs are kept out of the scene list; Instantiate copies their "Fruit" tag and
		// Rigidbody2D onto each clone.
		launcher.prefab = Fruit("Sakura");
		launcher.prefabII = Fruit("Bad");
		launcher.prefabIII = Fruit("Bonus");

		// The medal stars
		Animator[] stars = new Animator[4];
		// The stars are indexed 0 to 3 and assigned in bronze, silver, gold, diamond order below,
		// and Program's Medals reads them that way.
		for (int i = 0; i < stars.Length; i++)
		{
			GameObject star = new GameObject("Star" + i);
			star.AddComponent<Image>();
			stars[i] = star.AddComponent<Animator>();
		}
		game.StarBrown = stars[0];
		game.StarSilver = stars[1];
		game.StarGold = stars[2];
		game.StarDiamond = stars[3];

		tutorial = new GameObject("Tutorial").AddComponent<tutorial>();
		// Arrows is a child of the tutorial object, so it is only live while both it and its
		// parent are active.
		tutorial.setas = Child(tutorial.gameObject, "Arrows");
		tutorial.setas.SetActive(false);
		game.tuto = tutorial.gameObject;

		// The leaderboard and its boards
		board = new GameObject("LeaderBoard").AddComponent<LeaderBoard>();
		board.LM = texts = new GameObject("Localization").AddComponent<LocalizationManager>();
		board.configButtom = game.configButtom = new GameObject("ConfigButton");
		game.finalGroup = Board("Final");
		board.question = Board("Question");
		board.input = Board("Input");
		board.leaderBoard = Board("Ranking");
		board.inputName = Child(board.input, "Name");
		board.inputName.AddComponent<Image>();
		nameField = board.inputName.AddComponent<InputField>();
		Child(board.inputName, "Hint");
		// playerName is the same Text as the name field's textComponent.
		board.playerName = nameField.textComponent = Child(board.inputName, "Text").AddComponent<Text>();
		emailField = Child(board.input, "Email").AddComponent<InputField>();
		board.playerEmail = emailField.textComponent = Child(emailField.gameObject, "Text").AddComponent<Text>();
		// The number of icons comes from the board's own array; each is named Icon plus its index,
		// the name ShowBoard prints.
		for (int i = 0; i < board.icons.Length; i++)
			board.icons[i] = new Sprite { name = "Icon" + i };
		board.nameFields = Rows<Text>();
		board.scoreFields = Rows<Text>();
		board.iconFields = Rows<Image>();
		// ShowBoard marks a row as the player's when the row's color equals this exact value.
		board.targetColor = new Color(1, 0.5f, 0, 1);

		// Fill runs after the wiring above, so it only touches fields that are still null and the
		// shared objects stay shared.
		Fill(game);
		Fill(taker);
		Fill(texts);
		Fill(board);
		// These are hidden before Engine.Start, so Awake and Start skip their scripts until they
		// are shown. The list reads exitQuestion, configurations and medalHint, which only Fill or
		// the scripts themselves set.
		foreach (GameObject hidden in new GameObject[] { game.tuto, game.exitQuestion, game.configurations, game.medalHint, board.question, board.input, board.leaderBoard })
			hidden.SetActive(false);
		// Sends Awake and OnEnable down the active root objects, then Start, then
		// OnApplicationPause(false).
		Engine.Start();
	}

	// Runs frames of a tenth of a second, holding the touches given
	public static void Run(float seconds, params Touch[] touches)
	{
		// The frame count is Math.Round(seconds × 10): 2.5 gives 25 frames, while 0.04 gives 0 and
		// runs nothing. Each frame's deltaTime is scaled by Time.timeScale.
		for (int frame = 0; frame < System.Math.Round(seconds * 10); frame++)
			Engine.Frame(0.1f, touches);
	}

	// A finger held on the screen at x
	public static Touch Finger(float x)
	{
		// The finger sits at mid height, y = 960, and the same touch is given in every frame of a
		// Run.
		return new Touch { position = new Vector2(x, Screen.height / 2), phase = TouchPhase.Moved };
	}

	private static GameObject Fruit(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = "Fruit";
		prefab.AddComponent<Rigidbody2D>();
		return prefab;
	}

	private static GameObject Board(string name)
	{
		GameObject board = new GameObject(name);
		board.tag = "UIBoard";
		return board;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// Through the Transform parent setter, the child's activeInHierarchy follows the parent's,
		// and Engine.Activate reaches it from the parent.
		child.transform.parent = parent.transform;
		return child;
	}

	private static T[] Rows<T>() where T : Component
	{
		// Ten rows, each on its own root object.
		T[] rows = new T[10];
		for (int i = 0; i < rows.Length; i++)
			rows[i] = new GameObject("Row" + i).AddComponent<T>();
		return rows;
	}

	// Fills each public field that nothing shares with a fresh object of its type
	private static void Fill(Component script)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			// Fields already set are skipped, and so is every value-type field, because its boxed
			// value is never null.
			if (field.GetValue(script) != null)
				continue;
			// A GameObject field gets an object named after the field, and an AudioClip gets a
			// named clip outside the scene. A Component type gets a new object carrying that
			// component. Any other type, such as string or an array, stays null.
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, new GameObject(field.Name));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
		}
	}
}
