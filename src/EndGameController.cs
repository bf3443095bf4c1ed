/*
 * On player contact, this script disables control, stops the shared timer and shows the finish
 * screen with the time and the remembered name; the back button saves the name, records non-empty
 * names as highscores and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndGameController : MonoBehaviour
{
    public GameObject finishScreen;
    public GameObject descriptionField;
    public GameObject scoreName;

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Player"){
            // Removing PlayerController stops input while the finish screen shows.
            Destroy(collision.GetComponent<PlayerController>());
            endGame();
        }
    }

    void endGame(){
        CountdownController.self.timerRunning = false;
        float time = CountdownController.self.getTime();
        descriptionField.GetComponent<Text>().text = "You needed " + time.ToString("F2") 
        + " seconds";
        scoreName.GetComponent<Text>().text = PlayerPrefs.GetString("last_name", "");
        finishScreen.SetActive(true);
    }

    public void OnBackButton(){
        float time = CountdownController.self.getTime();
        string playerName = scoreName.GetComponent<Text>().text;
        PlayerPrefs.SetString("last_name", playerName);
        // An empty name skips the highscore table.
        if(playerName != "" ){
            HighscoreEntry.insertScore(playerName, time);
        }
        SceneManager.LoadScene("Menu");
    }
}
