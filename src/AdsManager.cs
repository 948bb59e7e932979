/*
 * Creates one full-screen video slot and three rewarded-video slots as AdsCellInfo objects in
 * Start, then forwards Ready, Play and DisposeAds calls to them. Other components reach it through
 * the static Instance set in Awake. PlayAds chooses a slot from the ad type and a slot index. When
 * a rewarded slot finishes, its callback runs a game action on Game.Instance. The slot fields stay
 * null until Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Awake assigns this, so it points to whichever AdsManager woke most recently.
    /// </summary>
    public static AdsManager Instance;

    private AdsCellInfo csjfullScreenVideoAd;

    private AdsCellInfo csjRewardVideo;
    private AdsCellInfo csjRewardVideo2;
    private AdsCellInfo csjRewardVideo3;


    [SerializeField]
    public Text information;

    private void Awake()
    {
        // Awake runs before Start, so components that start later can already find the manager
        // here.
        Instance = this;
    }

    /// <summary>
    /// Releases all four slots. CloseAds calls it after logging.
    /// </summary>
    public void DisposeAds()
    {
        csjfullScreenVideoAd.DisposeAds();

        csjRewardVideo.DisposeAds();
        csjRewardVideo2.DisposeAds();
        csjRewardVideo3.DisposeAds();
    }

    // Use this for initialization
    void Start()
    {
      
        csjfullScreenVideoAd = new AdsCellInfo(AdsType.AdsType_csj_fullScreenVideoAd, Constants.csj_fullScreenVideoAd);


        csjRewardVideo = new AdsCellInfo(AdsType.AdsType_csj_RewardVideo, Constants.csj_rewardVideoPosId);
        // Slot 0 grants extra steps, slot 1 unlocks a background, slot 2 reveals the answer;
        // PlayAds picks the slot by this index.
        csjRewardVideo.myPlayFinishEvent = RewardEvent1;

        csjRewardVideo2 = new AdsCellInfo(AdsType.AdsType_csj_RewardVideo, Constants.csj_rewardVideoPosId2);
        csjRewardVideo2.myPlayFinishEvent = RewardEvent2;

        csjRewardVideo3 = new AdsCellInfo(AdsType.AdsType_csj_RewardVideo, Constants.csj_rewardVideoPosId3);
        csjRewardVideo3.myPlayFinishEvent = RewardEvent3;

        Debug.Log("init ads");

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs as the finish callback of slot 0. The finished slot is passed in but not read.
    /// </summary>
    public void RewardEvent1(AdsCellInfo cellInfo)
    {
        Game.Instance.PlayUI.AddExtenCount();

        Debug.Log("获得额外步数");
    }

    public void RewardEvent2(AdsCellInfo cellInfo)
    {
        Game.Instance.BgHandleUI.UnLockBgIcon();

        Debug.Log("观看完毕解锁背景视频");
    }

    public void RewardEvent3(AdsCellInfo cellInfo)
    {
        Game.Instance.FinishRewardShow();

        Debug.Log("获取答案景视频");
    }

    /// <summary>
    /// Forwards Ready to every slot. Like DisposeAds, it needs the slots that Start creates.
    /// </summary>
    public void Ready()
    {
        csjfullScreenVideoAd.Ready();

        csjRewardVideo.Ready();
        csjRewardVideo2.Ready();
        csjRewardVideo3.Ready();
    }


    /// <summary>
    /// rewardSlot selects the rewarded slot (0, 1 or 2); any other value, and the banner type,
    /// plays nothing.
    /// </summary>
    public void PlayAds(AdsType type, int rewardSlot = 0)
    {
        if (type == AdsType.AdsType_csj_banner)
        {

        }
        else if (type == AdsType.AdsType_csj_fullScreenVideoAd)
        {
            csjfullScreenVideoAd.Play();
        }
        else if (type == AdsType.AdsType_csj_RewardVideo && rewardSlot == 0)
        {
            csjRewardVideo.Play();
        }
        else if (type == AdsType.AdsType_csj_RewardVideo && rewardSlot == 1)
        {
            csjRewardVideo2.Play();
        }
        else if (type == AdsType.AdsType_csj_RewardVideo && rewardSlot == 2)
        {
            csjRewardVideo3.Play();
        }
    }

    public void CloseAds()
    {
        Debug.Log("closeAds");

        DisposeAds();
    }


}
