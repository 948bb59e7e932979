/*
 * Central singleton that switches the app between the main menu, pass selection, play and result
 * panels, showing one and hiding the others through SetGameState. Menus call BeginGame to pick a
 * mode, pass cells call PlayPass, and the play and result panels call back through Instance for
 * win, fail, retry and next pass. It owns the current PassId and GameMode, which the panels read
 * when they are shown. It also keeps an answer list that can be replayed one cell at a time on the
 * play board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{

    /// <summary>
    /// Set in Awake. Panels reach the game only through this, so it is null until this object has
    /// awoken.
    /// </summary>
    public static Game Instance;

    [SerializeField]
    MainUI mainUI;

    [SerializeField]
    PlayUI playUI;

    [SerializeField]
    SelPassUI selPassUI;

    [SerializeField]
    ResultUI resultUI;

    [SerializeField]
    HelpUI helpUI;

    [SerializeField]
    BgHandleUI bgHandelUI;

    [SerializeField]
    Button rewardBtn;

    [SerializeField]
    Button answerNextbtn;

    [SerializeField]
    Button resetAnswerbtn;
    public int PassId { get; private set; }

    public GameMode GameMode { get; set; }

    public GameState GameState { get { return curGameState; } }
    /// <summary>
    /// Opens a fixed external page in the platform's browser.
    /// </summary>
    public void MoreGames()
    {
        Application.OpenURL("https://store.example/developer/apps");
    }


    /// <summary>
    /// Cell keys of the current pass's solution. ResetAnswerEvent fills it and ShowNext consumes it
    /// in order.
    /// </summary>
    List<int> answerList = new List<int>();
    /// <summary>
    /// Pass whose answers were set up. The starting value of -1 matches no pass, so entering play
    /// does not rebuild answers until FinishRewardShow sets it.
    /// </summary>
    private int curAnswerPassId = -1;
    int curAnswerIndex;
    GameState curGameState;
    /// <summary>
    /// Set by BeginGame and cleared once the selection panel has used it, so the list scrolls to
    /// saved progress only on the first entry after picking a mode.
    /// </summary>
    bool isChangePassPos;
    public PlayUI PlayUI { get { return playUI; } }
    public MainUI MainUI { get { return mainUI; } }
    public SelPassUI SelPassUI { get { return selPassUI; } }
    public ResultUI ResultUI { get { return resultUI; } }
    public HelpUI HelpUI { get { return helpUI; } }
    public BgHandleUI BgHandleUI { get { return bgHandelUI; } }

    void Awake()
    {
        // Instance is assigned before the panels' Init, so any Init that reads it finds this
        // object.
        Instance = this;

        curGameState = GameState.GameState_mainUI;
        MainUI.Init();
        PlayUI.Init();
        SelPassUI.Init();
        ResultUI.Init();
        HelpUI.Init();
        BgHandleUI.Init();
    }
    void Start()
    {
        // Start runs after every Awake, so all panels are initialised before the first state
        // change.
        GotoMainUI();

        GameData.OpenAll();

        SetIsCanAnswer(false);
    }

    void ReseatAnswerList()
    {
        answerList.Clear();
    }
    public void RewardEvent()
    {
        AdsManager.Instance.PlayAds(AdsType.AdsType_csj_RewardVideo, 2);
    }

    public void ExportPassEvent()
    {
        playUI.ExportEvent(PassId);
    }

    public void Answernext()
    {
        ShowNext();
    }
    /// <summary>
    /// Example: with answerList [4, 7] and index 0, the first call touches cell 4 and the second
    /// touches 7. A third call does nothing.
    /// </summary>
    void ShowNext()
    {
        Debug.Log($"curindex = {curAnswerIndex}/{answerList.Count}");
        if (curAnswerIndex < answerList.Count)
        {
            int cell = answerList[curAnswerIndex];

            playUI.TouchBgGridCell(cell);
            curAnswerIndex++;
        }
    }
    public void ResetAnswerEvent()
    {
        // Order matters: the board is reset first, then the list is cleared and refilled from the
        // grid. The index restarts at 0 so ShowNext begins at the first step.
        playUI.ResetPlayArr();
        ReseatAnswerList();
        curAnswerIndex = 0;
        // 加载解答谜题
        playUI.GetAnswerList(PassId, answerList);

        SetIsCanAnswer(true);
    }
    public void FinishRewardShow()
    {
        // Remembering the pass lets a later return to the play state for the same pass set the
        // answers up again.
        curAnswerPassId = PassId;

        ResetAnswerEvent();
    }
    void SetIsCanAnswer(bool b)
    {
        // 隐藏答案功能
        b = false;
        // Both answer buttons end up hidden whatever the caller passes, because b is overwritten
        // above.
        answerNextbtn.gameObject.SetActive(b);
        resetAnswerbtn.gameObject.SetActive(b);
    }
    void Update()
    {

    }
    void SetGameState(GameState state)
    {
        curGameState = state;
        // Each case records the state, shows one panel and hides the others. BgHandleUI is hidden
        // in every case.
        switch (state)
        {
            case GameState.GameState_mainUI:
                AdsManager.Instance.Ready();
                this.MainUI.Show();
                this.SelPassUI.Hide();
                this.PlayUI.Hide();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                BgHandleUI.Hide();
                break;
            case GameState.GameState_selPassUI:
                AdsManager.Instance.Ready();
                this.MainUI.Hide();
                this.SelPassUI.Show();
                this.PlayUI.Hide();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                BgHandleUI.Hide();
                this.SelPassUI.UpdateScrollCells(isChangePassPos);
                isChangePassPos = false;

                break;
            case GameState.GameState_playUI:
                AdsManager.Instance.Ready();

                // The reward button is hidden for every pass. Passes up to 3 also hide the answer
                // buttons.
                if (this.PassId <= 3)
                {
                    rewardBtn.gameObject.SetActive(false);
                    SetIsCanAnswer(false);
                }
                else
                {
                    rewardBtn.gameObject.SetActive(false);
                }

                // Re-entering the pass whose answers were set up rebuilds the answer list for it.
                if (curAnswerPassId == this.PassId)
                {
                    FinishRewardShow();

                }
                else
                {
                    SetIsCanAnswer(false);
                }

                this.MainUI.Hide();
                this.SelPassUI.Hide();
                this.PlayUI.Show();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                BgHandleUI.Hide();
                break;
            case GameState.GameState_resultUI:
                // Records pass PassId+1 as reached before ResultUI.Show reads it. For example,
                // winning pass 5 stores 6 if progress was below 6. PlayUI is not hidden here, so
                // the board stays active under the result panel.
                GameData.CompletePoints(this.GameMode, this.PassId + 1);

                this.MainUI.Hide();
                this.SelPassUI.Hide();
                this.ResultUI.Show();
                this.HelpUI.Hide();
                BgHandleUI.Hide();
                break;
        }
    }
    public void OpenSelbgIconUI()
    {
        bgHandelUI.Show();
    }

    public void GotoMainUI()
    {
        SetGameState(GameState.GameState_mainUI);
    }
    public void GotoSelPassUI()
    {
        SetGameState(GameState.GameState_selPassUI);
    }
    public void GotoPlayUI()
    {
        SetGameState(GameState.GameState_playUI);
    }
    public void GotoNextPlayUI()
    {
        SetIsCanAnswer(false);
        int count = GlobaleData.GetTotalPassSize(this.GameMode);
        // Example with 222 passes: pass 221 becomes 222 and the play state is entered. On pass 222
        // the check fails and nothing happens.
        if (this.PassId < count)
        {
            this.PassId++;
            GotoPlayUI();
        }
    }
    public void GotoResultUI()
    {
        SetGameState(GameState.GameState_resultUI);
    }

    public void BeginGame(int mode)
    {
        // Mode 1 selects the second mode. Any other value selects the first.
        this.GameMode = GameMode.GameMode_001;
        if (mode == 1)
        {
            this.GameMode = GameMode.GameMode_002;
        }
        isChangePassPos = true;
        GotoSelPassUI();
    }
    public void PlayPass(int passId)
    {
        SetIsCanAnswer(false);

        // PassId must be set before GotoPlayUI, because the play-state case and PlayUI.Show read
        // it.
        PassId = passId;
        GotoPlayUI();
    }

    public void WinEvent()
    {
        GotoResultUI();
    }

    public void FailEvent()
    {
        this.PlayUI.FailedEvent();
    }


    public void OpenHelpUI()
    {
        this.HelpUI.Show();
    }
    public void CloseHelpUI()
    {
        this.HelpUI.Hide();
    }


}
