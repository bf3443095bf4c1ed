/*
 * Counts elapsed seconds upward while timerRunning is set and shows them with two decimals; other
 * scripts reach it through the static self and stop it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownController : MonoBehaviour
{
    public static CountdownController self;
    private float timePassed;
    public bool timerRunning = true;
    private Text text;

    void Start(){
        self = this;
        timePassed = 0;
        timerRunning = true;
        text = GetComponent<Text>();
    }

    void Update(){
        if(timerRunning){
            timePassed += Time.deltaTime;
        }
        text.text = timePassed.ToString("F2");
    }

    public float getTime(){
        return timePassed;
    }
}
