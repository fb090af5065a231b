/*
 * Initializes the ad service, keeps its object alive across scene loads and then loads scene 1.
 * ShowAds uses a static counter that every caller shares. It shows a pausing ad when the counter
 * passes 3, then resets the counter to 0.
 */
using UnityEngine;

using UnityEngine.Advertisements;


public class AdvertMaster : MonoBehaviour {

	public static AdvertMaster me;
	public static int myAdsCounter;

    void Awake() {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
        DontDestroyOnLoad(transform.gameObject);
        // Starting at 2 means the second ShowAds call shows an ad (3, then 4 > 3), and after that
        // every fourth call does.
        myAdsCounter = 2;
    }

    void Start () {
        me = this;
       Application.LoadLevel(1);
	}

    public void ShowAds() {
    myAdsCounter++;
        if (myAdsCounter > 3)
    {
        ShowOptions options = new ShowOptions();
        options.pause = true;
        options.resultCallback = result =>
        {
            Debug.Log(result.ToString());

        };

        Advertisement.Show(null, options);
        myAdsCounter = 0;
    }


    }
}
