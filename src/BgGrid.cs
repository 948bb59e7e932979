/*
 * Builds a square grid of BgGridCell objects sized to the screen, generates a seeded puzzle level
 * on it, and runs play in which a red marker slides across visible cells. UpdateMapInfo destroys
 * the old cells (Reseat), sizes and creates new ones (GenerateGridInfo), then RandomPassInfo seeds
 * Random from the pass id. It walks a chain of straight moves, hides every cell, shows the
 * segments between chain points and records the answer keys. A move comes from a direction event,
 * a touch key or a screen position. MoveEvent collects the run of visible cells in that direction,
 * AnimationMove steps the marker along them with DOTween and marks them, and SetIsFinishAnimation
 * counts the step and reports a win or a failure to Game.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BgGrid : MonoBehaviour
{
    [SerializeField]
    private BgGridCell cellPrefab;
    /// <summary>
    /// Init finds this as the child named "red", so Init must run before any move. It marks the
    /// cell where the next move starts.
    /// </summary>
    private Image redIcon;
    [SerializeField]
    private Canvas canvas;
    /// <summary>
    /// This object is active only while a move animates: SetIsCanTouch inverts its flag, and the
    /// last callback of AnimationMove turns it off again.
    /// </summary>
    [SerializeField]
    private GameObject touchObj;

    //世界坐标
    private Vector2 curGridScreenStartPos = Vector2.zero;
    //本地坐标
    private Vector2 curGridLocalStartPos = Vector2.zero;
    //宽度
    private float curcellSize = 1;


    /// <summary>
    /// Indexed [row, col]. Row 0 is the top row because GetCellPos places higher rows lower on
    /// screen, so "down" means a growing row index.
    /// </summary>
    private BgGridCell[,] bgGridCellArr;

    /// <summary>
    /// Number of chain points in the level, the start included, as RandomPassInfo sets it. The step
    /// limit is this value plus externStep.
    /// </summary>
    private int maxStep;
    //当前步数
    private int curStep;
    /// <summary>
    /// Row and column counts of the current grid. They are always equal, and gridCellRow is also
    /// the stride that turns (row, col) into a key.
    /// </summary>
    private int gridCellRow = 1;
    private int gridCellCol = 1;
    /// <summary>
    /// Extra moves granted by AddExternEvent. Reseat sets it back to 0 for each new level.
    /// </summary>
    private int externStep = 0;
    /// <summary>
    /// Becomes true once extra moves are granted for this level, so a second grant cannot replace
    /// the first.
    /// </summary>
    public bool isExternStep = false;
    /// <summary>
    /// The marker's cell. Every move starts from it.
    /// </summary>
    private BgGridCell curRedCell;
    //关卡答案：起点之后依次经过的点的 key
    private List<int> answerKeyList = new List<int>();

    /// <summary>
    /// Passing true hides touchObj and passing false shows it, so the flag reads as whether moves
    /// may be entered.
    /// </summary>
    private void SetIsCanTouch(bool b)
    {
        touchObj.SetActive(!b);
    }

    public void AddExternEvent(int extNum)
    {
        // Only the first grant per level counts. Later calls leave externStep unchanged until
        // Reseat clears the flag.
        if (isExternStep)
        {
            return;
        }
        isExternStep = true;
        externStep = extNum;
    }

    public bool IsExternStep()
    {

        int passId = Game.Instance.PassId;
        // Pass ids up to 15 always report true, whatever the flag says. From pass 16 on, the
        // result is the flag set by AddExternEvent.
        if (passId <= 15)
        {
            return true;
        }


        return isExternStep;
    }

    public void GetStep(out int _curStep, out int _maxStep)
    {
        _curStep = curStep;
        // The reported maximum includes granted extra moves, e.g. 11 chain points plus 5 extra
        // gives 16.
        _maxStep = maxStep + externStep;
    }

    public void SetRedCell(BgGridCell cell)
    {
        curRedCell = cell;
        // This both records the cell and repositions the marker. AnimationMove calls it once for
        // each cell the marker passes.
        UpdateRedPos(curRedCell);
    }

    public void Init()
    {
        redIcon = transform.Find("red").GetComponent<Image>();
        // Builds an 8x8 grid, pass 1 in mode 001, so the board has cells from the start. No level
        // is generated here; UpdateMapInfo does that.
        GenerateGridInfo(1, GameMode.GameMode_001);
    }


    private void UpdateRedPos(BgGridCell cell)
    {
        RectTransform gridCellRectTransform = cell.GetComponent<RectTransform>();
        RectTransform redIconRect = redIcon.GetComponent<RectTransform>();
        // Offsets the marker half a cell right and half a cell down from the cell's anchored
        // position, the corner that GetCellPos measures from.
        redIconRect.anchoredPosition = gridCellRectTransform.anchoredPosition + new Vector2(curcellSize * 0.5f, curcellSize * -0.5f);
        // As the last sibling, the marker draws above every cell created under the same parent.
        redIcon.transform.SetAsLastSibling();
    }

    private void UpdateRedSize(float size)
    {
        // The marker is 70% of a cell side, e.g. 71.4 px for a 102 px cell.
        Vector2 contSize = new Vector2(size, size) * 0.7f;
        redIcon.gameObject.GetComponent<RectTransform>().sizeDelta = contSize;
    }

    private void GenerateGridInfo(int passId, GameMode mode)
    {
        // s is the canvas scale. The reserved bands above and below the grid grow with it, and the
        // local scale set after the size math divides it back out on this transform.
        float s = canvas.transform.localScale.x;

        float extenH = 500 * s; //上方游戏区域
        float extenD = 300 * s; //下方广告区域

        //每行/每列 个数
        int row = 10;
        int col = 10;

        // Rows grow with the pass id in steps: 8, 10, 12, 15 and 18 in mode 001, and 12 up to 25
        // in any other mode. For example, pass 35 in mode 001 gives 12 rows, and the grid is
        // always square.
        if (mode == GameMode.GameMode_001)
        {
            if (passId <= 10)
            {
                row = 8;
            }
            else if (passId <= 20)
            {
                row = 10;
            }
            else if (passId <= 40)
            {
                row = 12;
            }
            else if (passId <= 60)
            {
                row = 15;
            }
            else
            {
                row = 18;
            }
            col = row;
        }
        else
        {
            if (passId <= 10)
            {
                row = 12;
            }
            else if (passId <= 20)
            {
                row = 14;
            }
            else if (passId <= 40)
            {
                row = 16;
            }
            else if (passId <= 60)
            {
                row = 18;
            }
            else if (passId <= 80)
            {
                row = 20;
            }
            else
            {
                row = 25;
            }
            col = row;
        }



        gridCellRow = row;
        gridCellCol = col;


        int w = Screen.width;
        int h = Screen.height;

        //左右边距
        int p = 30;


        //最大的正方形 长度
        // Example: a 1080x1920 screen at scale 1 gives min(1020, 1120) = 1020; a 10-row grid then
        // has 102-pixel cells.
        float maxW = Mathf.Min(w - 2 * p, h - (extenH + extenD));

        //每个cell大小
        float cellW = maxW / row;
        // Both values are equal because col equals row. Either one is the side length of the
        // square grid.
        float gridc = cellW * row;
        float gridw = cellW * col;

        // These place the grid's top-left corner half a side left and half a side up from this
        // transform's origin, which centres the grid on it.
        float gridlx0 = -gridc * 0.5f;
        float gridly0 = gridw * 0.5f;


        //世界坐标
        curcellSize = cellW;
        curGridLocalStartPos = new Vector2(gridlx0, gridly0);
        // Screen position of the same corner, taking the screen centre as the grid centre.
        // HandleTouch uses it to map touches onto cells.
        curGridScreenStartPos = new Vector2(w * 0.5f + gridlx0, h * 0.5f + gridly0);

        // Cancels the canvas's own scale factor s on this transform, so the pixel sizes computed
        // from Screen are not scaled a second time.
        transform.localScale = new Vector3(1 / s, 1 / s, 1);

        // Cells are created only after curcellSize and curGridLocalStartPos are set, because
        // CreateGridCell and GetCellPos read them.
        CreateGrid(row, col, cellW);

        UpdateRedSize(curcellSize);
    }

    //通过key 得到行列 点击格子
    public void TouchBgGridCell(int key)
    {
        //通过key 得到格子
        int row;
        int col;
        // Keys use gridCellRow as the stride, e.g. key 37 in a 10x10 grid decodes to row 3, col 7.
        GetRowColByKey(out row, out col, key, gridCellRow);

        // The touched cell only picks a direction. The marker then slides as far as visible cells
        // run, which may pass that cell or stop short of it.
        HandleTouchByRowCol(row, col);
    }

    private int GetKeyByRowCol(int row, int col, int maxRow)
    {
        // Inverse of GetRowColByKey. It works while the stride is at least the column count, which
        // holds because the grid is square.
        int key = row * maxRow + col;
        return key;
    }

    private void GetRowColByKey(out int row, out int col, int key, int maxRow)
    {
        row = key / maxRow;
        col = key % maxRow;
    }

    //面板
    private void CreateGrid(int row, int col, float gridSize)
    {
        // Replaces the array reference. Reseat must destroy the old cells first, since it walks
        // this array.
        bgGridCellArr = new BgGridCell[row, col];

        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                var cell = CreateGridCell(r, c, gridSize, curGridLocalStartPos);

                bgGridCellArr[r, c] = cell;
            }
        }
    }

    private BgGridCell CreateGridCell(int row, int col, float gridSize, Vector2 pos0)
    {
        // Each cell is parented to this transform, so it shares the scale set in GenerateGridInfo
        // and is placed in local units.
        var cell = Instantiate(cellPrefab, transform);
        cell.InitInfo();
        cell.row = row;
        cell.col = col;
        cell.SetContentSize(gridSize, gridSize);
        var cellRect = cell.GetComponent<RectTransform>();
        // Cell (r, c) sits c cells right and r cells down from the grid's top-left corner.
        Vector2 pos = pos0 + GetCellPos(row, col);
        cellRect.anchoredPosition = pos;
        return cell;
    }

    private Vector2 GetCellPos(int row, int col)
    {
        Vector2 p = Vector2.zero;
        p.x = col * curcellSize;
        p.y = -row * curcellSize;
        return p;
    }

    public void GetAnswerList(List<int> keyList)
    {
        // Appends without clearing, so the caller must pass an empty list to get only this level's
        // answer.
        keyList.AddRange(answerKeyList);
    }

    public void ResetPlayArr(int passid)
    {
        // Same as UpdateMapInfo: rebuilds the grid and regenerates the level for passid.
        UpdateMapInfo(passid);
    }


    /// <summary>
    /// Destroys every cell and clears extra steps; it must run before GenerateGridInfo builds the
    /// new grid.
    /// </summary>
    public void Reseat()
    {
        // Reads the old array's size, before GenerateGridInfo replaces the array with the new
        // level's dimensions.
        int rowLen = bgGridCellArr.GetLength(0);
        int colLen = bgGridCellArr.GetLength(1);

        for (int r = 0; r < rowLen; r++)
        {
            for (int c = 0; c < colLen; c++)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                if (tempCell)
                {
                    Destroy(tempCell.gameObject);
                    bgGridCellArr[r, c] = null;
                }
            }
        }

        externStep = 0;
        isExternStep = false;

        // Re-enables touch, so a new level never starts with touchObj active.
        SetIsCanTouch(true);
    }

    public void UpdateMapInfo(int passId)
    {
        //重置
        Reseat();

        //创建信息
        GameMode mode = Game.Instance.GameMode;
        // Must run before RandomPassInfo, which reads gridCellRow, gridCellCol and the new cell
        // array.
        GenerateGridInfo(passId, mode);

        //生成关卡
        RandomPassInfo(passId, mode);
    }
    

    //点击格子
    private void ClickGrid(BgGridCell curCell, bool isDemo)
    {

    }

    /*Unity Method*/
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {


    }

    private void HandleTouchByRowCol(int row, int col)
    {
        // GetCelldir picks the direction, so a target in another row moves the marker vertically
        // even if its column also differs.
        MoveEvent(GetCelldir(curRedCell, bgGridCellArr[row, col]));
    }

    private void HandleTouch(Vector2 touchPos)
    {
        // Uses the row count as the side on both axes, which holds for the square grid. The y
        // range runs downward in screen pixels from the top-left corner.
        float size = gridCellRow * curcellSize;
        float nx0 = curGridScreenStartPos.x;
        float nx1 = nx0 + size;

        float ny0 = curGridScreenStartPos.y;
        float ny1 = ny0 - size;

        float tx = touchPos.x;
        float ty = touchPos.y;


        if ((nx0 <= tx && tx <= nx1) && ((ny1 <= ty && ty <= ny0)))
        {
            //点击到格子

            //左下角为 原点
            Vector2 point = touchPos - new Vector2(nx0, ny1);
            // Integer division truncates both the offset and the cell size. With 102 px cells in a
            // 10-row grid, a touch 250 px right of and 50 px above the bottom-left corner gives
            // col 2, row 0.
            int col = (int)point.x / (int)curcellSize;
            int row = (int)point.y / (int)curcellSize;

            //进行方向转换
            int r = gridCellRow - row - 1;
            // Screen rows count up from the bottom but grid rows count down from the top, so row 0
            // here becomes row 9 in a 10-row grid.
            HandleTouchByRowCol(r, col);

            if (IsWin())
            {
                Game.Instance.WinEvent();
            }
        }
    }

    //是否胜利
    private bool IsWin()
    {
        int rowLen = bgGridCellArr.GetLength(0);
        int colLen = bgGridCellArr.GetLength(1);
        for (int r = 0; r < rowLen; r++)
        {
            for (int c = 0; c < colLen; c++)
            {
                var cell = bgGridCellArr[r, c];
                //是可见的 须 被显示
                if (cell.IsShow())
                {
                    // Hidden cells never block a win. Each shown cell must be marked, and the
                    // start cell is already marked during generation.
                    if (cell.IsSign == false)
                    {
                        //有未被点击 
                        return false;
                    }
                }
            }
        }
        return true;
    }

    //fromCell -> toCell 之间的格子 添加可行方向
    private void FillPath(BgGridCell fromCell, BgGridCell toCell, ref int[,] tempDirArr)
    {
        List<BgGridCell> pathCellList = new List<BgGridCell>();
        // The two cells share a row or a column, so the rectangle returned is the straight segment
        // between them, both ends included.
        GetPathCellList(fromCell, toCell, pathCellList);

        for (int i = 0; i < pathCellList.Count; i++)
        {
            var cell = pathCellList[i];

            // A -1 here means the segment crosses a cell reserved as a stop. The crossing is
            // logged, and the cell is still overwritten with 1.
            if (tempDirArr[cell.row, cell.col] == -1)
            {
                Debug.LogError(string.Format("-1:{0},{1} ;by :<{2},{3}> -> <{4},{5}> ",
                cell.row, cell.col, fromCell.row, fromCell.col, toCell.row, toCell.col));
            }

            tempDirArr[cell.row, cell.col] = 1;
        }
    }


    //伪随机
    public void RandomPassInfo(int passId, GameMode mode)
    {
        //通过 passid 设定随机种子
        int seed = passId * passId + passId * 2 + 200;
        // The seed is passId² + 2·passId + 200, e.g. 235 for pass 5, so a given pass id replays
        // the same Random sequence and therefore the same level.
        Random.InitState(seed);

        //中间点个数
        int midBlockNum = passId * 2;

        // The number of middle points rises with the pass id. In mode 001, pass 5 gives 8 + 2 =
        // 10, and pass 30 gives 18 + 3 + (1 to 3) = 22 to 24, because Unity's integer Random.Range
        // excludes its maximum.
        if (mode == GameMode.GameMode_001)
        {
            if (passId <= 10)
            {
                midBlockNum = 8 + passId / 2;
            }
            else if (passId <= 20)
            {
                midBlockNum = 14 + passId / 3;
            }
            else if (passId <= 40)
            {
                midBlockNum = 18 + passId / 8 + Random.Range(1, 4);
            }
            else if (passId <= 60)
            {
                midBlockNum = 22 + passId / 8 + Random.Range(0, 3);
            }
            else if (passId <= 80)
            {
                midBlockNum = 26 + passId / 8 + Random.Range(0, 3);
            }
            else if (passId <= 100)
            {
                midBlockNum = 30 + passId / 8 + Random.Range(0, 5);
            }
            else
            {
                midBlockNum = 35 + passId / 15 + Random.Range(1, 5);
            }
        }
        else
        {
            if (passId <= 10)
            {
                midBlockNum = 15 + passId / 3;
            }
            else if (passId <= 20)
            {
                midBlockNum = 23 + passId / 3;
            }
            else if (passId <= 40)
            {
                midBlockNum = 28 + Random.Range(passId / 4, passId / 3) + Random.Range(1, 4);
            }
            else if (passId <= 60)
            {
                midBlockNum = 34 + passId / 6 + Random.Range(1, 5);
            }
            else if (passId <= 80)
            {
                midBlockNum = 38 + passId / 6 + Random.Range(1, 5);
            }
            else if (passId <= 100)
            {
                midBlockNum = 45 + passId / 6 + Random.Range(1, 6);
            }
            else
            {
                midBlockNum = 50 + passId / 10 + Random.Range(2, 10);
            }
        }

        Debug.Log("RandomPassInfo :passid = " + passId);

        //所有要点亮的格子
        List<BgGridCell> allToShowGridList = new List<BgGridCell>();


        //方向的标记
        int gridRowNum = gridCellRow; //行
        int gridColNum = gridCellCol; //列

        //-1 被使用过（但无方向）
        //0 未被使用
        //1 沿途有效
        //数组
        int[,] tempDirArr = new int[gridRowNum, gridColNum];
        for (int r = 0; r < gridRowNum; r++)
        {
            for (int c = 0; c < gridColNum; c++)
            {
                tempDirArr[r, c] = 0;
            }
        }

        //随机起点
        int beginr = Random.Range(0, gridRowNum);
        int beginc = Random.Range(0, gridColNum);

        // The start is drawn first from the seeded sequence. Any change to the order of Random
        // calls therefore changes every level.
        var beginCell = bgGridCellArr[beginr, beginc];

        //选择的 中间点 有序
        var curr = beginr;
        var curc = beginc;
        var curCell = bgGridCellArr[curr, curc];


        //首个必点item
        allToShowGridList.Add(curCell);
        // The start is marked as signed because the marker begins there, so the win check never
        // waits for it.
        curCell.IsSign = true;

        // Makes up to midBlockNum moves. The chain can end early when no candidate remains, so
        // maxStep may be less than midBlockNum + 1.
        for (int i = 0; i < midBlockNum; i++)
        {
            List<BgGridCell> tempCanUseList = new List<BgGridCell>();
            GetCellCanUseCells(curr, curc, ref tempDirArr, tempCanUseList);

            //返回当前点可以到达的节点（方向上最近的点，希望选择的点）
            //到达点后 需要设置暂时灭掉的点
            int count = tempCanUseList.Count;
            if (count == 0)
            {
                //找不到下一个点了
                break;
            }

            int canSelIndex = Random.Range(0, count);
            var nextCell = tempCanUseList[canSelIndex];


            //当前点 设置方向不可用
            CellToDir dir = GetCelldir(curCell, nextCell);
            // Marks the cell one past nextCell in the travel direction as -1, and later candidate
            // scans stop there. While that cell stays hidden, it is what halts the slide on
            // nextCell.
            SetNotUse(nextCell.row, nextCell.col, ref tempDirArr, dir);

            allToShowGridList.Add(nextCell);

            //设置 两点间 途径的格子 沿途标记
            FillPath(curCell, nextCell, ref tempDirArr);

            // Debug line listing the move and every candidate that was offered.
            string tempStr = string.Format("({0},{1})->({2},{3}): list:", curr, curc, nextCell.row, nextCell.col);
            for (int j = 0; j < count; j++)
            {
                var cell = tempCanUseList[j];
                tempStr += string.Format("({0},{1}),", cell.row, cell.col);
            }
            Debug.Log(tempStr);

            // The chosen cell becomes the origin of the next candidate search.
            curr = nextCell.row;
            curc = nextCell.col;
            curCell = nextCell;
        }

        //隐藏全部
        for (int r = 0; r < gridRowNum; r++)
        {
            for (int c = 0; c < gridColNum; c++)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                // Every cell is hidden before the segments are shown again, so only the union of
                // the chain's segments is visible.
                tempCell.SetIsShow(false);
            }
        }



        //开始点亮 途径
        answerKeyList.Clear();
        for (int i = 1; i < allToShowGridList.Count; i++)
        {
            //随机路径
            BgGridCell startCell = allToShowGridList[i - 1];
            BgGridCell endCell = allToShowGridList[i];
            // Only the end of each segment is recorded, so the answer holds one key per move and
            // leaves out the start.
            answerKeyList.Add(GetKeyByRowCol(endCell.row, endCell.col, gridCellRow));


            //路径
            List<BgGridCell> pathCellList = new List<BgGridCell>();
            GetPathCellList(startCell, endCell, pathCellList);

            //显示 路径 cell
            for (int j = 0; j < pathCellList.Count; j++)
            {
                BgGridCell curGridCell = pathCellList[j];

                //显示
                curGridCell.SetIsShow(true);
            }
        }

        //开始游戏 界面
        curStep = 0;
        // One more than the number of moves, e.g. 10 moves give a limit of 11 before extra steps.
        maxStep = allToShowGridList.Count;


        //切换红色方格(可点击按钮)
        SetRedCell(beginCell);
    }

    //根据方向 从 begincell 拿到这条路径上可见的cell
    //相邻的所有可见的格子
    public void GetPassCellInfo(BgGridCell beginCell, CellToDir dir, List<BgGridCell> passCellList)
    {
        // The walk starts on beginCell itself, so a shown start cell is always the first entry. It
        // ends at the first hidden cell or at the grid edge.
        int r = beginCell.row;
        int c = beginCell.col;

        int rownum = gridCellRow;
        int colnum = gridCellCol;
        //相邻的几个格子
        if (dir == CellToDir.up)
        {
            for (; 0 <= r; r--)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                if (tempCell.IsShow())
                {
                    passCellList.Add(tempCell);
                }
                else
                {
                    break;
                }
            }
        }
        else if (dir == CellToDir.down)
        {
            for (; r <= rownum - 1; r++)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                if (tempCell.IsShow())
                {
                    passCellList.Add(tempCell);
                }
                else
                {
                    break;
                }
            }
        }
        else if (dir == CellToDir.left)
        {
            for (; 0 <= c; c--)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                if (tempCell.IsShow())
                {
                    passCellList.Add(tempCell);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            // Any direction other than up, down or left walks right.
            for (; c <= colnum - 1; c++)
            {
                BgGridCell tempCell = bgGridCellArr[r, c];
                if (tempCell.IsShow())
                {
                    passCellList.Add(tempCell);
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Appends every cell of the inclusive rectangle spanned by the two cells, row by row. For
    /// cells in one row or one column, that rectangle is the straight segment between them.
    /// </summary>
    private void GetPathCellList(BgGridCell fromCell, BgGridCell toCell, List<BgGridCell> pathCellList)
    {
        //起点 -> 终点

        int row0 = Mathf.Min(fromCell.row, toCell.row);
        int row1 = Mathf.Max(fromCell.row, toCell.row);

        int col0 = Mathf.Min(fromCell.col, toCell.col);
        int col1 = Mathf.Max(fromCell.col, toCell.col);

        for (int r = row0; r <= row1; r++)
        {
            for (int c = col0; c <= col1; c++)
            {
                pathCellList.Add(bgGridCellArr[r, c]);
            }
        }
    }

    private CellToDir GetCelldir(BgGridCell fromCell, BgGridCell toCell)
    {
        // Rows are compared first, so any row difference gives up or down. Only cells in the same
        // row give left or right, and the same cell gives left.
        if (fromCell.row < toCell.row)
        {
            return CellToDir.down;
        }
        if (fromCell.row > toCell.row)
        {
            return CellToDir.up;
        }

        if (fromCell.col < toCell.col)
        {
            return CellToDir.right;
        }

        return CellToDir.left;
    }

    /// <summary>
    /// Collects the cells a move from (r, c) could end on, scanning each of the four directions
    /// outward from the neighbour until a -1 cell or the edge. A free cell (0) qualifies only if
    /// the next cell onward is not a segment cell, since the slide would run on into it. A run of
    /// segment cells (1) adds only its far end, and the scan resumes past it.
    /// </summary>
    private void GetCellCanUseCells(int r, int c, ref int[,] tempDirArr, List<BgGridCell> canUseCellList)
    {
        int rowlen = gridCellRow;
        int collen = gridCellCol;

        int left = c - 1;
        int right = c + 1;
        int up = r - 1;
        int down = r + 1;

        //left
        for (int tempc = left; 0 <= tempc; )
        {
            //may use 
            if (IsCanUse(r, tempc, ref tempDirArr))
            {
                int dir = tempDirArr[r, tempc];
                //未使用
                if (dir == 0)
                {
                    //查看是否还有节点 需要左移
                    int nextc = tempc - 1;
                    if (0 <= nextc && tempDirArr[r, nextc] == 1)
                    {
                        //左侧还有 可见点 
                    }
                    else
                    {
                        //左侧没有可见点 表示，它是一个左边的点
                        canUseCellList.Add(bgGridCellArr[r, tempc]);
                    }

                    tempc--;
                }
                else
                {
                    int nextc = tempc;
                    for (int temptempc = tempc - 1; 0 <= temptempc; temptempc--)
                    {
                        if (tempDirArr[r, temptempc] == 1)
                        {
                            nextc = temptempc;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Jumps past the run, so the next test starts on the cell beyond its far end.
                    tempc = nextc - 1;
                    canUseCellList.Add(bgGridCellArr[r, nextc]);
                }
            }
            else
            {
                break;
            }
        }

        //right
        for (int tempc = right; tempc <= collen - 1; )
        {
            //may use 
            if (IsCanUse(r, tempc, ref tempDirArr))
            {
                int dir = tempDirArr[r, tempc];
                //未使用
                if (dir == 0)
                {
                    //查看是否还有节点 需要右移
                    int nextc = tempc + 1;
                    // Example: from c = 2 with columns 3 to 7 holding 0, 1, 1, 0, -1, column 3 is
                    // skipped because column 4 is 1. The run 4 to 5 adds column 5, column 6 is
                    // added, and column 7 ends the scan.
                    if (nextc <= collen - 1 && tempDirArr[r, nextc] == 1)
                    {
                        //后侧还有 可见点 
                    }
                    else
                    {
                        //后侧没有可见点 表示，它是一个右边的点
                        canUseCellList.Add(bgGridCellArr[r, tempc]);
                    }

                    tempc++;
                }
                else
                {
                    int nextc = tempc;
                    for (int temptempc = tempc + 1; temptempc <= collen - 1; temptempc++)
                    {
                        if (tempDirArr[r, temptempc] == 1)
                        {
                            nextc = temptempc;
                        }
                        else
                        {
                            break;
                        }
                    }

                    tempc = nextc + 1;
                    canUseCellList.Add(bgGridCellArr[r, nextc]);
                }
            }
            else
            {
                break;
            }
        }

        //up
        for (int tempr = up; 0 <= tempr; )
        {
            //may use 
            if (IsCanUse(tempr, c, ref tempDirArr))
            {
                int dir = tempDirArr[tempr, c];
                //未使用
                if (dir == 0)
                {
                    //查看是否还有节点 需要上移
                    int nextc = tempr - 1;
                    // Same rule as for columns, except that nextc holds a row index here.
                    if (0 <= nextc && tempDirArr[nextc, c] == 1)
                    {
                        //上侧还有 可见点 
                    }
                    else
                    {
                        //上侧没有可见点 表示，它是一个上边的点
                        canUseCellList.Add(bgGridCellArr[tempr, c]);
                    }

                    tempr--;
                }
                else
                {
                    int nexti = tempr;
                    for (int temptempr = tempr - 1; 0 <= temptempr; temptempr--)
                    {
                        if (tempDirArr[temptempr, c] == 1)
                        {
                            nexti = temptempr;
                        }
                        else
                        {
                            break;
                        }
                    }

                    tempr = nexti - 1;
                    canUseCellList.Add(bgGridCellArr[nexti, c]);
                }
            }
            else
            {
                break;
            }
        }


        //down
        for (int tempr = down; tempr <= rowlen - 1; )
        {
            //may use 
            if (IsCanUse(tempr, c, ref tempDirArr))
            {
                int dir = tempDirArr[tempr, c];
                //未使用
                if (dir == 0)
                {
                    //查看是否还有节点 需要下移
                    int nextc = tempr + 1;
                    if (nextc <= rowlen - 1 && tempDirArr[nextc, c] == 1)
                    {
                        //下侧还有 可见点 
                    }
                    else
                    {
                        //下侧没有可见点 表示，它是一个下边的点
                        canUseCellList.Add(bgGridCellArr[tempr, c]);
                    }

                    tempr++;
                }
                else
                {
                    int nexti = tempr;
                    for (int temptempr = tempr + 1; temptempr <= rowlen - 1; temptempr++)
                    {
                        if (tempDirArr[temptempr, c] == 1)
                        {
                            nexti = temptempr;
                        }
                        else
                        {
                            break;
                        }
                    }

                    tempr = nexti + 1;
                    canUseCellList.Add(bgGridCellArr[nexti, c]);
                }
            }
            else
            {
                break;
            }
        }
    }

    //0 未用
    //1 已使用
    //-1 与其它路径重合
    private bool IsCanUse(int r, int c, ref int[,] tempDirArr)
    {
        // Only -1 stops a scan. Free cells and segment cells both let it go on.
        if (tempDirArr[r, c] == -1)
        {
            return false;
        }

        return true;
    }

    //不可再使用的位置
    private void SetNotUse(int r, int c, ref int[,] tempDirArr, CellToDir dir)
    {
        // Out-of-bounds neighbours are skipped, so a segment that ends on the edge reserves
        // nothing.
        int rowlen = gridCellRow;
        int collen = gridCellCol;

        if (dir == CellToDir.left)
        {
            int left = c - 1;
            if (0 <= left)
            {
                tempDirArr[r, left] = -1;
            }
        }
        else if (dir == CellToDir.right)
        {
            int right = c + 1;
            if (right < collen)
            {
                tempDirArr[r, right] = -1;
            }
        }
        else if (dir == CellToDir.up)
        {
            int up = r - 1;
            if (0 <= up)
            {
                tempDirArr[up, c] = -1;
            }
        }
        else
        {
            int down = r + 1;
            if (down < rowlen)
            {
                tempDirArr[down, c] = -1;
            }
        }
    }

    public void UpEvent()
    {
        // Each of these four methods forwards one fixed direction to MoveEvent.
        MoveEvent(CellToDir.up);
    }

    public void DownEvent()
    {
        MoveEvent(CellToDir.down);
    }

    public void LeftEvent()
    {
        MoveEvent(CellToDir.left);
    }

    public void RightEvent()
    {
        MoveEvent(CellToDir.right);
    }

    void AnimationMove(List<BgGridCell> passCellList)
    {
        var sequence = DOTween.Sequence();

        // touchObj stays active from here until the last callback of the sequence.
        SetIsCanTouch(false);

        for (int i = 0; i < passCellList.Count; i++)
        {
            // Declared inside the loop, so each callback captures its own cell rather than the
            // last one.
            var cell = passCellList[i];
            sequence.AppendCallback(() => { SetRedCell(cell); });
            // Cells are marked as the marker reaches them. The first entry is the cell the move
            // started from.
            sequence.AppendCallback(() => { cell.IsSign = true; });

            // Each cell takes 0.03 s, so a 6-cell slide takes about 0.18 s before the step is
            // counted.
            sequence.AppendInterval(0.03f);
        }

        // Step counting and the win and fail checks wait for this last callback, so IsWin sees
        // every passed cell already marked.
        sequence.AppendCallback(() => { SetIsFinishAnimation(true); });

    }

    void SetIsFinishAnimation(bool b)
    {
        if (b)
        {
            SetIsCanTouch(true);

            // A slide counts as one step however many cells it passes.
            curStep++;
            //判断当前
            int stepLimit = maxStep + externStep;

            bool isWin = IsWin();

            // The step display updates before the outcome, so it shows the final move.
            Game.Instance.PlayUI.UpdateStepInfo();

            // A win counts if reached within the limit, e.g. on move 11 of 11. Returning here
            // keeps a failure from also being reported.
            if (curStep <= stepLimit && isWin)
            {
                //游戏胜利
                Game.Instance.WinEvent();
                return;
            }

            // Failure needs both a board that is not yet won and a step count at or over the
            // limit, e.g. move 11 of 11 with some shown cell still unmarked.
            if (!isWin && stepLimit <= curStep)
            {
                //游戏失败
                Game.Instance.FailEvent();
            }
        }
    }

    void MoveEvent(CellToDir dir)
    {
        //末尾可见格子
        List<BgGridCell> passCellList = new List<BgGridCell>();
        GetPassCellInfo(curRedCell, dir, passCellList);

        int count = passCellList.Count;
        // GetPassCellInfo includes the current cell, so a single entry means the next cell that
        // way is hidden or off the grid. Such a press costs no step.
        if (count <= 1)
        {
            return;
        }

        //动画序列
        AnimationMove(passCellList);
    }



}
