/*
 * Localizes the game's interface for Portuguese, Spanish and, for any other system language,
 * English. Awake writes the fixed labels into the assigned Text components, and LocalizateText
 * returns status messages by key on demand for the leaderboard screens. Both switch on
 * Application.systemLanguage at the moment they run, so no language state is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : MonoBehaviour
{
	public Text play;
	public Text score;
	public Text best;
	public Text upMessage;
	public Text nameText;
	public Text nameHint;
	public Text emailHint;
	public Text yes;
	public Text onlySee;
	public Text no;
	public Text worldRanking;
	public Text exit;
	public Text back;
	public Text exitMessage;
	public Text animationToggle;
	public Text musicToggle;
	public Text effectsToggle;
	public Text clearData;
	
	/// <summary>
	/// Runs once when the component loads. Every Text field must be assigned, or the first missing
	/// one throws and the labels after it stay unset.
	/// </summary>
	void Awake()
	{
		// The device language is read here only once, so a later language change doesn't update
		// these labels. Only Portuguese and Spanish have cases, and every other language falls to
		// the English default.
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Portuguese:
			play.text = "JOGAR";
			score.text = "Pontos:";
			best.text = "Melhor:";
			upMessage.text = "Gostaria de subir sua melhor pontuação e ver sua posição no Ranking Mundial? É necessário conexão com a internet.";

			nameText.text = "Nome:";
			nameHint.text = "ou um apelido legal...";
			emailHint.text = "esse é opcional...";
			yes.text = "Subir e ver";
			onlySee.text = "Ver o top10";
			no.text = "Voltar";
			worldRanking.text = "Ranking Mundial";
			exit.text = "SIM";
			back.text = "NÃO";
			exitMessage.text = "Deseja sair?";
			animationToggle.text = "Animação de fundo";
			musicToggle.text = "Música";
			effectsToggle.text = "Efeitos";
			clearData.text = "Apagar dados";

			break;
		case SystemLanguage.Spanish:
			play.text = "Jugar";
			score.text = "Puntos:";
			best.text = "Mejor:";
			upMessage.text = "¿Quieres subir su mejor puntuación y ver su posición en el Clasificación Mundial? Se necesita conexión a Internet.";
			
			nameText.text = "Nombre:";
			nameHint.text = "o un apodo legal...";
			emailHint.text = "esto es opcional...";
			yes.text = "Subir y ver";
			onlySee.text = "Ver el top10";
			no.text = "Retorno";
			worldRanking.text = "Clasificacion Mundial";
			exit.text = "SÍ";
			back.text = "NO";
			exitMessage.text = "¿Usted desea salir?";
			animationToggle.text = "Animación de fondo";
			musicToggle.text = "Música";
			effectsToggle.text = "Efectos";
			clearData.text = "Borrar datos";
			
			break;
		default:
			play.text = "Play";
			score.text = "Score:";
			best.text = "Best:";
			upMessage.text = "Would you like to upload your best score and see your position at the Worldwide Ranking? It needs internet connection.";
			
			nameText.text = "Name:";
			nameHint.text = "or a cool nickname...";
			emailHint.text = "this is optional...";
			yes.text = "Up and see";
			onlySee.text = "See the top10";
			no.text = "Back";
			worldRanking.text = "Worldwide Ranking";
			exit.text = "YES";
			back.text = "NO";
			exitMessage.text = "Do you want to quit?";
			animationToggle.text = "Background animations";
			musicToggle.text = "Music";
			effectsToggle.text = "Effects";
			clearData.text = "Erase data";
			
			break;
		}
	}
	
	/// <summary>
	/// Maps a key to a message in the current language. For example, "Connection_Error" on a
	/// Spanish system returns "Error de conexión". Keys are case-sensitive, and an unknown key
	/// returns "Invalid Text Error" in every language.
	/// </summary>
	public string LocalizateText(string subject)
	{
		switch (subject)
		{
		// Each key has its own nested language switch whose returns end the case, so no break is
		// needed.
		case "Name_Warning":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Atenção: Seu nome não poderá ser trocado depois";
			case SystemLanguage.Spanish:
				return "Advertencia: Su nombre no se puede cambiar más adelante";
			default:
				return "Warning: Your name can't be changed later";
			}	
			
		case "Name_Empty_Warning":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Preencha o campo Nome";
			case SystemLanguage.Spanish:
				return "Rellene el campo de Nombre";
			default:
				return "Fill in the Name field";
			}	
			
		case "Connection_Error":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Erro de conexão";
			case SystemLanguage.Spanish:
				return "Error de conexión";
			default:
				return "Connection error";
			}
			
		case "Name_In_Use":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Este nome já está em uso";
			case SystemLanguage.Spanish:
				return "Nombre ya en uso";
			default:
				return "Name already in use";
			}
			
		case "Name_Invalid":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Não utilize espaços ou caracteres especiais no Nome";
			case SystemLanguage.Spanish:
				return "No utilice espacios ni caracteres especiales en el Nombre";
			default:
				return "Do not use spaces or special characters in the Name";
			}		
			
		case "Email_Invalid":
			switch (Application.systemLanguage)
			{
			case SystemLanguage.Portuguese:
				return "Não utilize espaços ou caracteres especiais no Email";
			case SystemLanguage.Spanish:
				return "No utilice espacios ni caracteres especiales en el Email";
			default:
				return "Do not use spaces or special characters in the Email";
			}	
		
		default:
			return "Invalid Text Error";			
		}			

			
	}
}
