/*
 * Pass selection list built on a ScrollRect. Init builds one PassCell per pass for the larger of
 * the two mode counts, all locked. Each time the panel is entered, UpdateScrollCells hides cells
 * past the current mode's count and unlocks those up to saved progress. When Game asks for it, the
 * content is scrolled so the row of the furthest pass reached sits near the middle of the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelPassUI : MonoBehaviour, IUIManager

{
    [SerializeField]
    ScrollRect scrollRect;

    [SerializeField]
    PassCell passCellPrefab;
    public void Init()
    {
        InitScrollUI();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    PassCell GetCell(int index)
    {
        PassCell cell = GameObject.Instantiate<PassCell>(passCellPrefab);
        cell.transform.SetParent(scrollRect.content.transform);
        // SetParent keeps world position by default, which can change the local scale under a
        // scaled canvas, so the scale is reset to 1.
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        return cell;
    }
    const int width = 3;
    List<PassCell> cellList;
    public void InitScrollUI()
    {
        // Cells are created once and reused for both modes. Later calls change only their
        // visibility and lock state.
        cellList = new List<PassCell>();

        int max001 = GlobaleData.GetTotalPassSize(GameMode.GameMode_001);
        int max002 = GlobaleData.GetTotalPassSize(GameMode.GameMode_002);
        var totalMax = Mathf.Max(max001, max002);
        for (int i = 0; i < totalMax; i++)
        {
            var cell = GetCell(i);

            // Labels are 1-based: the cell at index 0 is pass 1.
            cell.PassId = i + 1;
            cell.IsOpen = false;

            cellList.Add(cell);
        }
    }
    public void UpdateScrollCells(bool isChangePos)
    {
        var mode = Game.Instance.GameMode;
        var totalCount = GlobaleData.GetTotalPassSize(mode);
        var curPassCount = GameData.GetSavePassId(mode);
        int index = 1;
        // index is 1-based to match pass ids. Example: with saved progress 6, cells 1–6 are open
        // and cells 7–222 are greyed.
        foreach (var item in cellList)
        {
            if (totalCount < index)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                item.gameObject.SetActive(true);
                SetScrollCellState(item, index, curPassCount);
            }
            index += 1;
        }

        if (isChangePos)
        {
            // Scrolls to the saved progress pass, not to the pass last played.
            GetPosByPassId(curPassCount);
        }
    }
    void SetScrollCellState(PassCell cell, int passId, int max)
    {
        bool isCanTouch = false;
        if (passId <= max)
        {
            isCanTouch = true;
        }

        cell.IsOpen = isCanTouch;
    }

    /// <summary>
    /// 获取当前关卡所处的位置坐标
    /// </summary>
    /// <param name="passId">当前的关卡</param>
    Vector3 GetPosByPassId(int passId)
    {
        float screenH = Screen.height;
        Vector3 rValue = Vector3.zero;

        Vector2 cellSize = new Vector2(180, 180);
        int rowNum = width;
        float midWidth = 100;

        // Rows of three cells, 180 high with 100 between rows. Level 12 gives row 3 and an offset
        // of 630+300 minus half the screen height, clamped at 0. Levels 1 to 3 give row 0.
        int row = (passId - 1) / rowNum;
        // Another example: pass 30 is row 9, so 1710 + 900 = 2610, and subtracting 540 for a
        // 1080-pixel-high screen gives 2070.
        float downH = (int)(cellSize.y * (row + 0.5f)) + row * midWidth;
        downH -= screenH * 0.5f;
        downH = Mathf.Max(downH, 0);

        var rt = scrollRect.content.GetComponent<RectTransform>();
        var pos = rt.anchoredPosition;
        // Only y changes. A larger value moves the content up, bringing lower rows into view.
        pos.y = downH;
        rt.anchoredPosition = pos;
        return rValue;
    }


    public void BackClick()
    {
        Game.Instance.GotoMainUI();
    }
}
