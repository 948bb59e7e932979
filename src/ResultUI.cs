/*
 * Win screen shown after a pass is completed. It uses saved progress to decide whether the
 * next-pass button is available, shows a tip, and on Next may play a full-screen ad before asking
 * Game to move on. It also holds a separate extra panel that offers an optional ad or can be
 * dismissed, plus a button that opens an external review page.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultUI : MonoBehaviour, IUIManager
{

    [SerializeField]
    Button nextBtn;
    [SerializeField]
    private Text tips;

    [SerializeField]
    private GameObject externObj;

    bool isHaveShow;
    public void Init()
    {

    }
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        int maxPassId = GameData.GetSavePassId(Game.Instance.GameMode);
        int curPassId = Game.Instance.PassId + 1;

        // Game saves PassId+1 before this runs, so after winning pass 5 progress is at least 6 and
        // Next shows. After the last pass, 223 is never saved, so Next stays hidden.
        if (curPassId <= maxPassId)
        {
            this.nextBtn.gameObject.SetActive(true);
        }
        else
        {
            this.nextBtn.gameObject.SetActive(false);

        }

        tips.text = Tips.GetTips();

        externObj.SetActive(false);
        isHaveShow = false;

    }
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Game.Instance.GotoSelPassUI();
    }
    public void RefreshClick()
    {
        Game.Instance.GotoPlayUI();
    }

    bool UpdateExternState()
    {
        int curPassId = Game.Instance.PassId;
        // True for passes 20, 30, 40 and so on. Pass 10 or 25 returns false.
        if (20 <= curPassId && curPassId % 10 == 0)
        {
            this.isHaveShow = true;
            externObj.SetActive(true);
            return true;
        }
        return false;
    }

    public void NextClick()
    {
        
        int sumPassTotal = 0;
        GameMode gameMode = Game.Instance.GameMode;
        int curPassId = Game.Instance.PassId;
        
        // 根据关卡模式进行插页广告
        if (sumPassTotal  == 0)
        {
            // First mode: the ad plays on passes 6, 12, 18 and so on. Second mode: it plays on 8,
            // 12, 16 and so on. Pass 4 there gets no ad because 4 < 8.
            int per = 6;
            int modCount = 6;
            if (gameMode == GameMode.GameMode_002)
            {
                per = 8;
                modCount = 4;
            }
            if(per <= curPassId && curPassId % modCount == 0)
            {
                // The ad is requested before moving on, and both paths end in GotoNextPlayUI.
                AdsManager.Instance.PlayAds(AdsType.AdsType_csj_fullScreenVideoAd, 0);
                Game.Instance.GotoNextPlayUI();
                return;
            }
            else
            {
                Game.Instance.GotoNextPlayUI();
            }

        }
        else
        {
            if (this.isHaveShow == true || this.UpdateExternState() == false)
            {
                    Game.Instance.GotoNextPlayUI();
            }
        }
    }

    public void OnScoreEvent()
    {
        Application.OpenURL("https://store.example/app/review");
    }
    public void OnAdsEvent()
    {
        AdsManager.Instance.PlayAds(AdsType.AdsType_csj_fullScreenVideoAd, 0);
        externObj.SetActive(false);
        Debug.Log("自愿看广告");

    }
    public void OnRefuseEvent()
    {
        externObj.SetActive(false);

    }
}
