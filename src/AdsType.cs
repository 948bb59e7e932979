// 广告类型
public enum AdsType
{
    AdsType_csj_banner,
    AdsType_csj_fullScreenVideoAd,
    /// <summary>
    /// Only this type makes the ad stub call myPlayFinishEvent.
    /// </summary>
    AdsType_csj_RewardVideo,
}
