/*
 * Play screen that wraps a BgGrid board. It passes moves, answer replay and resets to the grid and
 * refreshes the step counter after each change. Show reads the current pass and mode from Game,
 * loads the grid for that pass, and sets the labels and buttons that depend on the pass number.
 * Each Show hides the failure panel and FailedEvent opens it, offering a replay and, depending on
 * the grid, an ad for more steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private BgGrid bgGrid;
    [SerializeField]
    private Text passIdText;

    [SerializeField]
    private Text xiaoteishiText;


    [SerializeField]
    private Text setpText;


    [SerializeField]
    private GameObject faileObj;
    [SerializeField]
    private Text faileText1;

    [SerializeField]
    private Text faileText2;
    [SerializeField]
    private Button rePlayBtn;

    [SerializeField]
    private Button palyAdsBtn;


    [SerializeField]
    private Button selbgBtn;


    /// <summary>
    /// True shows the first message with both the replay and ad buttons. False shows the second
    /// message with only the replay button.
    /// </summary>
    public void IsCanAddCount(bool b)
    {
        if (b == true)
        {
            faileText1.gameObject.SetActive(true);
            faileText2.gameObject.SetActive(false);

            rePlayBtn.gameObject.SetActive(true);
            palyAdsBtn.gameObject.SetActive(true);
        }
        else
        {
            faileText1.gameObject.SetActive(false);
            faileText2.gameObject.SetActive(true);

            rePlayBtn.gameObject.SetActive(true);
            palyAdsBtn.gameObject.SetActive(false);
        }
    }

    public void Init()
    {
        bgGrid.Init();
    }

    public void UpdateStepInfo()
    {
        int curStep;
        int maxStep;
        bgGrid.GetStep(out curStep, out maxStep);
        // Example: 3 steps used of 10 shows 步数：3/10.
        string content = string.Format("步数：{0}/{1}",curStep, maxStep);
        setpText.text = content;
    }
    public void Show()
    {

        this.transform.gameObject.SetActive(true);
        // Clears any failure panel left from the previous attempt, since retries come back through
        // Show.
        faileObj.SetActive(false);
        int passId = Game.Instance.PassId;
        int maxNum = GlobaleData.GetTotalPassSize(Game.Instance.GameMode);
        var mode = Game.Instance.GameMode;
        bgGrid.UpdateMapInfo(passId);
        if (mode == GameMode.GameMode_001)
        {
            // For example, pass 12 in the first mode reads 一星: 12/222.
            passIdText.text = string.Format("一星: {0}/{1}", passId, maxNum);
        }
        else
        {
            passIdText.text = string.Format("二星: {0}/{1}", passId, maxNum);
        }
        // The background choice button appears from pass 6 on, and the hint text shows only up to
        // pass 15.
        if (passId <= 5)
        {
            selbgBtn.gameObject.SetActive(false);

        }
        else
        {
            selbgBtn.gameObject.SetActive(true);
        }

        if (passId <= 15)
        {
            xiaoteishiText.gameObject.SetActive(true);
        }
        else
        {
            xiaoteishiText.gameObject.SetActive(false);
        }

        UpdateBgIcon();

        UpdateStepInfo();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {

    }
    void Update()
    {

    }
    public void BackClick()
    {
        Game.Instance.GotoSelPassUI();
    }
    public void ResetClick()
    {
        // A retry re-enters the play state for the same pass, which runs Show again and reloads
        // the grid's map.
        Game.Instance.GotoPlayUI();
    }
    public void HelpClick()
    {
        Game.Instance.OpenHelpUI();
    }
    public void ResetPlayArr()
    {
        int pass = Game.Instance.PassId;
        bgGrid.ResetPlayArr(pass);
    }

    public void GetAnswerList(int passid, List<int> passList)
    {
        // The passid argument is not passed on. The list comes from whichever pass the grid has
        // loaded.
        bgGrid.GetAnswerList(passList);
    }
    public void ExportEvent(int passid)
    {
        var passList = new List<int>();
        GetAnswerList(passid, passList);
        Debug.Log(string.Format("pass {0}: {1}", passid, string.Join(",", passList)));
    }

    public void TouchBgGridCell(int key)
    {
        this.bgGrid.TouchBgGridCell(key);
    }
    public void UpdateBgIcon()
    {
        // 更新bg
        var curIconId = GameData.GetCurIconId();
        // Uses the Image on this panel. With no stored choice, the icon id is 0.
        GetComponent<Image>().sprite = GlobaleData.GetBgIcon(curIconId);
        Debug.Log("UpdateBgIcon:" + curIconId);
    }
    public void UpEvent()
    {
        // Each move is applied to the grid first, so the step text shows the count after the move.
        bgGrid.UpEvent();
        UpdateStepInfo();
    }
    public void DownEvent()
    {
        bgGrid.DownEvent();
        UpdateStepInfo();
    }
    public void LeftEvent()
    {
        bgGrid.LeftEvent();
        UpdateStepInfo();
    }
    public void RightEvent()
    {
        bgGrid.RightEvent();
        UpdateStepInfo();
    }
    public void FailedEvent()
    {
        bool b = bgGrid.IsExternStep();

        // When the grid's IsExternStep returns true, the panel shows the second message without
        // the ad button. Otherwise it offers the ad.
        IsCanAddCount(!b);
        faileObj.SetActive(true);
    }

    public void RePlay()
    {
        this.ResetClick();
    }
    public void PlayAds()
    {
        AdsManager.Instance.PlayAds(AdsType.AdsType_csj_RewardVideo, 0);
        faileObj.SetActive(false);
    }

    public void AddExtenCount()
    {
        // Gives the grid 10 extra steps and redraws the counter so the new limit shows at once.
        bgGrid.AddExternEvent(10);
        UpdateStepInfo();
    }
}
