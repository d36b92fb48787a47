/*
 * Counts startingTime down by frame time and shows it rounded on this object's Text. Once it
 * reaches zero, the text becomes "R" at font size 38.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public float startingTime = 0;
    Text displayTimer;

    void Start()
    {
        displayTimer = GetComponent<Text>();
    }
    // Update is called once per frame
    void Update()
    {
        startingTime -= Time.deltaTime;
        // Mathf.Round sends halves to the even number, so 2.5 shows as 2.
        displayTimer.text = (Mathf.Round(startingTime)).ToString();


        if (startingTime > 0)
        {
            displayTimer.text = (Mathf.Round(startingTime)).ToString();
        }
        else
        {
            displayTimer.fontSize = 38;
            displayTimer.text = "R";
        }
    }
}
