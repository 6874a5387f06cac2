// Stand-in for the Android local notification plug-in (LocalNotification): the notification and its delay are logged.
using UnityEngine;

public static class LocalNotification
{
	public enum NotificationExecuteMode
	{
		Inexact,
		Exact,
		ExactAndAllowWhileIdle
	}

	public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		Debug.Log("LocalNotification: #" + id + " in " + delaySeconds + " s (" + executeMode + "): " + title + " / " + message);
	}
}
