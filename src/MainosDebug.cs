/*
 * Debug overlay of IMGUI buttons that call MainosManager to request, show and destroy banner,
 * interstitial and rewarded video ads. The two show buttons take their labels from the manager's
 * status strings, which are queried on every GUI pass.
 */
using UnityEngine;

public class MainosDebug : MonoBehaviour
{
    public MainosDebug()
    {

    }

    bool iLoaded = false;

    public void OnGUI()
    {

        // Font size follows screen width: a screen 1080 pixels wide gives 37.
        GUI.skin.button.fontSize = (int)(0.035f * Screen.width);

        // Buttons are 35% of the width by 15% of the height, in a left column at 10% and a right
        // one at 55%. Rows sit 17.5% apart starting 5% down, leaving a 2.5% gap between them.
        float wi = 0.35f * Screen.width;
        float hi = 0.15f * Screen.height;
        float xku = 0.1f * Screen.width;
        float xkuOikea = 0.55f * Screen.width;

        Rect buttonRect = new Rect(xku, 0.05f * Screen.height, wi, hi);
        if (GUI.Button(buttonRect, "Request\nBanner"))
        {
            MainosManager.Instance.RequestBanner();
        }

        Rect buttonRectTwo = new Rect(xku, 0.225f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectTwo, "Destroy\nBanner"))
        {
            MainosManager.Instance.DestroyBanner();
        }

        Rect buttonRectThree = new Rect(xku, 0.4f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectThree, "Request\nInterstitial"))
        {
            MainosManager.Instance.RequestInterstitial();
        }

        Rect buttonRectFour = new Rect(xku, 0.575f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectFour, MainosManager.Instance.strInterstitialStatus()))
        {
            MainosManager.Instance.ShowInterstitial();
        }

        Rect buttonRectFive = new Rect(xku, 0.75f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectFive, "Destroy\nInterstitial"))
        {
            MainosManager.Instance.DestroyInterstitial();
        }

        // The rewarded-video buttons share rows three and four with the interstitial request and
        // show buttons, in the right column.
        Rect buttonRectSix = new Rect(xkuOikea, 0.4f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectSix, "Request\nRewarded Video"))
        {
            MainosManager.Instance.RequestRewardBasedVideo();
        }

        Rect buttonRectSeven = new Rect(xkuOikea, 0.575f * Screen.height, wi, hi);
        if (GUI.Button(buttonRectSeven, MainosManager.Instance.strRewardedStatus()))
        {
            MainosManager.Instance.ShowRewardBasedVideo();
        }

    }


}
