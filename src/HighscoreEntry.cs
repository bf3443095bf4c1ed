/*
 * Stores the five best (lowest) times in ascending PlayerPrefs slots; an unset slot reads as 1e10,
 * so any time fills it. A displaced entry is reinserted recursively, e.g. 18.62, 30.13 plus 20
 * gives 18.62, 20, 30.13.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreEntry : MonoBehaviour
{
    public static void insertScore(string name, float score){
        for (int i=1; i <= 5; i++){
            float hscore = PlayerPrefs.GetFloat("highscore_f_"+i.ToString(), 10000000000f);
            if (hscore > score){
                string currentName = PlayerPrefs.GetString("highscore_s_"+i.ToString(), "");
                // store current score for next round
                PlayerPrefs.SetFloat("highscore_f_"+i.ToString(), score);
                PlayerPrefs.SetString("highscore_s_"+i.ToString(), name);
                insertScore(currentName, hscore);
                break;
            }
        }
    }
}
