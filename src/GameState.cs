// 界面状态
public enum GameState
{
    /// <summary>
    /// Values run 0 to 3, one per panel.
    /// </summary>
    GameState_mainUI,
    GameState_selPassUI,
    GameState_playUI,
    GameState_resultUI,
}
