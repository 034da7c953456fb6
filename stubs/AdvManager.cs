// Stand-in for the ad service: shows no ad, only counts the ads asked for.
using UnityEngine;

public class AdvManager : MonoBehaviour
{
    public static AdvManager instance;
    /// <summary>Whether a rewarded ad is ready.</summary>
    public bool incentivizedAvailable = true;
    public int adsShown;

    void Awake() {
        instance = this;
    }

    public bool isIncentivizedAvailable() => incentivizedAvailable;

    public void showAd() {
        adsShown++;
    }
}
