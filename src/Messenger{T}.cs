/*
 * Same keyed messaging as Messenger, but for callbacks that take one argument of type T. It writes
 * into the same shared MessengerInternal table, so one key holds one delegate type. A broadcast on
 * a key registered with another signature fails the Callback<T> cast and throws.
 */
using System;
using System.Collections.Generic;

public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// Delegate - removes the last added copy of the handler, and leaves the entry unchanged if
		// the handler was never added.
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T> callback = d as Callback<T>;
			if (callback != null)
			{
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
