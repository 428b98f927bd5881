/*
 * Checks a string-keyed message hub in its plain and one-argument forms. Listeners added under a
 * key hear broadcasts until they are removed, and typed listeners are called in the order they
 * were added. A key with no listeners is skipped unless the broadcast requires a listener, and a
 * key bound to one payload type rejects a second type. Each test removes every listener it adds,
 * so the key is free again afterwards.
 */
using System;
using Xunit;

public class MessengerTests : SceneTest
{
    [Fact]
    public void ListenersHearBroadcastsUntilRemoved()
    {
        int calls = 0;
        Callback onCall = () => calls++;
        Messenger.AddListener("m.plain", onCall);
        Messenger.Broadcast("m.plain");
        // The second broadcast must reach nobody, so the count stays at 1.
        Messenger.RemoveListener("m.plain", onCall);
        Messenger.Broadcast("m.plain");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void PayloadListenersHearTheArgumentInTheOrderAdded()
    {
        string heard = "";
        Callback<int> a = v => heard += "a" + v, b = v => heard += "b" + v;
        Messenger<int>.AddListener("m.int", a);
        Messenger<int>.AddListener("m.int", b);
        Messenger<int>.Broadcast("m.int", 7);
        Messenger<int>.RemoveListener("m.int", a);
        Messenger<int>.Broadcast("m.int", 8);
        Messenger<int>.RemoveListener("m.int", b);
        // Traced: 7 reaches a and then b, giving "a7b7". After a is removed, 8 reaches only b,
        // adding "b8".
        Assert.Equal("a7b7b8", heard);
    }

    [Fact]
    public void KeyWithoutListenersIsIgnoredUnlessOneIsRequired()
    {
        Callback onCall = () => { };
        Messenger.RemoveListener("m.none", onCall);
        Messenger<string>.Broadcast("m.none", "x");
        Messenger.AddListener("m.none", onCall);
        // With one listener present the required broadcast passes. After that listener is removed,
        // the same call throws.
        Messenger.Broadcast("m.none", MessengerMode.REQUIRE_LISTENER);
        Messenger.RemoveListener("m.none", onCall);
        Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("m.none", MessengerMode.REQUIRE_LISTENER));
    }

    [Fact]
    public void KeyUsedWithTwoPayloadTypesFails()
    {
        Callback<int> onInt = v => { };
        Messenger<int>.AddListener("m.mixed", onInt);
        // Once "m.mixed" holds an int listener, three calls on that key fail: adding a string
        // listener, a string broadcast and a no-argument broadcast.
        Assert.Throws<InvalidCastException>(() => Messenger<string>.AddListener("m.mixed", s => { }));
        Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("m.mixed", "x"));
        Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("m.mixed"));
        Messenger<int>.RemoveListener("m.mixed", onInt);
    }
}
