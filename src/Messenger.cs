using System;
using System.Collections.Generic;

/// <summary>
/// Named message listeners; MessengerHelper clears them all when it is disabled.
/// </summary>
public static class Messenger
{
	static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

	public static void AddListener(string eventType, Action handler)
	{
		listeners.TryGetValue(eventType, out Action old);
		listeners[eventType] = old + handler;
	}

	public static void Broadcast(string eventType)
	{
		if (listeners.TryGetValue(eventType, out Action handler) && handler != null)
		{
			handler();
		}
	}

	public static void Cleanup()
	{
		listeners.Clear();
	}
}
