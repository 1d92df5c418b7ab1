using System;
using System.Collections.Generic;

/// <summary>
/// Named message listeners; MessengerHelper clears them all when it is disabled.
/// </summary>
public static class Messenger
{
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void Cleanup()
	{
		eventTable.Clear();
	}
}
