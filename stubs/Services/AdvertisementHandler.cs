// Stands in for the ads plug-in: no ad is shown, a flag says whether ads would be.
using UnityEngine;

public static class AdvertisementHandler
{
    internal static bool shown;

    public static void EnableAds()
    {
        shown = true;
        Debug.Log("ads: on");
    }

    public static void DisableAds()
    {
        shown = false;
        Debug.Log("ads: off");
    }
}
