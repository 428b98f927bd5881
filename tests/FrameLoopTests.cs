/*
 * Tests per-frame behaviours driven by Host: FPSCounter's on-screen label, LookAtCam turning
 * toward the main camera, HumanIK setting IK goals from its own or a parent's targets, and
 * EventCall firing its UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class FrameLoopTests : SceneTest
{
    /// <summary>
    /// A loose point at height 1, so IK goals read back as (x, 1, 0).
    /// </summary>
    static Transform Point(float x) { Transform t = new GameObject("p").transform; t.position = new Vector3(x, 1, 0); return t; }

    [Fact]
    public void FPSCounterDrawsTheSmoothedFrameTime()
    {
        new GameObject("fps").AddComponent<FPSCounter>();
        // Two seconds of 20 ms frames, then one 30 ms frame: the expected 21.0 ms lies a tenth of
        // the way from 20 toward 30, and 1000 / 21 ≈ 47.6 shows as 48 fps.
        Host.Run(2, 0.02f);
        Host.Step(0.03f);
        Assert.Equal(new[] { "21.0 ms (48 fps)" }, Host.labels);
    }

    [Fact]
    public void LookAtCamFacesTheMainCameraEachFrame()
    {
        GameObject cam = new GameObject("camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        Transform look = new GameObject("sign").AddComponent<LookAtCam>().transform;
        cam.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        // Only the camera's latest position counts: from (0, 0, -5) the sign at the origin faces
        // (0, 0, -1).
        cam.transform.position = new Vector3(0, 0, -5);
        Host.Step();
        Assert.True(look.forward == new Vector3(0, 0, -1));
    }

    [Fact]
    public void HumanIKSetsHandAndFootGoalsFromItsTargets()
    {
        GameObject body = new GameObject("driver");
        // Inactive while its fields are set, so HumanIK's start-up code only runs at
        // SetActive(true), after the points are in place.
        body.SetActive(false);
        Animator animator = body.AddComponent<Animator>();
        HumanIK ik = body.AddComponent<HumanIK>();
        ik.handPoints = new[] { Point(-1), Point(1) };
        ik.footPoints = new[] { Point(-2), Point(2) };
        ik.handsReach = 0.5f;
        body.SetActive(true);
        body.SendMessage("OnAnimatorIK", 0);
        // Point index 0 feeds the left goal and 1 the right, for hands and feet alike; handsReach
        // comes back as the hand rotation weight.
        Assert.True(animator.GetIKPosition(AvatarIKGoal.RightHand) == new Vector3(1, 1, 0));
        Assert.True(animator.GetIKPosition(AvatarIKGoal.LeftFoot) == new Vector3(-2, 1, 0));
        Assert.Equal(0.5f, animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void HumanIKTakesTargetsFromAParentAndNeedsAnAnimator()
    {
        GameObject rig = new GameObject("rig"), body = new GameObject("driver");
        rig.SetActive(false);
        HumanIKTargets targets = rig.AddComponent<HumanIKTargets>();
        targets.handPoints = new[] { Point(7), Point(8) };
        targets.footPoints = new Transform[0];
        body.transform.SetParent(rig.transform);
        Animator animator = body.AddComponent<Animator>();
        body.AddComponent<HumanIK>();
        rig.SetActive(true);
        body.SendMessage("OnAnimatorIK", 0);
        Assert.True(animator.GetIKPosition(AvatarIKGoal.LeftHand) == new Vector3(7, 1, 0));
        // Added to an active object with no Animator, HumanIK is expected to switch itself off.
        Assert.False(new GameObject("no animator").AddComponent<HumanIK>().enabled);
    }

    [Fact]
    public void EventCallFiresItsListeners()
    {
        int calls = 0;
        EventCall call = new GameObject("call").AddComponent<EventCall>();
        call.onCall = new UnityEvent();
        call.onCall.AddListener(() => calls++);
        call.OnCall();
        Assert.Equal(1, calls);
    }
}
