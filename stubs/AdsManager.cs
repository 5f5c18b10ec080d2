// Stand-in for the ad network (an ad service, not to be had here): showing an ad prints its placement.
using UnityEngine;

public class AdsManager : SingletonBehaviour<AdsManager>
{
    public enum AdPlacement { GameOver, FreeGames, Reward }

    public void ShowAd(AdPlacement placement)
    {
        Debug.Log("Ad: " + placement);
    }
}
