// Stand-in for the OneSignal push plug-in: the start is logged; no notification ever arrives.
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public static UnityBuilder StartInit(string appId)
	{
		return new UnityBuilder { appId = appId };
	}

	public class UnityBuilder
	{
		internal string appId;
		NotificationOpened opened;

		public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
		{
			opened = handler;
			return this;
		}

		public void EndInit()
		{
			Debug.Log("OneSignal: started, app id " + appId + (opened != null ? ", with an opened handler" : ""));
		}
	}
}
