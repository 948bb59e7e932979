// 移动方向
public enum CellToDir
{
    /// <summary>
    /// Values run 0 to 3 in this order.
    /// </summary>
    up,
    down,
    left,
    right,
}
