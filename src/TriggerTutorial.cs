/*
 * Starts the tutorial at tutorialIndex when a Player-tagged collider first enters this trigger and
 * either Player.IsFirstRun accepts its name or StartTutorial's testMode is set. It then shows the
 * shared skip button, optionally localizes frame texts, hides this trigger and activates
 * nextTrigger, so triggers fire in a chain.
 */
using HardCodeLab.TutorialMaster;
using UnityEngine;

public class TriggerTutorial : MonoBehaviour
{
    public int tutorialIndex = 1;
    private bool testMode;
    public bool localizationEnabled;
    public GameObject nextTrigger;
    private bool triggered;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"
            && triggered == false
           )
        {
            // Taken from the StartTutorial singleton at entry, not set here.
            testMode = StartTutorial.ins.testMode;
            if (Player.IsFirstRun(tutorial.tmObject.myTutorials[tutorialIndex].tutorialName) || testMode)
            {
                TutorialStart();
                gameObject.SetActive(false);

                if (nextTrigger)
                {
                    nextTrigger.SetActive(true);
                }

            }

            // Set whether or not the tutorial started, so only the first Player entry counts.
            triggered = true;
        }
    }

    void TutorialStart()
    {
        if (StartTutorial.ins.btnTutorialSkip)
        {
            StartTutorial.ins.btnTutorialSkip.gameObject.SetActive(true);
            StartTutorial.ins.btnTutorialSkip.onClick.AddListener(() => { StartTutorial.ins.TutorialStop(); });
        }

        if (localizationEnabled)
        {
            int key = 1;
            foreach (TutorialMasterScript.frameClass frame in tutorial.tmObject.myTutorials[tutorialIndex].myFrames)
            {
                frame.descriptionText = I2.Loc.Localization.Get(tutorial.tmObject.myTutorials[tutorialIndex].tutorialName + key);
                key++;
            }
        }

        tutorial.Start(tutorialIndex, false);
    }

}
