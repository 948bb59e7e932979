// 游戏模式：一星、二星
public enum GameMode
{
    /// <summary>
    /// Begin 0 selects this mode, labelled 一星; progress is saved per mode.
    /// </summary>
    GameMode_001,
    GameMode_002,
}
