/*
 * Static lookup tables for the pass count of each mode, cell colours, grid size by pass number,
 * and background sprites loaded from Resources.
 */
using UnityEngine;

// 保存所有关卡的数据   先不分组
public static class GlobaleData
{
    public const int ModePass001Size = 222;
    public const int ModePass002Size = 222;

    public static Color GetColorByCellType(int type)
    {
        Color[] allColor = new Color[]{
            new Color(255f,255f,255f,255f),
            new Color(255f,0f,0f,255f),
            new Color(255f,255f,102f,255f),
            new Color(0f,0f,0f,255f),
            new Color(0f,255f,255f,255f),
            new Color(255f,255f,255f,255f),
            new Color(0f,102f,153f,255f),
            new Color(255f,102f,102f,255f),
            new Color(255f,0f,51f,255f),
            new Color(0f,153f,51f,255f),
            new Color(51f,204f,153f,255f),
            new Color(0f,51f,153f,255f),
            new Color(255f,153f,204f,255f),
            new Color(0f,102f,153f,255f)
        };
        // The table has 14 entries written as 0–255. Dividing by 255 converts them to Unity's 0–1
        // range, so (255,255,102,255) becomes (1,1,0.4,1). A type outside 0–13 throws an index
        // exception.
        return allColor[type] / 255f;
    }
    //获取拼图模式关卡总数
    public static int GetTotalPassSize(GameMode mode)
    {

        if (mode == GameMode.GameMode_001)
        {
            return ModePass001Size;
        }

        return ModePass002Size;

    }

    /// <summary>
    /// Grid side grows with the pass number: up to 0 → 1, 1–5 → 3, 6–10 → 4, 11–20 → 5, 21–30 → 6,
    /// and above 30 → 7. Pass 7, for example, gives 4.
    /// </summary>
    public static int GetPassRowCol(int passId)
    {
        if (passId <= 0)
        {
            return 1;
        }
        else if (passId <= 5)
        {
            return 3;
        }
        else if (passId <= 10)
        {
            return 4;
        }
        else if (passId <= 20)
        {
            return 5;
        }
        else if (passId <= 30)
        {
            return 6;
        }
        else
        {
            return 7;
        }
    }


    public static Sprite GetBgIcon(int iconId)
    {
        // Ids above 9 are clamped to 9, and -1 loads the default sprite. An id with no matching
        // asset makes Resources.Load return null, so the method returns null.
        iconId = Mathf.Min(9, iconId);
        string path = string.Format("bg/{0}", iconId);
        if (iconId == -1)
        {
            path = "bg/default";
        }
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }
}
