/*
 * Manages a panel of nine background icons. Init instantiates them once under bgCellRoot with ids
 * 0 to 8. UpdateCells reloads each icon's unlock flag and the current selection from GameData
 * whenever the panel shows or changes. Tapping a locked icon remembers its id and plays rewarded
 * slot 1, and that slot's reward calls UnLockBgIcon. Tapping an unlocked icon selects it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgHandleUI : MonoBehaviour, IUIManager
{
    private const int iconSize = 9;
    [SerializeField]
    private BgSelcell iconPrefab;
    [SerializeField]
    private GameObject bgCellRoot;

    /// <summary>
    /// Id of the last locked icon tapped. UnLockBgIcon unlocks this id, so it must be set before
    /// the ad plays.
    /// </summary>
    private int curClickIconId = 0;

    private BgSelcell[] bgIconArr = new BgSelcell[iconSize];

    public void Init()
    {
        //初始化背景格子
        for (int i = 0; i < iconSize; i++)
        {
            var cell = Instantiate(iconPrefab, bgCellRoot.transform);
            bgIconArr[i] = cell;
            cell.iconId = i;
            cell.InitInfo();
        }
    }

    public void UpdateCells()
    {
        int bgid = GameData.GetCurIconId();
        for (int i = 0; i < iconSize; i++)
        {
            var cell = bgIconArr[i];

            int unLockData = GameData.GetBgCellIsUnLock(i);
            cell.isUnLock = false;
            // Only a stored value of 1 counts as unlocked. Any other value leaves the icon locked.
            if (unLockData == 1)
            {
                cell.isUnLock = true;
            }

            cell.isSel = false;
            if (i == bgid)
            {
                cell.isSel = true;
            }
            cell.UpdateCellState();
        }
    }

    public void Show()
    {
        UpdateCells();
        transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();

        // After closing, PlayUI refreshes its background icon to match the current selection.
        Game.Instance.PlayUI.UpdateBgIcon();
    }

    public void UnLockBgIcon()
    {
        //解锁
        GameData.SetBgCellIsUnLock(curClickIconId, 1);
        UpdateCells();
    }


    public void SelBgCellEvent(BgSelcell cell)
    {
        if (!cell.isUnLock)
        {
            curClickIconId = cell.iconId;
            AdsManager.Instance.PlayAds(AdsType.AdsType_csj_RewardVideo, 1);
        }
        else
        {
            GameData.SetCurIconId(cell.iconId);
            UpdateCells();
        }
    }
}
