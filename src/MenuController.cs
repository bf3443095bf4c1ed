/*
 * On start, seeds two highscores if slot one was never written, then lists the stored slots with
 * times to two decimals until the first unset slot; the start button loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject highscore;

    void Start(){
        // -1 is only the default for an unset key, so it marks slot one as never written.
        if ( PlayerPrefs.GetFloat("highscore_f_1", -1f) == -1f){
            insertInitialHighscore();
        }
        Text text = highscore.GetComponent<Text>();
        text.text = "Highscore\n\n";
        for (int i = 1; i <= 5; i++){
            float score = PlayerPrefs.GetFloat("highscore_f_" + i.ToString(), -1f);
            string name = PlayerPrefs.GetString("highscore_s_" + i.ToString(), "");
            if (score == -1f && i == 1){
                text.text += "no entry";
                break;
            } else if (score == -1f) {
                break;
            }
            text.text += score.ToString("F2") + " - " + name+ "\n";
        }
    }

    void insertInitialHighscore(){
        HighscoreEntry.insertScore("Robin", 18.62f);
        HighscoreEntry.insertScore("Kim", 30.13f);
    }

    public void onStartClick(){
        SceneManager.LoadScene("Game");
    }
}
