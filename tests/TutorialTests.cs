/*
 * Tests how tutorials start. On a first run a starter component plays a tutorial after a delay,
 * fills frame texts from localization terms and shows a skip button that stops play. On later runs
 * it plays only in test mode. Trigger components start their tutorial when the player enters and
 * activate the next trigger in the chain, but they do nothing when that tutorial was already seen.
 */
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : SceneTest
{
    readonly TutorialMasterScript tm;
    readonly Button skip;

    public TutorialTests()
    {
        Player.Load();
        tm = new GameObject("TutorialMaster").AddComponent<TutorialMasterScript>();
        // Builds two tutorials with three empty frames each. The tests read frame texts and play
        // state from these.
        foreach (string name in new[] { "Driving", "Fuel" })
        {
            var t = new TutorialMasterScript.tutorialClass { tutorialName = name };
            for (int i = 0; i < 3; i++) t.myFrames.Add(new TutorialMasterScript.frameClass());
            tm.myTutorials.Add(t);
        }
        skip = new GameObject("Skip").AddComponent<Button>();
        // The skip button starts hidden so the tests can see the starter show it.
        skip.gameObject.SetActive(false);
    }

    StartTutorial Starter(bool testMode)
    {
        var go = new GameObject("Tutorial");
        // The object is inactive while the fields are set, so they are in place before the
        // component wakes.
        go.SetActive(false);
        StartTutorial st = go.AddComponent<StartTutorial>();
        st.btnTutorialSkip = skip;
        st.localizationEnabled = true;
        st.testMode = testMode;
        go.SetActive(true);
        return st;
    }

    [Fact]
    public void FirstRunPlaysAfterDelayWithTermTextsUntilSkipped()
    {
        Starter(false);
        // Nothing plays at 1.9 s, and play has begun by 2.1 s, so the delay ends in between.
        Host.Run(1.9f);
        Assert.False(tutorial.isPlaying || skip.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(tutorial.isPlaying && skip.gameObject.activeSelf);
        // Because localizationEnabled is set, the third frame of the first tutorial gets its text
        // from a term.
        Assert.Equal("Follow the route on the mini map. Every crash cuts your pay.", tm.myTutorials[0].myFrames[2].descriptionText);
        skip.onClick.Invoke();
        Assert.False(tutorial.isPlaying || skip.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void LaterRunPlaysOnlyInTestMode(bool testMode, bool plays)
    {
        // This call marks "Driving" as seen, so the starter treats the run as a later one.
        Player.IsFirstRun("Driving");
        Starter(testMode);
        Host.Run(3);
        Assert.Equal(plays, tutorial.isPlaying);
    }

    [Fact]
    public void TriggerStartsOnPlayerAndHandsOnTheChain()
    {
        Starter(false);
        var trigger = new GameObject("FuelTrigger");
        var next = new GameObject("NextTrigger");
        next.SetActive(false);
        TriggerTutorial tt = trigger.AddComponent<TriggerTutorial>();
        tt.nextTrigger = next;
        // A collider tagged Traffic is ignored: the trigger stays active, the next trigger stays
        // inactive and nothing plays.
        trigger.SendMessage("OnTriggerEnter", new GameObject("Car") { tag = "Traffic" }.AddComponent<Collider>());
        Assert.True(trigger.activeSelf && !next.activeSelf && !tutorial.isPlaying);

        trigger.SendMessage("OnTriggerEnter", new GameObject("Truck") { tag = "Player" }.AddComponent<Collider>());
        // On a Player collider the trigger turns itself off and activates the next one, and the
        // tutorial plays with skip shown.
        Assert.True(!trigger.activeSelf && next.activeSelf && tutorial.isPlaying && skip.gameObject.activeSelf);
    }

    [Fact]
    public void SeenTriggerTutorialLeavesTheChain()
    {
        // "Fuel" is marked as seen beforehand, so the player entering changes nothing.
        Player.IsFirstRun("Fuel");
        Starter(false);
        var trigger = new GameObject("FuelTrigger");
        var next = new GameObject("NextTrigger");
        next.SetActive(false);
        trigger.AddComponent<TriggerTutorial>().nextTrigger = next;
        trigger.SendMessage("OnTriggerEnter", new GameObject("Truck") { tag = "Player" }.AddComponent<Collider>());
        Assert.True(trigger.activeSelf && !next.activeSelf && !tutorial.isPlaying);
    }
}
