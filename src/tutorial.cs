/*
 * Shows the arrow hints only while the saved high score is below 5. Once the player has touched
 * both the left and right halves of the screen, it hides itself.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {

    public GameObject setas;
    private bool show;
    private bool left, right;
    void OnEnable(){
        show = PlayerPrefs.GetInt("highScore") >= 5 ? false : true;
        if(show){
            setas.SetActive(true);
        }
        else{
            gameObject.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update () {
        if(Input.touches.Length > 0 && show){
            Touch t = Input.GetTouch(0);
            if(t.position.x < Screen.width/2) {
                left = true;
            }
            if(t.position.x > Screen.width/2 ) {
                right = true;
            }
        }
        // The flags are cleared so the next activation needs both sides touched again.
        if(left && right){
            gameObject.SetActive(false);
            left = false;
            right = false;
        }
	}
}
