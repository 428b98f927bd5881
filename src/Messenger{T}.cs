using System;
using System.Collections.Generic;

/// <summary>
/// One-argument events stored in the same table as Messenger. Using a key with a second payload
/// type fails: the casts in Add and Remove throw, and Broadcast throws a signature exception.
/// </summary>
public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		// The indexer reads an existing entry and throws KeyNotFoundException if the key is
		// absent.
		Messenger<T>.eventTable[eventType] = (Callback<T>)Messenger<T>.eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		Messenger<T>.eventTable[eventType] = (Callback<T>)Messenger<T>.eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Messenger<T>.Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate @delegate;
		// A missing key is ignored. An entry of another type makes the as-cast return null, which
		// throws below.
		if (Messenger<T>.eventTable.TryGetValue(eventType, out @delegate))
		{
			Callback<T> callback = @delegate as Callback<T>;
			if (callback != null)
			{
				// Runs every handler synchronously in the order added. A throwing handler stops
				// the rest.
				callback(arg1);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}

	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}
