using System;
using System.IO;
using UnityEngine;

public static class Play
{
	// The scene on a fresh preferences file that holds the best score given, in the language given
	public static Scene Launch(int best = 0, SystemLanguage language = SystemLanguage.English)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		PlayerPrefs.SetInt("highScore", best);
		Application.systemLanguage = language;
		UnityEngine.Random.InitState(1);
		return new Scene();
	}

	// What the action prints, such as the URLs it opens
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
