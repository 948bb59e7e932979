/// <summary>
/// Ad slot ids; the network's real ids are unknown, so these are placeholders.
/// </summary>
public static class Constants
{
    public const string csj_fullScreenVideoAd = "000000001";
    public const string csj_rewardVideoPosId = "000000002";
    public const string csj_rewardVideoPosId2 = "000000003";
    public const string csj_rewardVideoPosId3 = "000000004";
}
