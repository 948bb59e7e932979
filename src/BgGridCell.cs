/*
 * Holds one grid cell. BgGrid sets its row and column, visibility is the GameObject's active
 * state, and setting IsSign recolours the cell through GlobaleData (type 2 when signed, type 0
 * when not).
 */
using UnityEngine;
using UnityEngine.UI;

public class BgGridCell : MonoBehaviour
{
    public int row;
    public int col;

    const int maxSelCount = 2;

    public BgGrid bgGrid;

    /// <summary>
    /// Change this only through IsSign, so the colour stays in step with the flag.
    /// </summary>
    private bool isSign = false;

    public void InitInfo()
    {
    }

    //当前格子是否被显示
    public void SetIsShow(bool b)
    {
        transform.gameObject.SetActive(b);
    }

    //当前格子是否被显示
    public bool IsShow()
    {
        // Reads activeSelf, so only this object's own flag counts, not its parent's.
        return transform.gameObject.activeSelf;
    }

    public bool IsSign
    {
        get { return isSign; }
        set
        {
            isSign = value;
            UpdateColor();
        }
    }

    private void UpdateColor()
    {
        if (IsSign)
        {
            GetComponent<Image>().color = GlobaleData.GetColorByCellType(2);
        }
        else
        {
            GetComponent<Image>().color = GlobaleData.GetColorByCellType(0);
        }
    }

    public void SetContentSize(float w, float h)
    {
        Vector2 contSize = new Vector2(w, h);
        gameObject.GetComponent<RectTransform>().sizeDelta = contSize;
    }

    //触发 点击事件
    public void TouchCellEvent()
    {
    }
}
