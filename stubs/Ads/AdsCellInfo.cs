// Plain stand-in for the ad network's slot: no ads are fetched or shown here. A rewarded video
// counts as watched to its end; a full-screen ad grants nothing.
using System;

public class AdsCellInfo
{
    public Action<AdsCellInfo> myPlayFinishEvent;
    readonly AdsType type;
    readonly string posId;

    public AdsCellInfo(AdsType type, string posId)
    {
        this.type = type;
        this.posId = posId;
    }

    public void Ready()
    {
    }

    public void Play()
    {
        Console.WriteLine("ad " + posId + " played");
        if (type == AdsType.AdsType_csj_RewardVideo && myPlayFinishEvent != null)
        {
            myPlayFinishEvent(this);
        }
    }

    public void DisposeAds()
    {
        Console.WriteLine("ad " + posId + " closed");
    }
}
