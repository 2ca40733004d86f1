// Stand-in for the device's local-notification plugin: nothing is scheduled, each call is printed.
using UnityEngine;

public static class LocalNotification
{
	public static void SendNotification(int _id, long _delaySeconds, string _title, string _message)
	{
		EngineLoop.Out.WriteLine("Notification {0} in {1} s: {2} / {3}", _id, _delaySeconds, _title, _message);
	}

	public static void CancelNotification(int _id)
	{
		EngineLoop.Out.WriteLine("Notification {0} cancelled", _id);
	}
}
