/*
 * Runs each round of the game and the menus around it. Start hides the gameplay UI, loads a hidden
 * top banner, configures video ads and sets the medal animators from the saved high score.
 * InicioDeJogo and ReinicioDeJogo reset the values on lancador and taker, restart the music layers
 * and turn on the catcher. After that, Taker calls AtualizarFrequency with the running score on
 * each catch and calls FimDeJogo to end the round. The "highScore" PlayerPrefs key, which Taker
 * writes, is the state they share: medals, trophy tiers and share text are all derived from it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GoogleMobileAds.Api;
public class RestartGame : MonoBehaviour {
	private const string adUnitId = "YOUR_ADMOB_AD_UNIT_ID";
	private const string ADCzoneID = "YOUR_ADCOLONY_ZONE_ID";
	private const string ADCappID = "YOUR_ADCOLONY_APP_ID";
	// Facebook share
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";

	/// <summary>
	/// Step that AtualizarFrequency adds to or subtracts from each difficulty value on every catch.
	/// </summary>
	public float degreFrequency;
    public Taker taker;
    public Lançador lancador;
    public Animator playerAnimator;
    public Animator StarBrown;
    public Animator StarSilver;
    public Animator StarGold;
    public Animator StarDiamond;
    public AudioClip over;
    public AudioClip hSaudio;
    public AudioSource secondAudio;
    public AudioSource secondAudio2;
    public AudioSource ignoreListener;
    public Text scoreText;
    public Text fScoreText;
    public Text hScoreText;
    public GameObject tuto;
    public GameObject finalGroup;
    public GameObject buttomGroup;
    public GameObject buttomStart;
    public GameObject gameName;
    public GameObject buttomRestart;
    public GameObject exitQuestion;
    public GameObject configurations;
    public GameObject medalHint;
    public GameObject configButtom;
    /// <summary>
    /// High score as SetStars() read it at startup, or as the SetStars coroutine last updated it; a
    /// round beat the record only if the saved value now exceeds this.
    /// </summary>
    private int initialHS;
    /// <summary>
    /// Score passed to the previous AtualizarFrequency call, used to detect the moment the score
    /// crosses 300.
    /// </summary>
    private int lastScore;
    /// <summary>
    /// Created in RequestBanner from Start, so Start must run before FimDeJogo or ReinicioDeJogo
    /// call Show or Hide on it.
    /// </summary>
    private BannerView bannerView;

    /// <summary>
    /// The activeSelf check stops repeated taps from starting another erase coroutine while the
    /// hint is already visible.
    /// </summary>
    public void ShowHint(){
        if(!medalHint.activeSelf){
            medalHint.SetActive(true);
            StartCoroutine(EraseHint());
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the hint stays up while Time.timeScale is 0.
    /// </summary>
    IEnumerator EraseHint(){
        yield return new WaitForSeconds(2f);
        medalHint.SetActive(false);
    }

	/// <summary>
	/// First maps the saved high score to a trophy tier from 0 to 4 in "trophy", for example 150 to
	/// tier 2. Then, for "facebook" or "twitter", it opens a share page with localized text. Any
	/// other dest only updates the tier.
	/// </summary>
	public void ShareTo(string dest){      
        int finalHScore = PlayerPrefs.GetInt("highScore");
        if(finalHScore < 50){
            PlayerPrefs.SetInt("trophy", 0);
        }
        else if(finalHScore >= 50 && finalHScore < 100){
            PlayerPrefs.SetInt("trophy", 1);
        }
        else if(finalHScore >= 100 && finalHScore < 200){
            PlayerPrefs.SetInt("trophy", 2);
        }
        else if(finalHScore >= 200 && finalHScore < 300){
            PlayerPrefs.SetInt("trophy", 3);
        }
        else if(finalHScore >= 300){
            PlayerPrefs.SetInt("trophy", 4);
        }
        // Portuguese selects the Portuguese texts; every other system language gets English.
        lang = Application.systemLanguage;
        bool pt = lang == SystemLanguage.Portuguese;
		switch (dest) {
		case "facebook":{
				string link = "https://play.google.com/store/apps/details?id=com.BrimeRen.SakuraCatch";
				// The headline uses this round's taker.Score, while the description below uses the
				// saved high score.
				string name = pt ? "Peguei " + taker.Score + " Sakuras no jogo Sakura Catch!" : "I caught " + taker.Score + " Sakuras in Sakura Catch game!";
				string caption = pt ? "Eita Giovana! Consegue fazer melhor? " : "One does not simply catch all this. Can you beat me?!";
                string trophyText = string.Empty;
				string picture = string.Empty;
                // Tiers 1 to 4 choose a language-specific image and medal sentence; tier 0 takes
                // the default, which uses one image for both languages.
                switch(PlayerPrefs.GetInt("trophy")){
                    case 1:
                        picture = pt ? "http://i.imgur.com/6XtO4og.png" : "http://i.imgur.com/sbeULBM.png";
                        trophyText = pt ? " Consegui a Sakura de Bronze. Jogue agora no Google Play!" : " I got a Bronze Sakura. Try it now on Google Play!";
                        break;
                    case 2:
                        picture = pt ? "http://i.imgur.com/4uhjCk1.png" : "http://i.imgur.com/QKkA3N6.png";
                        trophyText = pt ? " Consegui a Sakura de Prata. Jogue agora no Google Play!" : " I got a Silver Sakura. Try it now on Google Play!";
                        break;
                    case 3:
                        picture = pt ? "http://i.imgur.com/JKGbmyZ.png" : "http://i.imgur.com/F9HCu3a.png";
                        trophyText = pt ? " Consegui a Sakura de Ouro. Jogue agora no Google Play!" : " I got a Gold Sakura. Try it now on Google Play!";
                        break;
                    case 4:
                        picture = pt ? "http://i.imgur.com/6WeIUZy.png" : "http://i.imgur.com/29bwM0K.png";
                        trophyText = pt ? " Consegui a Sakura de Diamante. Jogue agora no Google Play!" : " I got a Diamond Sakura. Try it now on Google Play!";
                        break;
                    default:
                        picture = "http://i.imgur.com/XJBZtt9.png"; 
                        trophyText = pt ? " Jogue agora no Google Play!" : " Try it now on Google Play!";
                        break;
                }
				string description = pt ? "Minha melhor pontuação foi " + finalHScore + " Sakuras." + trophyText : "My high score was " + finalHScore + " Sakuras caught." + trophyText;
				string redirect = "http://www.facebook.com/";
				Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" + WWW.EscapeURL(link) + "&name=" + WWW.EscapeURL(name) + "&caption=" + WWW.EscapeURL(caption) + "&description=" + WWW.EscapeURL(description) + "&picture=" + WWW.EscapeURL(picture) + "&redirect_uri=" + WWW.EscapeURL(redirect));
			}
			break;
		case "twitter":
			{
				string text = pt ? "Peguei " + taker.Score + " Sakuras no jogo Sakura Catch! Consegue fazer melhor?" : "I caught " + taker.Score + " Sakuras in Sakura Catch game! Can you beat me?!";
				Application.OpenURL(TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(text + " #GooglePlay play.google.com/store/apps/details?id=com.BrimeRen.SakuraCatch") + " (Game by @BrimeRen)" +  "  &" + " amp");
			}
			break;
		}
	}

    /// <summary>
    /// Started by FimDeJogo. It shows all four medal images, then walks the tiers from low to high.
    /// A newly reached tier plays its rotation, sets its flag and hSaudio, then waits time seconds
    /// before the next tier. A tier already owned plays over instead. Example: initialHS 60 with
    /// bronze set and a new high of 80 gives bronze the over sound only.
    /// </summary>
    IEnumerator SetStars(float time){
        StarBrown.GetComponent<Image>().enabled = true;
        StarSilver.GetComponent<Image>().enabled = true;
        StarGold.GetComponent<Image>().enabled = true;
        StarDiamond.GetComponent<Image>().enabled = true;
        int finalHS = PlayerPrefs.GetInt("highScore");
        // A new record only counts here if it also reaches 50. Below that, or with no new record,
        // the else branch plays over.
        if(finalHS > initialHS && finalHS >= 50){
            if(finalHS >= 50){
                // Left empty so that an owned tier makes no sound when a higher tier is also
                // reached. Example: with bronze and silver owned and a new high of 210, both stay
                // silent and gold animates.
                if(finalHS >= 100 && StarBrown.GetBool("bronze")){
                }
                else if(StarBrown.GetBool("bronze")){
                    ignoreListener.PlayOneShot(over);
                }
                else{
                    StarBrown.SetBool("rotation", true);
                    StarBrown.SetBool("bronze", true);
                    ignoreListener.PlayOneShot(hSaudio);
                    yield return new WaitForSeconds(time);
                }
            }
            if(finalHS >= 100){
                if(finalHS >= 200 && StarSilver.GetBool("silver")){
                }
                else if(StarSilver.GetBool("silver")){
                    ignoreListener.PlayOneShot(over);
                }
                else{
                    StarSilver.SetBool("rotation", true);
                    StarSilver.SetBool("silver", true);
                    ignoreListener.PlayOneShot(hSaudio);
                    yield return new WaitForSeconds(time);
                }
            }
            if(finalHS >= 200){
                if(finalHS >= 300 && StarGold.GetBool("gold")){
                }
                else if(StarGold.GetBool("gold")){
                    ignoreListener.PlayOneShot(over);
                }
                else{
                    StarGold.SetBool("rotation", true);
                    StarGold.SetBool("gold", true);
                    ignoreListener.PlayOneShot(hSaudio);
                    yield return new WaitForSeconds(time);
                }
            }
            if(finalHS >= 300){
                if(StarDiamond.GetBool("diamond")){
                    ignoreListener.PlayOneShot(over);
                }
                else{
                    StarDiamond.SetBool("rotation",true);
                    StarDiamond.SetBool("diamond", true);
                    ignoreListener.PlayOneShot(hSaudio);
                }
            }
            // Saved so the next round's coroutine compares against the record set in this round.
            initialHS = PlayerPrefs.GetInt("highScore");
        }
        else{
            ignoreListener.PlayOneShot(over);
        }    
    }

    /// <summary>
    /// Called from Start. Sets each medal's rotation and tier flag to true or false from the saved
    /// high score, using the same 50, 100, 200 and 300 thresholds as ShareTo and the coroutine, so
    /// the animators start in step with saved progress.
    /// </summary>
    public void SetStars(){
        initialHS = PlayerPrefs.GetInt("highScore", 0);
        // Bronze
        if(initialHS >= 50){
            StarBrown.SetBool("rotation", true);
            StarBrown.SetBool("bronze", true);
        }
        else{
            StarBrown.SetBool("rotation", false);
            StarBrown.SetBool("bronze", false);
        }
        // Silver
        if(initialHS >= 100){
            StarSilver.SetBool("rotation", true);
            StarSilver.SetBool("silver", true);
        }
        else{
            StarSilver.SetBool("rotation", false);
            StarSilver.SetBool("silver", false);
        }
        // Gold
        if(initialHS >= 200){
            StarGold.SetBool("rotation", true);
            StarGold.SetBool("gold", true);
        }
        else{
            StarGold.SetBool("rotation", false);
            StarGold.SetBool("gold", false);
        }
        // Diamond
        if(initialHS >= 300){
            StarDiamond.SetBool("rotation", true);
            StarDiamond.SetBool("diamond", true);
        }
        else{
            StarDiamond.SetBool("rotation", false);
            StarDiamond.SetBool("diamond", false);
        }
    }

    /// <summary>
    /// Starts play from the start button. It resets timeScale in case the exit prompt froze it,
    /// gives lancador its starting values and swaps the title UI for the restart button. Enabling
    /// taker runs its OnEnable, which zeroes the score. Only this path starts the Lancar coroutine.
    /// </summary>
    public void InicioDeJogo(){
        // Ajustes gerais
        Time.timeScale = 1;
        exitQuestion.SetActive(false);
        tuto.SetActive(true);
        finalGroup.SetActive(false);
        scoreText.gameObject.SetActive(true);
        // Iniciar
        lancador.time = 2f;
        lancador.distanceRate = 2;
        lancador.badSpawnRate = -0.1f;
        // The two extra layers start muted along with the main track; AtualizarFrequency later
        // raises their volume to bring them in.
        secondAudio.volume = 0f;
        secondAudio2.volume = 0f;
        GetComponent<AudioSource>().Play();
        secondAudio.Play();
        secondAudio2.Play();
        taker.enabled = true;
        buttomStart.SetActive(false);
        gameName.SetActive(false);
        buttomGroup.SetActive(false);
        buttomRestart.SetActive(true);
        // Iniciar spawning
        StartCoroutine(lancador.Lancar());
    }

    /// <summary>
    /// Ends a round when Taker calls it. The taker.enabled check lets the score, medal coroutine
    /// and config button run only on the first call of a round, because taker is disabled just
    /// after.
    /// </summary>
    public void FimDeJogo(){
        tuto.SetActive(false);
        bannerView.Show();
        GetComponent<AudioSource>().Stop();
        secondAudio.Stop();
        secondAudio2.Stop();
        finalGroup.SetActive(true);
        if(taker.enabled){
            configButtom.SetActive(true);
            StartCoroutine(SetStars(0.5f));
            finalGroup.SetActive(true);
            // Keeps red and sets green, blue and alpha to 0, hiding the running score, whose text
            // is copied to fScoreText next.
            scoreText.color = new Color(scoreText.color.r, 0,0,0);
            fScoreText.text = scoreText.text;
            hScoreText.gameObject.SetActive(true);
        }
        taker.enabled = false;
        playerAnimator.SetBool("game over", true);
        buttomGroup.SetActive(true);
    }

    /// <summary>
    /// Restarts from the end screen. It hides the medal images, resets lancador values and catcher
    /// speed, hides the banner, reconfigures video ads, restarts the muted music layers, and
    /// destroys leftover "Fruit" objects before re-enabling taker, whose OnEnable zeroes the score.
    /// </summary>
    public void ReinicioDeJogo(){
        // Ajustes para reiniciar o jogo
        Time.timeScale = 1;
        StarBrown.GetComponent<Image>().enabled = false;
        StarSilver.GetComponent<Image>().enabled = false;
        StarGold.GetComponent<Image>().enabled = false;
        StarDiamond.GetComponent<Image>().enabled = false;
        // Reset variables
        tuto.SetActive(true);
        lancador.time = 2f;
        lancador.distanceRate = 2;
        lancador.badSpawnRate = -0.1f;
        taker.velocidade = 2.5f;
        bannerView.Hide();
        RequestVideoConfig();
        secondAudio.volume = 0f;
        secondAudio2.volume = 0f;
        GetComponent<AudioSource>().Play();
        secondAudio.Play();
        secondAudio2.Play();
        GameObject[] fruits;
        // FindGameObjectsWithTag returns only active objects, so inactive fruit and UI boards are
        // left alone.
        fruits = GameObject.FindGameObjectsWithTag("Fruit");
        foreach(GameObject f in fruits){
            Destroy(f);
        }
        taker.enabled = true;
        playerAnimator.SetBool("game over", false);
        GameObject[] UIs;
        UIs = GameObject.FindGameObjectsWithTag("UIBoard");
        foreach(GameObject ui in UIs){
            ui.SetActive(false);
        }
    }

    /// <summary>
    /// Receives the running total after every catch. Music: once the score passes 50, the first
    /// extra layer is set to full volume. Once that layer is full and the score passes 200, the
    /// main and first layers stop and the second layer is set to full. Difficulty depends on three
    /// bands, up to 150, 151 to 175 and above 175, and each catch nudges the values by
    /// degreFrequency within that band's limits.
    /// </summary>
    public void AtualizarFrequency(int pontos){
        if(pontos > 50 && secondAudio.volume < 1f){
            secondAudio.volume = 1f;
        }
        else if(pontos > 200 && secondAudio2.volume < 1f){
            secondAudio.Stop();
            GetComponent<AudioSource>().Stop();
            secondAudio2.volume = 1;
        }
        if(pontos > 175){
            lancador.badSpawnRate = Mathf.Clamp(lancador.badSpawnRate + 2*degreFrequency, -0.1f, 1f);
            // A time still above 1.2 drops straight to 1.2 on the first catch above 175; for
            // example 1.5 minus 0.025 clamps to 1.2.
            lancador.time = Mathf.Clamp(lancador.time - degreFrequency/2, 1f, 1.2f);
            taker.velocidade = Mathf.Clamp(taker.velocidade + 2*degreFrequency, 2.5f, 5);   
        }
        else if(pontos > 150){
            // On entering this band, a distanceRate above 1.5 is cut to 1.5 by the upper limit.
            lancador.distanceRate = Mathf.Clamp(lancador.distanceRate + degreFrequency, 1f, 1.5f);
            lancador.time = Mathf.Clamp(lancador.time + degreFrequency/2, 1f, 1.2f);
            lancador.badSpawnRate = Mathf.Clamp(lancador.badSpawnRate - degreFrequency, -0.1f, 0.4f);   
        }
        else{
            // Example with degreFrequency 0.05 from the starting values: velocidade 2.5 becomes
            // 2.55, time 2 becomes 1.95, and badSpawnRate -0.1 becomes -0.075.
            taker.velocidade = Mathf.Clamp(taker.velocidade + degreFrequency, 2.5f, 4);
            lancador.time = Mathf.Clamp(lancador.time - degreFrequency, 1f, 2f);
            lancador.distanceRate = Mathf.Clamp(lancador.distanceRate - degreFrequency, 1f, 2f);  
            lancador.badSpawnRate = Mathf.Clamp(lancador.badSpawnRate + degreFrequency/2, -0.1f, 0.4f);
        }
        // A 300–304 window is used instead of == 300 because a multi-point catch can jump past
        // 300, for example 298 + 5 = 303; it runs only on the catch that comes from below 300.
        if(pontos >= 300 && pontos < 305 && lastScore < 300){
            lancador.Celebration();
        }
        lastScore = pontos;
    }

    /// <summary>
    /// Set in ShareTo before the share text is chosen.
    /// </summary>
    SystemLanguage lang;

    /// <summary>
    /// RequestBanner runs here so bannerView exists before any round ends. Disabling taker stops
    /// movement and scoring until a start button is pressed.
    /// </summary>
    void Start(){
        RequestVideoConfig();
        RequestBanner();
        SetStars();
        // Ajustar Configurações
        taker.enabled = false;
        buttomRestart.SetActive(false);
        scoreText.gameObject.SetActive(false);
        hScoreText.gameObject.SetActive(false);
        finalGroup.SetActive(false);
    }

    /// <summary>
    /// On Android, KeyCode.Escape is the back button; the activeSelf check keeps a second press
    /// from re-running the pause.
    /// </summary>
    void Update(){
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(!exitQuestion.activeSelf){
                exitQuestion.SetActive(true);
                Time.timeScale = 0f;
            }
        }
    }

    /// <summary>
    /// Pausing leaves the game frozen on the exit question; resuming, as at launch, changes nothing.
    /// </summary>
    void OnApplicationPause(bool status){
        if(status){
            exitQuestion.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    /// <summary>
    /// Resets timeScale before quitting so the game does not stay frozen where Application.Quit has
    /// no effect.
    /// </summary>
    public void Exit(){
        Time.timeScale = 1;
        exitQuestion.SetActive(false);
        Application.Quit();
    }

    /// <summary>
    /// Unfreezes time only when the configurations panel is closed; with it open, time stays as it
    /// is.
    /// </summary>
    public void Back(){
        if(!configurations.activeSelf){
            Time.timeScale = 1;
        }
        exitQuestion.SetActive(false);
    }
    public void ShowConfigs(){
        configurations.SetActive(true);
    }

    /// <summary>
    /// Passes the app id and a single zone id; runs at startup and again on each restart.
    /// </summary>
    private void RequestVideoConfig(){
        AdColony.Configure("version:1.1.5,store:google", ADCappID, new string[] { ADCzoneID });
    }

    /// <summary>
    /// Loads the banner at once but hides it; FimDeJogo shows it at the end of a round.
    /// </summary>
    private void RequestBanner(){
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Hide();
	}
}
