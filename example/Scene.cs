/*
 * Builds the game's scene in code out of stub objects, sets each panel's private fields by
 * reflection, and passes the two roots to Engine.Load so that Awake and then Start run on every
 * component. Tap turns a text command into a call on a component found by class name, plays any
 * tweens to the end and returns Screen. Screen walks every active component depth-first and prints
 * panel headers, visible texts, the level list, the background picker and the board as characters.
 * A Scene must come from Load, because only Build sets roots, which Find, Tap and Screen all walk.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds in code what the game's scene would hold, loads it, delivers taps
/// to the buttons' handlers and prints the screen as text.
/// </summary>
public class Scene
{
    /// <summary>
    /// The two top-level objects that every search and the engine load start from; objects created
    /// with a null parent and not listed here, such as the prefabs, are never reached.
    /// </summary>
    GameObject[] roots;

    /// <summary>
    /// Build must run first: it sets roots, which Engine.Load walks to call Awake and then Start.
    /// </summary>
    public static Scene Load()
    {
        var scene = new Scene();
        scene.Build();
        Engine.Load(scene.roots);
        return scene;
    }

    /// <summary>
    /// A null parent leaves the object at top level; the stub gives every new object a
    /// RectTransform, which is why the casts in Build and Board hold.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent == null ? null : parent.transform);
        return go;
    }

    /// <summary>
    /// Each call makes a fresh object for the component; later components are added to that object
    /// with AddComponent.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    // Sets a field as the scene file would.
    static void Set(object target, string field, object value)
    {
        // A name with no such field makes GetField return null, so SetValue then throws
        // NullReferenceException; private fields declared on a base class are not found this way.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The object's name matters: Screen prints an active Text as that name, a colon and the text.
    /// </summary>
    static Text Label(string name, GameObject parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The prefabs are top-level objects outside roots, so Engine.Load calls no Awake or Start on
    /// them and Find never counts them.
    /// </summary>
    void Build()
    {
        // The prefabs, outside the scene.
        var passCell = Add<PassCell>("PassCell", null);
        // The button and text sit on the cell's own object, which is why Screen leaves out any
        // Text that shares an object with a PassCell.
        Set(passCell, "btn", passCell.gameObject.AddComponent<Button>());
        Set(passCell, "text", passCell.gameObject.AddComponent<Text>());
        var gridCell = Add<Image>("BgGridCell", null).gameObject.AddComponent<BgGridCell>();
        var selCell = Add<Image>("BgSelcell", null).gameObject.AddComponent<BgSelcell>();
        Add<Image>("wenhao", selCell.gameObject);
        // The caption's parent holds a BgSelcell, so Screen leaves it and its copies out and the
        // picker prints as states instead.
        Label("text", selCell.gameObject, "看视频解锁");
        Add<Image>("sel", selCell.gameObject);

        // AddComponent comes first in roots, so Engine.Load runs its Awake before Awake on any
        // component under the canvas.
        var ads = Add<AdsManager>("AdsManager", null);
        var canvas = Add<Canvas>("Canvas", null);
        // Game is the first child of the canvas, so in Find's depth-first order it comes before
        // every panel; its button fields point at its own children.
        var game = Add<Game>("Game", canvas.gameObject);
        Set(game, "rewardBtn", Add<Button>("rewardBtn", game.gameObject));
        Set(game, "answerNextbtn", Add<Button>("answerNextbtn", game.gameObject));
        Set(game, "resetAnswerbtn", Add<Button>("resetAnswerbtn", game.gameObject));
        Set(game, "mainUI", Add<MainUI>("MainUI", canvas.gameObject));

        var selPass = Add<SelPassUI>("SelPassUI", canvas.gameObject);
        var scroll = Add<ScrollRect>("scrollRect", selPass.gameObject);
        // ScrollRect.content is a public field here and is set directly.
        scroll.content = (RectTransform)Child("content", scroll.gameObject).transform;
        Set(selPass, "scrollRect", scroll);
        Set(selPass, "passCellPrefab", passCell);
        Set(game, "selPassUI", selPass);

        // PlayUI shares its object with an Image, whose sprite Screen prints as the picture.
        var play = Add<Image>("PlayUI", canvas.gameObject).gameObject.AddComponent<PlayUI>();
        var grid = Add<BgGrid>("BgGrid", play.gameObject);
        // Board finds the marker by this exact name and compares its anchoredPosition with each
        // cell's centre.
        Add<Image>("red", grid.gameObject);
        Set(grid, "cellPrefab", gridCell);
        Set(grid, "canvas", canvas);
        Set(grid, "touchObj", Child("touchObj", grid.gameObject));
        Set(play, "bgGrid", grid);
        Set(play, "passIdText", Label("passIdText", play.gameObject, ""));
        Set(play, "xiaoteishiText", Label("xiaoteishiText", play.gameObject, "小提示：方块会一直滑到路的尽头"));
        Set(play, "setpText", Label("setpText", play.gameObject, ""));
        Set(play, "selbgBtn", Add<Button>("selbgBtn", play.gameObject));
        // The fail texts and buttons hang under one plain object, so switching it off hides them
        // all through activeInHierarchy.
        var faile = Child("faileObj", play.gameObject);
        Set(play, "faileObj", faile);
        Set(play, "faileText1", Label("faileText1", faile, "步数用完了，看视频再得10步"));
        Set(play, "faileText2", Label("faileText2", faile, "步数用完了"));
        Set(play, "rePlayBtn", Add<Button>("rePlayBtn", faile));
        Set(play, "palyAdsBtn", Add<Button>("palyAdsBtn", faile));
        Set(game, "playUI", play);

        var result = Add<ResultUI>("ResultUI", canvas.gameObject);
        Set(result, "nextBtn", Add<Button>("nextBtn", result.gameObject));
        Set(result, "tips", Label("tips", result.gameObject, ""));
        Set(result, "externObj", Child("externObj", result.gameObject));
        Set(game, "resultUI", result);

        var help = Add<HelpUI>("HelpUI", canvas.gameObject);
        // This label is set on no field; it prints only because it is an active Text under HelpUI.
        Label("helpText", help.gameObject, "上下左右滑动方块，在步数内把亮着的格子全部涂色");
        Set(game, "helpUI", help);

        var bgHandle = Add<BgHandleUI>("BgHandleUI", canvas.gameObject);
        Set(bgHandle, "iconPrefab", selCell);
        Set(bgHandle, "bgCellRoot", Child("bgCellRoot", bgHandle.gameObject));
        Set(game, "bgHandelUI", bgHandle);

        // Both Engine.Load and Find follow this order, so AdsManager's components always come
        // before the canvas's.
        roots = new[] { ads.gameObject, canvas.gameObject };
    }

    /// <summary>
    /// Every component of the scene of the given type name, in creation order.
    /// </summary>
    public List<Component> Find(string typeName)
    {
        var found = new List<Component>();
        foreach (GameObject root in roots)
        {
            Collect(root.transform, typeName, found);
        }
        return found;
    }

    /// <summary>
    /// Depth-first: an object's components in the order they were added, then each child in sibling
    /// order, so SetParent and SetAsLastSibling change the order of results.
    /// </summary>
    static void Collect(Transform t, string typeName, List<Component> found)
    {
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            // The match is on the exact class name, so a base name such as Component or
            // MonoBehaviour finds nothing derived from it; null matches all.
            if (typeName == null || c.GetType().Name == typeName)
            {
                found.Add(c);
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Collect(t.GetChild(i), typeName, found);
        }
    }

    /// <summary>
    /// Delivers a tap as `Component.Method`, `Component.Method 1` or `Component[i].Method`, as the
    /// event system hands a touch to a button's handler, then runs frames until no tween plays and
    /// returns the screen.
    /// </summary>
    public string Tap(string line)
    {
        // "PassCell[15].cellTouchEvent" gives class PassCell, index 15, method cellTouchEvent and
        // no argument; "MainUI.Begin 1" gives index 0 and the int argument 1.
        Match m = Regex.Match(line.Trim(), @"^(\w+)(?:\[(\d+)\])?\.(\w+)(?: (-?\d+))?$");
        if (!m.Success)
        {
            return "unknown tap: " + line + "\n";
        }
        List<Component> targets = Find(m.Groups[1].Value);
        // With no [i] the first match is used; a number too large for int makes int.Parse throw
        // instead of reporting an unknown tap.
        int index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
        object[] args = m.Groups[4].Success ? new object[] { int.Parse(m.Groups[4].Value) } : new object[0];
        // GetMethod sees public methods only and picks the overload taking nothing or one int; an
        // index past the last match leaves method null.
        MethodInfo method = index < targets.Count ? targets[index].GetType().GetMethod(m.Groups[3].Value, args.Length == 0 ? System.Type.EmptyTypes : new[] { typeof(int) }) : null;
        if (method == null)
        {
            return "unknown tap: " + line + "\n";
        }
        Component target = targets[index];
        Button button = target.GetComponent<Button>();
        // A hidden object, or one whose Button is switched off, refuses the tap before the handler
        // runs; only a Button on the target's own object is checked.
        if (!target.gameObject.activeInHierarchy || (button != null && !button.interactable))
        {
            return "not tappable now: " + line + "\n";
        }
        method.Invoke(target, args);
        // Tweens the handler started play to their end, so delayed callbacks such as panel changes
        // have already shown when the screen is read.
        Engine.RunFrames();
        return Screen();
    }

    /// <summary>
    /// The panels and texts that show, the level list, the background picker and the board.
    /// </summary>
    public string Screen()
    {
        var screen = new StringBuilder();
        // Components on inactive objects are skipped, so a panel's header and its contents print
        // only while it and all its parents are active.
        foreach (Component c in Find(null))
        {
            if (!c.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (c is IUIManager)
            {
                screen.AppendLine("[" + c.GetType().Name + "]");
            }
            // The PassCell test runs first, so a cell's Text is dropped before its parent is
            // looked up.
            if (c is Text text && c.GetComponent<PassCell>() == null && c.transform.parent.GetComponent<BgSelcell>() == null)
            {
                screen.AppendLine(c.gameObject.name + ": " + text.text);
            }
            if (c is PlayUI)
            {
                Sprite bg = c.GetComponent<Image>().sprite;
                // The Sprite's bool operator makes a missing or destroyed sprite print as none.
                screen.AppendLine("picture: " + (bg ? bg.name : "none"));
            }
            if (c is SelPassUI)
            {
                screen.AppendLine("levels: " + Levels());
            }
            if (c is BgHandleUI)
            {
                screen.AppendLine("pictures: " + Pictures());
            }
            if (c is BgGrid grid)
            {
                screen.Append(Board(grid));
            }
        }
        return screen.ToString();
    }

    // Runs of open and locked levels, such as "1-3 open, 4-222 locked" or "1 open, 2-222 locked".
    string Levels()
    {
        var runs = new List<string>();
        int first = 0;
        bool open = false;
        // Runs follow Find order, so they read as ranges only while the cells sit in level order.
        foreach (PassCell cell in Find("PassCell"))
        {
            // Only the cell's own flag counts, so cells the game has switched off are left out of
            // the runs.
            if (!cell.gameObject.activeSelf)
            {
                continue;
            }
            // first == 0 means no run has started yet, which relies on levels being numbered from
            // 1. For levels 1-3 open and 4 locked: cell 1 opens "1 open", cells 2 and 3 rewrite it
            // to "1-2 open" then "1-3 open", and cell 4 starts "4 locked".
            if (first == 0 || cell.IsOpen != open)
            {
                runs.Add("");
                first = cell.PassId;
                open = cell.IsOpen;
            }
            // Each cell rewrites the last entry instead of adding one, so the entry always ends at
            // the latest level seen.
            runs[runs.Count - 1] = (first == cell.PassId ? "" : first + "-") + cell.PassId + (open ? " open" : " locked");
        }
        return string.Join(", ", runs);
    }

    /// <summary>
    /// One "iconId state" entry per picker cell in Find order; a locked cell reads locked whatever
    /// its isSel holds.
    /// </summary>
    string Pictures()
    {
        var states = new List<string>();
        foreach (BgSelcell cell in Find("BgSelcell"))
        {
            states.Add(cell.iconId + " " + (!cell.isUnLock ? "locked" : cell.isSel ? "chosen" : "unlocked"));
        }
        return string.Join(", ", states);
    }

    // One line a row: '.' hidden, 'o' lit, '#' coloured, '@' the marker's cell.
    static string Board(BgGrid grid)
    {
        // Only cells under this grid count; the board is taken as square with the rounded square
        // root of the count as its side, so 64 cells give 8 rows of 8 and no cells give an empty
        // string.
        var cells = new List<Component>();
        Collect(grid.transform, "BgGridCell", cells);
        int n = (int)System.Math.Round(System.Math.Sqrt(cells.Count));
        var rows = new char[n, n];
        Vector2 red = ((RectTransform)grid.transform.Find("red")).anchoredPosition;
        foreach (BgGridCell cell in cells)
        {
            var rect = (RectTransform)cell.transform;
            // anchoredPosition is taken as a cell's top-left corner with y pointing up, so a 100
            // by 100 cell at (200, -300) has its centre at (250, -350).
            Vector2 centre = rect.anchoredPosition + new Vector2(rect.sizeDelta.x * 0.5f, rect.sizeDelta.y * -0.5f);
            // Both coordinates must lie within one unit of the centre, which allows for float
            // rounding.
            bool marker = System.Math.Abs(centre.x - red.x) < 1 && System.Math.Abs(centre.y - red.y) < 1;
            // Hidden wins over the marker and the marker over colouring, so the '@' cell may
            // already be coloured.
            rows[cell.row, cell.col] = !cell.IsShow() ? '.' : marker ? '@' : cell.IsSign ? '#' : 'o';
        }
        var board = new StringBuilder();
        for (int r = 0; r < n; r++)
        {
            for (int c = 0; c < n; c++)
            {
                board.Append(rows[r, c]);
            }
            board.AppendLine();
        }
        return board.ToString();
    }
}
