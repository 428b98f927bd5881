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
        Messenger.RemoveListener("m.plain", onCall);
        Messenger.Broadcast("m.plain");
        Assert.Equal(1, calls);
    }
}
