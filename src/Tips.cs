/*
 * Returns one of four fixed hint strings, chosen by Random.Range over the array's length.
 */
using UnityEngine;

// 结算界面的小提示
public static class Tips
{
    static readonly string[] allTips = new string[]{
        "小提示：方块会一直滑到路的尽头",
        "小提示：步数有限，先想好再走",
        "小提示：所有亮着的格子都要涂上颜色",
        "小提示：卡住了可以重新开始",
    };

    public static string GetTips()
    {
        return allTips[Random.Range(0, allTips.Length)];
    }
}
