/*
 * Drives the scene components that join the message hub to Unity events. Broadcaster components
 * send their key and value, and listener components forward what they hear to an inspector event.
 * A register component signs up listeners on inactive children, and listeners leave the hub when
 * disabled or destroyed. Everything the events receive lands in the shared heard list. A
 * required-listener broadcast that throws is used as proof that a key has no listener left.
 */
using System.Collections.Generic;
using UnityEngine;
using xLib.Msn.Broadcast;
using xLib.Msn.Listen;
using xLib.Msn.Register;
using xLib.xEventClass;
using Xunit;

public class MsnTests : SceneTest
{
    /// <summary>
    /// Records, in order, every key or value that the listener events receive. xUnit builds a new
    /// instance for each test, so the list starts empty.
    /// </summary>
    readonly List<object> heard = new List<object>();

    static GameObject Inactive() { GameObject go = new GameObject("msn"); go.SetActive(false); return go; }

    /// <summary>Set up as in the inspector: on an inactive object, awake when activated.</summary>
    MsnListen Listener(GameObject go, string key)
    {
        MsnListen l = go.AddComponent<MsnListen>();
        l.key = key;
        l.eventUnity = new EventUnity();
        l.eventUnity.AddListener(() => heard.Add(key));
        return l;
    }

    /// <summary>
    /// The required-listener broadcast throws only when nothing is registered under the key, so
    /// this asserts that the key is empty.
    /// </summary>
    static void NoListener(string key) => Assert.Throws<System.InvalidOperationException>(() => Messenger.Broadcast(key, MessengerMode.REQUIRE_LISTENER));

    [Fact]
    public void BroadcastersReachListenerEvents()
    {
        GameObject go = Inactive(), b = new GameObject("broadcasters");
        Listener(go, "u");
        var lb = go.AddComponent<MsnListenBool>(); lb.key = "b"; lb.eventBool = new EventBool(); lb.eventBool.AddListener(v => heard.Add(v));
        var lf = go.AddComponent<MsnListenFloat>(); lf.key = "f"; lf.eventFloat = new EventFloat(); lf.eventFloat.AddListener(v => heard.Add(v));
        var li = go.AddComponent<MsnListenInt>(); li.key = "i"; li.eventInt = new EventInt(); li.eventInt.AddListener(v => heard.Add(v));
        var ls = go.AddComponent<MsnListenString>(); ls.key = "s"; ls.eventString = new EventString(); ls.eventString.AddListener(v => heard.Add(v));
        // The listener fields are all set before this activation, so each listener has its key
        // when it registers.
        go.SetActive(true);
        var bu = b.AddComponent<MsnBroadcast>(); bu.key = "u";
        var bb = b.AddComponent<MsnBroadcastBool>(); bb.key = "b"; bb.value = true;
        var bf = b.AddComponent<MsnBroadcastFloat>(); bf.key = "f"; bf.value = 1.5f;
        var bi = b.AddComponent<MsnBroadcastInt>(); bi.key = "i"; bi.value = 4;
        var bs = b.AddComponent<MsnBroadcastString>(); bs.key = "s"; bs.value = "hi";
        bu.Broadcast(); bb.Broadcast(); bf.Broadcast(); bi.Broadcast(); bs.Broadcast();
        // The plain listener still hears BroadcastDynamic("u") after the stored key changes, so
        // that call takes its key from the argument. The typed calls take their values from their
        // arguments.
        bu.key = "other";
        bu.BroadcastDynamic("u"); bb.BroadcastDynamic(false); bf.BroadcastDynamic(2.5f); bi.BroadcastDynamic(5); bs.BroadcastDynamic("yo");
        // The five stored values arrive first and the five dynamic ones follow, each group in the
        // order it was broadcast.
        Assert.Equal(new object[] { "u", true, 1.5f, 4, "hi", "u", false, 2.5f, 5, "yo" }, heard);
    }

    [Fact]
    public void RegisterChildRegistersInactiveChildrenUntilDestroyed()
    {
        GameObject root = Inactive(), child = Inactive();
        child.transform.SetParent(root.transform);
        Listener(child, "c");
        root.AddComponent<MsnRegisterChild>();
        // The child is still inactive after the root wakes, so it is heard only because the
        // register component signed it up.
        root.SetActive(true);
        Messenger.Broadcast("c");
        Assert.Single(heard);
        Object.Destroy(root);
        // Unity finishes destroying objects at the end of a frame, so one step must pass before
        // the key is checked.
        Host.Step();
        NoListener("c");
    }

    [Fact]
    public void ListenerLeavesWhenDisabledWithoutWorkDisabledOrDestroyed()
    {
        GameObject go = Inactive();
        MsnListen l = Listener(go, "d");
        go.SetActive(true);
        // A disabled listener keeps working by default, so this broadcast still reaches it and is
        // the first of the two counted.
        l.enabled = false;
        Messenger.Broadcast("d");
        l.enabled = true;
        l.workDisabled = false;
        // With workDisabled off, disabling removes the listener. Re-enabling it adds it back in
        // time for the second counted broadcast.
        l.enabled = false;
        NoListener("d");
        l.enabled = true;
        Messenger.Broadcast("d");
        Assert.Equal(2, heard.Count);
        // Destroying only the component, and then stepping once, also frees the key.
        Object.Destroy(l);
        Host.Step();
        NoListener("d");
    }
}
