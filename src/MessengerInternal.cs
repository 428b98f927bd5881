using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

/// <summary>
/// Whether a broadcast needs at least one listener on its key.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

/// <summary>
/// The table and checks that Messenger and Messenger&lt;T&gt; share.
/// </summary>
static internal class MessengerInternal
{
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	/// <summary>
	/// Adds the key for a first listener, so the table read after this finds it.
	/// </summary>
	static public void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
	{
		if (!eventTable.ContainsKey(eventType))
		{
			eventTable.Add(eventType, null);
		}
	}

	/// <summary>
	/// Removing from a key that has no listener removes nothing.
	/// </summary>
	static public void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
	{
		OnListenerAdding(eventType, listenerBeingRemoved);
	}

	/// <summary>
	/// A key with no listener left is dropped.
	/// </summary>
	static public void OnListenerRemoved(string eventType)
	{
		if (eventTable[eventType] == null)
		{
			eventTable.Remove(eventType);
		}
	}

	static public void OnBroadcasting(string eventType, MessengerMode mode)
	{
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
		{
			throw new InvalidOperationException(string.Format("Broadcasting message {0} but no listener found.", eventType));
		}
	}

	static public Exception CreateBroadcastSignatureException(string eventType)
	{
		return new InvalidOperationException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}
}
