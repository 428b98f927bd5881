/*
 * Starts the tutorial at tutorialIndex after delayStart seconds, but only when Player.IsFirstRun
 * accepts its name or testMode is set. Before starting, it shows the skip button wired to
 * TutorialStop and, if localization is enabled, fills in each frame's text; TutorialStop stops a
 * playing tutorial and hides the button.
 */
using System.Collections;
using HardCodeLab.TutorialMaster;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


public class StartTutorial : Singleton<StartTutorial>
{
    public bool testMode;
    public int tutorialIndex; // 0
    public float delayStart = 2;
    public bool localizationEnabled;
    public Button btnTutorialSkip;

    void Start()
    {
        if (Player.IsFirstRun(tutorial.tmObject.myTutorials[tutorialIndex].tutorialName) || testMode)
        {
            StartCoroutine(TutorialStart());
        }
    }

    IEnumerator TutorialStart()
    {
        yield return new WaitForSeconds(delayStart);
        if (btnTutorialSkip)
        {
            btnTutorialSkip.gameObject.SetActive(true);
            btnTutorialSkip.onClick.AddListener(() => { TutorialStop(); });
        }

        if (localizationEnabled)
        {
            // Keys are the tutorial name plus a 1-based frame number, so a tutorial named Intro
            // reads Intro1, Intro2 and so on.
            int key = 1;
            foreach (TutorialMasterScript.frameClass frame in tutorial.tmObject.myTutorials[tutorialIndex].myFrames)
            {
                frame.descriptionText = I2.Loc.Localization.Get(tutorial.tmObject.myTutorials[tutorialIndex].tutorialName + key);
                key++;
            }
        }

        tutorial.Start(tutorialIndex, false);
    }


    public void TutorialStop()
    {
        if (tutorial.isPlaying)
        {
            tutorial.Stop();
        }


        if (btnTutorialSkip)
        {
            btnTutorialSkip.gameObject.SetActive(false);
        }
    }

}
