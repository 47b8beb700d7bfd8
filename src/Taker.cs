/*
 * Controls the player's catcher. Update moves it left or right by touch and keeps the head sprite
 * inside the camera's view. Pontuar takes the result of each catch: a positive value adds to the
 * score, plays a sound, reports the running total to RestartGame and saves any new high score,
 * while a value below 1 ends the round. OnEnable zeroes the score, so enabling the component
 * starts a round.
 */
using UnityEngine;
using UnityEngine.UI;

public class Taker : MonoBehaviour {

	public Animator animator;
    public RestartGame gameControl;
    public SpriteRenderer head;
    public AudioClip point;
    public AudioClip point5;
    public AudioSource ignoreListener;
    /// <summary>
    /// Width of the head sprite, read on each enable; it is used so the whole head stays on screen.
    /// </summary>
    private float headSizeX;
    public float velocidade;
    public int Score;
    public Text scoreText;
    public Text highScoreText;
    /// <summary>
    /// World x of the screen's left and right edges, taken once from the main camera in Awake.
    /// </summary>
    private float leftBorder;
    private float rightBorder;
    void OnEnable(){
        headSizeX = head.bounds.size.x;
        animator.SetBool("game over", false);
        scoreText.color = new Color(0,0,0,0.5f);
        Score = 0;
        scoreText.fontSize = 80;
        scoreText.text = Score+"";
    }
    public void Pontuar(int pontos){
        animator.SetTrigger("recive");
        // Zero or less ends the round and leaves Score unchanged.
        if(pontos < 1){
            gameControl.FimDeJogo();
        }
        else{
            if(pontos == 1){
                ignoreListener.PlayOneShot(point);
            }
            else{
                // Any value above 1 plays the point5 clip.
                ignoreListener.PlayOneShot(point5);
            }
            Score += pontos;
            // Passes the running total, not this catch's points, because the difficulty bands
            // depend on the total.
            gameControl.AtualizarFrequency(Score);
            scoreText.text = Score+"";
            // The record is saved and flushed at once, so the SetStars coroutine reads it at game
            // over. The red tint stays for the rest of the round until OnEnable resets it.
            if(Score > PlayerPrefs.GetInt("highScore")){
                scoreText.color = new Color(1,0,0,0.5f);
                PlayerPrefs.SetInt("highScore", Score);
                highScoreText.text = PlayerPrefs.GetInt("highScore")+"";
            PlayerPrefs.Save();
            }
        }
    }
    public void Awake(){
        highScoreText.text = PlayerPrefs.GetInt("highScore", 0)+"";
        leftBorder  = Camera.main.ViewportToWorldPoint(new Vector2(0,0)).x;
        rightBorder = Camera.main.ViewportToWorldPoint(new Vector2(1,0)).x;
    }

    // Update is called once per frame
    void Update () {
        Movimentar();
        // Example: with borders -3 and 3 and a head 1 unit wide, x stays in -2.5 to 2.5.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x,leftBorder + headSizeX/2,rightBorder - headSizeX/2),transform.position.y);
	}
    /// <summary>
    /// Reads only the first touch. The left half of the screen moves the catcher left at velocidade
    /// units per second and the right half moves it right; a touch exactly on the centre line does
    /// not move it.
    /// </summary>
    public void Movimentar(){
        if(Input.touches.Length > 0){
                 Touch t = Input.GetTouch(0);
                 if(t.phase == TouchPhase.Began){
                    animator.SetTrigger("move");
                 }
                if(t.phase != TouchPhase.Ended){
                    animator.SetBool("moving", true);
                }
                else{
                    animator.SetBool("moving", false);
                }
                if(t.position.x < Screen.width/2) {
                    transform.Translate(Vector2.right*-1*velocidade*Time.deltaTime);
                }
                if(t.position.x > Screen.width/2 ) {
                    transform.Translate(Vector2.right*velocidade*Time.deltaTime);
                }
        }
    }
}
