/*
 * Shows the tutorial text after five seconds, and destroys itself once the saved Tutorial value
 * reaches 5, checked at start and every frame.
 */
using UnityEngine;

public class TutorialText : GameClass
{
    public GameObject tutorialText;
    private float timeToShow;

    void Start()
    {
        //Don't overstay your welcome.
        if (GetSaveManager().GetSaveData("Tutorial") >= 5)
        {
            Destroy(this.gameObject);
        }
        else
        {
            tutorialText.SetActive(false);
        }
    }

    void Update()
    {
        timeToShow += Time.deltaTime;

        if (timeToShow >= 5)
        {
            tutorialText.SetActive(true);
        }

        //Don't overstay your welcome.
        if (GetSaveManager().GetSaveData("Tutorial") >= 5)
        {
            Destroy(this.gameObject);
        }
    }
}
