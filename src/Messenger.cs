/*
 * Registers, removes and invokes parameterless callbacks keyed by event name, in a delegate table
 * shared through MessengerInternal. Each add or remove lets MessengerInternal check the key first
 * and then combines the handler into the stored delegate. A broadcast does nothing for a key
 * absent from the table, and otherwise throws MessengerInternal's exception when the stored
 * delegate is not a Callback.
 */
using System;
using System.Collections.Generic;

public static class Messenger 
{ 
	public static void AddListener(string eventType, Callback handler) 
	{ 
		MessengerInternal.OnListenerAdding(eventType, handler);
		// Delegate + appends, so the same handler added twice runs twice per broadcast.
		eventTable[eventType] = (Callback)eventTable[eventType] + handler; 
	} 

	public static void RemoveListener(string eventType, Callback handler) 
	{ 
		MessengerInternal.OnListenerRemoving(eventType, handler); 
		eventTable[eventType] = (Callback)eventTable[eventType] - handler; 
		MessengerInternal.OnListenerRemoved(eventType); 
	} 

	public static void Broadcast(string eventType) 
	{ 
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE); 
	} 

	public static void Broadcast(string eventType, MessengerMode mode) 
	{ 
		MessengerInternal.OnBroadcasting(eventType, mode); 
        
		Delegate d; 
		if (eventTable.TryGetValue(eventType, out d))
		{ 
			Callback callback = d as Callback; 

			if (callback != null) 
			{ 
				callback(); 
			} 
			else 
			{ 
				throw MessengerInternal.CreateBroadcastSignatureException(eventType); 
			} 
		} 
	} 

	static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable; 
}
