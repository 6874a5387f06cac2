/*
 * Chooses which purchase buttons to show from the ad state when the menu starts.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoCheck : MonoBehaviour
{
    //small menu buttons
    public GameObject WatchVideo;
    public GameObject orText;
    public GameObject UseGems;
    public GameObject useGemsNoInternet;
    // Start is called before the first frame update
    void Start()
    {
        // The state is read only once, in Start, so an ad that becomes ready later does not bring
        // back the video option.
        if (Advertisement.IsReady() && Advertisement.isInitialized == true)
        {
            WatchVideo.gameObject.SetActive(true);
            orText.SetActive(true);
            UseGems.SetActive(true);
            useGemsNoInternet.SetActive(false);
        }
        else
        {
            WatchVideo.gameObject.SetActive(false);
            orText.SetActive(false);
            UseGems.SetActive(false);
            useGemsNoInternet.SetActive(true);
        }
    }

    
}
