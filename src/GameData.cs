/*
 * Thin wrappers over PlayerPrefs for sound on/off, the selected background icon, icon unlock flags
 * and per-mode progress. Progress is stored as the highest pass reached, under one key for the
 * first mode and a second key for any other mode, and CompletePoints only ever raises it.
 */
using UnityEngine;

// 存储数据的保存
public static class GameData
{
    public static string GetSoundKey()
    {
        return "sound";
    }
    public static int GetSoundState()
    {
        return PlayerPrefs.GetInt(GetSoundKey(), 1);
    }


    public static string GetCurIconIdKey()
    {
        return "curIconId";
    }
    //获取当前使用的iconid
    public static int GetCurIconId()
    {
        return PlayerPrefs.GetInt(GetCurIconIdKey(), 0);
    }
    //设置当前iconid
    public static void SetCurIconId(int iconid)
    {
        PlayerPrefs.SetInt(GetCurIconIdKey(), iconid);
    }

    //获取iconid解锁状态
    public static string GetIconKey(int iconId)
    {
        return "icon" + iconId;
    }
    public static int GetBgCellIsUnLock(int iconId)
    {
        // Icon 0 counts as unlocked whatever is stored. Other icons default to 0, which means
        // locked.
        int rValue = PlayerPrefs.GetInt(GetIconKey(iconId), 0);
        if (iconId == 0)
        {
            rValue = 1;
        }

        return rValue;
    }
    //设置iconid解锁状态，1为解锁，0为未解锁
    public static void SetBgCellIsUnLock(int iconId, int state)
    {
        PlayerPrefs.SetInt(GetIconKey(iconId), state);
    }
    // type 1 声音开 0 关
    public static void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(), type);
    }
    private static string GetDataKey(GameMode mode)
    {
        if (mode == GameMode.GameMode_001)
        {
            return "CompletePoints";
        }

        return "CompletePoints002";
    }
    public static int GetSavePassId(GameMode mode)
    {
        // Defaults to 1, so the first pass is open when nothing has been saved yet.
        return PlayerPrefs.GetInt(GetDataKey(mode), 1);
    }
    public static bool CompletePoints(GameMode mode, int curPlayPassId)
    {
        int savePassId = GetSavePassId(mode);
        // Writes only when the new value is higher than the saved one and still within the mode's
        // pass count. Example: saved 5, called with 6 → stored, returns true. Called with 223 for
        // a 222-pass mode → unchanged, returns false.
        if (savePassId < curPlayPassId && curPlayPassId <= GlobaleData.GetTotalPassSize(mode))
        {
            PlayerPrefs.SetInt(GetDataKey(mode), curPlayPassId);
            return true;
        }
        return false;
    }
    public static void OpenAll()
    {
    }
}
