/*
 * Drives an online leaderboard. A dialog asks the player whether to submit, RequestName validates
 * the typed name and email, and coroutines exchange data with a web leaderboard over HTTP GET. A
 * new name is first checked against the downloaded list (flag 1) before the high score is
 * uploaded. An upload or a view-only request then downloads the list again (flag 0), fills
 * highscoresList and playerPosition, and shows an ad video or the table. The enabled state of the
 * loading animator acts as a busy flag that blocks repeat submissions until a request ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour
{
	private const string ADCzoneID = "YOUR_ADCOLONY_ZONE_ID";
	private const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
	private const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
	public string webURL = "http://dreamlo.com/lb/";
	public LocalizationManager LM;
	public GameObject question;
	public GameObject input;
	public GameObject inputName;
	public Text playerName;
	public Text playerEmail;
	public Text Label;
	public Sprite[] icons = new Sprite[5];
	public Animator loading;
	public GameObject leaderBoard;
	public Text[] nameFields;
	public Text[] scoreFields;
	public Image[] iconFields;
	public Text yourName;
	public Text yourScore;
	public Image yourImage;
	public Color targetColor;
	private string playerNameCatched;
	/// <summary>
	/// Holds the player's own entry. Its email field is reused to carry the 1-based rank as a
	/// string, which RefreshLeaderBoard parses, so it must always hold an integer.
	/// </summary>
	private Highscore playerPosition = new Highscore("----------", 0, "5000");
	/// <summary>
	/// True when the player submitted and the own-rank line should be shown. OnlySee clears it.
	/// </summary>
	private bool seePosition;
	public Highscore[] highscoresList;
	public GameObject configButtom;
	
	public void Question()
	{
		question.SetActive(true);
	}
	
	// Cancela a requisição de nome
	
	public void No()
	{
		configButtom.SetActive(true);
		question.SetActive(false);
	}
	
	// Confirma a requisição de nome
	
	public void Yes()
	{
		configButtom.SetActive(false);
		question.SetActive(false);
		loading.enabled=false;
		input.SetActive(true);
		
		// Once a name has been saved, the input is hidden and the saved name is shown, so the same
		// name is submitted again. Otherwise the field is editable and a warning says the name
		// can't be changed later.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("playerName", string.Empty)))
		{
			inputName.GetComponent<InputField>().enabled = false;
			inputName.GetComponent<Image>().enabled = false;
			inputName.transform.GetChild(0).gameObject.SetActive(false);
			playerName.text = PlayerPrefs.GetString("playerName");										
		}
		else
		{
			inputName.GetComponent<InputField>().enabled = true;
			inputName.GetComponent<Image>().enabled = true;
			inputName.transform.GetChild(0).gameObject.SetActive(true);	
			Label.text = LM.LocalizateText("Name_Warning");
		}
		
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("playerEmail", string.Empty)))
		{
				playerEmail.transform.parent.GetComponent<InputField>().text = PlayerPrefs.GetString("playerEmail", string.Empty);
		}
	}
	
	// Método que requisita o nome, campo acionado pelo botão "confirmar" do login
	
	public void RequestName()
	{
		// This is set before the busy check, so even an ignored tap marks the own rank as wanted.
		seePosition = true;

		
		// Returns silently while a request is running. Every failure path below re-disables the
		// animator so the player can retry.
		if(!loading.enabled)
		{
			playerNameCatched = playerName.text;
			loading.enabled = true;
			
			// Mensagens de possível erro
			
			if (string.IsNullOrEmpty(playerNameCatched))
			{
				Label.text = LM.LocalizateText("Name_Empty_Warning");
				loading.enabled = false;
				return;
			}
			
			// Rejects spaces and the listed symbols. Among them, '|' and newline are the
			// separators FormatHighscores splits on.
			if (playerNameCatched.Contains("*") || playerNameCatched.Contains("|") || playerNameCatched.Contains(" ") || playerNameCatched.Contains("?") || playerNameCatched.Contains("!") || playerNameCatched.Contains("\n") || playerNameCatched.Contains("/") || playerNameCatched.Contains(";") || playerNameCatched.Contains(":") || playerNameCatched.Contains("$") || playerNameCatched.Contains("%") || playerNameCatched.Contains("¬") || playerNameCatched.Contains("#") || playerNameCatched.Contains("¨") || playerNameCatched.Contains("&") || playerNameCatched.Contains("(") || playerNameCatched.Contains(")") || playerNameCatched.Contains("[") || playerNameCatched.Contains("]") || playerNameCatched.Contains("{") || playerNameCatched.Contains("}") || playerNameCatched.Contains("´") || playerNameCatched.Contains("~") || playerNameCatched.Contains("°") || playerNameCatched.Contains("ª") || playerNameCatched.Contains("`") || playerNameCatched.Contains("\""))
			{
				Label.text = LM.LocalizateText("Name_Invalid");
				loading.enabled = false;
				return;
			}
			
			if (playerEmail.text.Contains("*") || playerEmail.text.Contains("|") || playerEmail.text.Contains(" ") || playerEmail.text.Contains("?") || playerEmail.text.Contains("!") || playerEmail.text.Contains("\n") || playerEmail.text.Contains("/") || playerEmail.text.Contains(";") || playerEmail.text.Contains(":") || playerEmail.text.Contains("$") || playerEmail.text.Contains("%") || playerEmail.text.Contains("¬") || playerEmail.text.Contains("#") || playerEmail.text.Contains("¨") || playerEmail.text.Contains("&") || playerEmail.text.Contains("(") || playerEmail.text.Contains(")") || playerEmail.text.Contains("[") || playerEmail.text.Contains("]") || playerEmail.text.Contains("{") || playerEmail.text.Contains("}") || playerEmail.text.Contains("´") || playerEmail.text.Contains("~") || playerEmail.text.Contains("°") || playerEmail.text.Contains("ª") || playerEmail.text.Contains("`") || playerEmail.text.Contains("\""))
			{
				Label.text = LM.LocalizateText("Email_Invalid");
				loading.enabled = false;
				return;
			}
			
			// The email is saved even when the name later turns out to be taken.
			PlayerPrefs.SetString("playerEmail", playerEmail.text);
			PlayerPrefs.Save();
			
			// No saved name means a first submission, so the list is downloaded and the name
			// checked as free before uploading.
			if (string.IsNullOrEmpty(PlayerPrefs.GetString("playerName", string.Empty)))
			{
				StartCoroutine(DownloadHighscoresFromDatabase(1));
			}
			else
			{
				StartCoroutine(UploadNewHighscore());	
			}
		}
	}
	
	// Atualiza a tabela
	
	public void RefreshLeaderBoard()
	{
		if(!seePosition)
		{
			yourName.text = string.Empty;
			
			yourScore.text = string.Empty;
			yourImage.enabled = false;
		}
		else
		{
			// email holds the rank here, so rank 12 shows as "12. name".
			yourName.text = (playerPosition.email + ". " + playerPosition.username);
			yourScore.text = playerPosition.score + string.Empty;
			yourImage.enabled = true;
			yourImage.sprite = IconToShow(playerPosition.score);
		}
		
		for(int i = 0; i < nameFields.Length; ++i)
		{
			// Rows beyond the downloaded entries keep only their number and a "-" score.
			nameFields[i].text = (i + 1) + ". ";
			scoreFields[i].text = "-";
			
			if(i < highscoresList.Length)
			{				
				nameFields[i].color = Color.black;
				scoreFields[i].color = Color.black;
				nameFields[i].text += highscoresList[i].username;
								
				scoreFields[i].text = highscoresList[i].score + string.Empty;
				
				iconFields[i].sprite = IconToShow(highscoresList[i].score);
				
				// If the player's rank lies inside the table, that row is coloured and the
				// separate own-rank line is hidden. With the initial rank 5000, no row matches.
				if((i+1) == int.Parse(playerPosition.email))
				{
					nameFields[i].color = targetColor;
					scoreFields[i].color = targetColor;
					yourName.text = string.Empty;
					yourScore.text = string.Empty;
					yourImage.enabled = false;
				}
			}
		}
		leaderBoard.SetActive(true);
	}
	
	Sprite IconToShow(int score)
	{
		// Score bands are: below 50 gives icons[0], 50–99 icons[1], 100–199 icons[2], 200–299
		// icons[3], and 300 and up icons[4]. For example, 150 gives icons[2], and negative scores
		// fall to icons[0].
		if(score >= 50 && score < 100)
		{
			return icons[1];
		}
		else if(score >= 100 && score < 200)
		{
			return icons[2];
		}
		else if(score >= 200 && score < 300)
		{
			return icons[3];
		}
		else if(score >= 300)
		{
			return icons[4];
		}
		else
		{
			return icons[0];
		}
	}
	
	IEnumerator UploadNewHighscore()
	{
		// Adds the entry by path segments: the escaped name, the stored highScore, 0, then the
		// escaped email.
		WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(playerName.text) + "/" + PlayerPrefs.GetInt("highScore") + "/0/" + WWW.EscapeURL(playerEmail.text));
		Debug.Log("Upando...");
		Debug.Log(playerEmail.text);
		yield return www;
		Debug.Log("Upload Terminado");
		
		// On success, the list is downloaded again with flag 0 to show the updated table.
		if(string.IsNullOrEmpty(www.error))
		{
			Label.text = string.Empty;
			StartCoroutine(DownloadHighscoresFromDatabase(0));
		}
		else
		{
			Label.text = LM.LocalizateText("Connection_Error");
			loading.enabled = false;
		}
	}
	
	public IEnumerator DeletePlayerFromDatabase(string name)
	{
		// Removes an entry by name. Failures are not reported.
		WWW www = new WWW(webURL + privateCode + "/delete/" + WWW.EscapeURL(name));

		yield return www;
		
		if(string.IsNullOrEmpty(www.error))
		{
			
			Debug.Log("Player " + name + " foi deletado");
		}
	}
	
	IEnumerator DownloadHighscoresFromDatabase(int flag)
	{
		// Fetches the list in the line- and '|'-separated form that FormatHighscores parses.
		WWW www = new WWW(webURL + publicCode + "/pipe/");

		Debug.Log("Baixando...");
		yield return www;
		Debug.Log("Download Terminado");
		
		if(string.IsNullOrEmpty(www.error))
		{
			// With flag 0, FormatHighscores always returns true, so false means flag 1 found the
			// name already listed.
			bool test = FormatHighscores(www.text, flag);
			
			if(test && flag == 1)
			{
				// chama função de upload
				Debug.Log("Nome válido");
				StartCoroutine(UploadNewHighscore());
				Debug.Log("Pronto pra baixar novamente");
			}
			
			if(test && flag == 0)
			{
				loading.enabled = false;
				input.SetActive(false);
				
				// When an ad is available, the table is shown from OnVideoFinished after the ad
				// ends. Otherwise it is shown at once.
				if (AdColony.IsVideoAvailable(ADCzoneID))
				{
					AdColony.OnVideoFinished = OnVideoFinished;
					AdColony.ShowVideoAd(ADCzoneID);
				}
				else 
				{
					RefreshLeaderBoard();
				}
			}
			
			else if(!test)
			{
				Label.text = LM.LocalizateText("Name_In_Use");
				loading.enabled = false;
				yield return null;
			}
		}
		
		else
		{
			Label.text = LM.LocalizateText("Connection_Error");
			loading.enabled = false;
		}
	}
	
	// Método para ver somente os highscores
	
	public void OnlySee()
	{
		seePosition = false;
		question.SetActive(false);
		StartCoroutine(DownloadHighscoresFromDatabase(0));
	}
	
	// Método que divide os dados baixados do site e os passa para list
	
	bool FormatHighscores(string textStream, int flag)
	{
		// Each non-empty line is one entry and needs fields 0, 1 and 3. A non-numeric score makes
		// int.Parse throw.
		string[] entries = textStream.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		highscoresList = new Highscore[entries.Length];

		for(int i = 0; i < entries.Length; i++)
		{
			string[] entryInfo = entries[i].Split(new char[] {'|'});
			
			string username = entryInfo[0];
			int score = int.Parse(entryInfo[1]);
						
			// A match reads field 5, the zero-based position, so the rank is position + 1;
			// position 0 gives rank 1. With flag 1 the method stops at once and leaves
			// highscoresList partly filled.
			if (username == playerNameCatched)
			{
				playerPosition.username = entryInfo[0];
				playerPosition.score = int.Parse(entryInfo[1]);
				int realPosition= int.Parse(entryInfo[5])+1;
				playerPosition.email = realPosition+string.Empty;
					// o usuário já exite?
				
				if(flag == 1)
				{
					return false;
				}
			}

			string email = entryInfo[3];
			
			highscoresList[i] = new Highscore(username, score, email);
		}
		
		// Salva os dados de login do player

		if(!string.IsNullOrEmpty(playerNameCatched))
		{
			PlayerPrefs.SetString("playerName", playerNameCatched);
			PlayerPrefs.Save();
		}
		
		return true;
	}

	// Quando o 'Video Ad' terminar
	
	void OnVideoFinished(bool ad_was_shown)
	{
		// Runs after the ad whether or not it was shown. It needs an object tagged GameController
		// that carries a RestartGame component.
		GameObject.FindGameObjectWithTag("GameController").GetComponent<RestartGame>().Back();
		RefreshLeaderBoard();
		Debug.Log("On Video Finished");
	}
}

/// <summary>
/// A leaderboard row. For playerPosition, email carries the rank instead.
/// </summary>
public struct Highscore
{
	public string username;
	public int score;
	public string email;
	
	public Highscore(string _username, int _score, string _email)
	{
		username = _username;
		score = _score;
		email = _email;
	}
}
