using UnityEngine;
using UnityEngine.SceneManagement;
public class OneSignalNotifi : MonoBehaviour
{
    static OneSignal.NotificationOpened sg;
    // Start is called before the first frame update
    void Start()
    {
        // Starts OneSignal when this object's Start runs; notification taps are routed to
        // HandleNotificationOpened.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
                  .HandleNotificationOpened(HandleNotificationOpened)
                  .EndInit();
    }

    // gets called when tapped on the notification
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
