/*
 * Runs a tile-matching board: a 7 by 8 grid of book tiles inside an empty border ring, where two
 * tiles of one type are removed when a path of straight runs with at most two turns joins them
 * through empty cells. Init picks the level and Reset fills the map and spawns the tile objects.
 * BookClick takes two picks, calls BFS, lets tiles above the cleared cells fall, and DrawLine
 * shows the path from BFS's parent links. Update counts down the timer and every three seconds
 * calls CheckMap. Over ends the round when the board is empty, time runs out or no pair can be
 * joined.
 */
using System.Collections.Generic;
using UnityEngine;

public class BiologyManager : MonoBehaviour
{
    #region member variable

    /// <summary>
    /// Inner grid size in rows (height) and columns (width). Every map array is two larger in each
    /// dimension, and its border cells are never filled, so paths can run around the outside of the
    /// board.
    /// </summary>
    private int height = 7;
    private int width = 8;
    //游戏色块宽高
    private int bookW = 70;
    /// <summary>
    /// Tile spacing in local units, bookW between columns and bookH between rows. Cell (row, col)
    /// sits at startPos.x + (col-1)*bookW, startPos.y - (row-1)*bookH, so cell (2,3) is at (-60,
    /// 50).
    /// </summary>
    private int bookH = 46;
    //获取基础坐标点，左上角为起始点
    private Vector2 startPos = new Vector2(-200, 96);

    //种数
    private int[] levelBookNum = { 2, 3, 3, 4, 4 };
    /// <summary>
    /// Indexed by level 0 to 4. typeNum is levelBookNum times levelTypeNum, and a type value t uses
    /// prefab t / levelTypeNum and variant t % levelTypeNum. At level 2 that is 3*4 = 12 types, and
    /// type 9 gets prefab 2, variant 1.
    /// </summary>
    private int[] levelTypeNum = { 3, 3, 4, 3, 4 };
    /// <summary>
    /// levelNum is the level index, clamped to 4 in Init. typeNum is the number of distinct tile
    /// values that Random.Range draws from.
    /// </summary>
    private int levelNum;
    private int typeNum;
    //随机种子数
    private int[] rdNum;
    //地图
    private int[][] numMap;
    //矫正版
    private int[][] ansMap;

    //回复地图
    private MapData[][] preMap;
    //回复前方向
    private int[][] preDir;
    //方向向量
    private int[] dirX = { 0, 0, -1, 1 };
    /// <summary>
    /// Directions 0 and 1 change the column and 2 and 3 change the row. So i/2 is the axis stored
    /// in preDir: 0 for moves along a row, 1 for moves along a column.
    /// </summary>
    private int[] dirY = { 1, -1, 0, 0 };
    //是否走过
    private bool[][] visited;
    //保存以前点击过的色块
    private MapData current;
    //保存色块位置
    private MapData[][] markBookMap;
    /// <summary>
    /// Two-way link between a tile's spawn cell and its present cell. markBookMap[spawn] gives the
    /// present cell, or -1 once the tile is removed. markNowMap[present] gives the spawn cell, or
    /// -1 when no tile is tracked there. bookObjs and BookClick's h, w use spawn coordinates.
    /// </summary>
    private MapData[][] markNowMap;

    private GameObject[] bookPrefab;
    /// <summary>
    /// Indexed by spawn row-1 and column-1; a tile object keeps its slot after falling.
    /// </summary>
    private GameObject[][] bookObjs;

    /// <summary>
    /// Segment sprites for the match path. DrawLine uses one per straight leg, so a two-turn path
    /// needs three.
    /// </summary>
    public UISprite[] line;

    /// <summary>
    /// Seconds since the last CheckMap; gameTime counts down from defTime.
    /// </summary>
    private float updateTime;
    private float gameTime;
    private float defTime = 120f;
    public UISprite spriteTime;
    private float ratio;

    //辅助存储位置坐标
    private Vector3 cachePos = Vector3.zero;
    
    /// <summary>
    /// Set by Over so that the end-of-round work runs once and later calls return at once.
    /// </summary>
    private bool IsOver;

    private DialogBiology dialog;
    /// <summary>
    /// Tiles removed so far. When it reaches height*width, which is 56, the board is empty.
    /// </summary>
    private int gameNum;
    #endregion

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // While the class is paused, neither the timer nor the board check advances.
        if (!AppManager.Instance.ModeManager.ClassPasue)
        {
            if (gameNum==height*width)
            {
                Over(true);
            }
            updateTime += Time.deltaTime;
            gameTime -= Time.deltaTime;
            ratio = gameTime/defTime;
            if (ratio<0)
            {
                ratio = 0;
            }
            // The timer bar height shrinks from 354 at full time to 0; at 60 of 120 seconds it is
            // 177.
            spriteTime.SetDimensions(30, (int)(ratio * 354));
            //游戏时间耗尽，重新开始
            if (gameTime<0)
            {
                Over(false);
                return;
            }
            // CheckMap can run up to 56 searches, so it runs once per three seconds rather than
            // every frame.
            if (updateTime > 3)
            {
                updateTime = 0;
                if (!CheckMap())
                {
                    Over(false);
                }
            }
        }
    }

    #region Method

    public void Init(DialogBiology dialog)
    {
        // ClassNum[1] gives this mode's level. A value of 5 is clamped to 4, the last index of the
        // level tables.
        levelNum = AppManager.Instance.StoreManager.gameData.ClassNum[1];
        if (levelNum == 5)
        {
            levelNum = 4;
        }
        this.dialog = dialog;
        Reset();
    }

    /// <summary>
    /// Allocates every map at (height+2) by (width+2), which is 9 by 10 including the border ring,
    /// plus one random slot per inner cell.
    /// </summary>
    private void InitArrays()
    {
        numMap = new int[height + 2][];
        visited = new bool[height + 2][];
        ansMap = new int[height + 2][];
        preDir = new int[height + 2][];
        preMap = new MapData[height + 2][];
        markBookMap = new MapData[height + 2][];
        markNowMap = new MapData[height+2][];
        for (int i = 0; i < height + 2; i++)
        {
            numMap[i] = new int[width + 2];
            ansMap[i] = new int[width + 2];
            visited[i] = new bool[width + 2];
            preDir[i] = new int[width + 2];
            preMap[i] = new MapData[width + 2];
            markBookMap[i] = new MapData[width + 2];
            markNowMap[i] = new MapData[width+2];
        }
        rdNum = new int[height*width];
    }

    /// <summary>
    /// Builds a new round: fresh arrays, no selection, a random map, full time, then new tile
    /// objects. UpdateDefaultUI reads numMap, so GetRdMap must run before it.
    /// </summary>
    private void Reset()
    {
        InitArrays();
        current.x = current.y = -1;
        typeNum = levelBookNum[levelNum]*levelTypeNum[levelNum];
        GetRdMap();
        gameNum = 0;
        gameTime = defTime;
        UpdateDefaultUI();
    }

    //随机产生地图数据
    private void GetRdMap()
    {
        for (int i = 0; i < height + 2; i++)
        {
            for (int j = 0; j < width + 2; j++)
            {
                numMap[i][j] = -1;
            }
        }
        // Step i draws a slot below n-i, which is the number of empty inner cells at that step, so
        // every draw lands on a free cell. The first draw picks among 56 cells and the last among
        // 1.
        int n = height*width;
        for (int i = 0; i < n; i++)
        {
            rdNum[i] = Random.Range(0, n-i);
        }
        int type = 0;
        for (int i = 0; i < n; i++)
        {
            // The type changes only on even steps, so tiles are placed in 28 same-type pairs; two
            // pairs may share a type.
            if (i%2==0)
            {
                type = Random.Range(0, typeNum);
            }
            int emptyIndex = 0;
            // emptyIndex counts empty cells in row-major order. The tile goes into the rdNum[i]-th
            // one.
            for (int j = 1; j <= height; j++)
            {
                for (int k = 1; k <= width; k++)
                {
                    if (numMap[j][k] == -1)
                    {
                        if (emptyIndex==rdNum[i])
                        {
                            numMap[j][k] = type;
                        }
                        emptyIndex++;
                    }
                }
            }
        }
        // Every tile starts at its spawn cell, so both link maps begin as identities.
        for (int i = 1; i <= height; i++)
        {
            for (int j = 1; j <= width; j++)
            {
                markBookMap[i][j].x = i;
                markBookMap[i][j].y = j;
                markNowMap[i][j].x = i;
                markNowMap[i][j].y = j;
            }
        }
    }

    //两次转弯直线搜索
    public void BFS(int startX, int startY)
    {
        //初始化
        for (int i = 0; i < height + 2; i++)
        {
            for (int j = 0; j < width + 2; j++)
            {
                visited[i][j] = false;
                // ansMap holds the number of turns on the path that reached a cell, and 1000 for
                // unreached cells. preMap holds the cell whose straight run reached this one,
                // which is the last corner of the path.
                ansMap[i][j] = 1000;
                preDir[i][j] = -1;
                preMap[i][j].x = -1;
                preMap[i][j].y = -1;
            }
        }
        // A negative or empty start returns with every cell unreached, so callers see visited as
        // all false.
        if (startX<0||startY<0)
        {
            return;
        }
        if (numMap[startX][startY]==-1)
        {
            return;
        }
        Queue<MapData> q = new Queue<MapData>();
        // The start has 0 turns, and the cells lit by its own straight runs also count 0 turns.
        q.Push(new MapData(startX,startY));
        visited[startX][startY] = true;
        ansMap[startX][startY] = 0;

        while (!q.IsEmpty)
        {
            MapData now = q.Front();
            q.Pop();
            // Only the start has no arrival axis, so only it fans out in all four directions.
            if (preDir[now.x][now.y]==-1)
            {
                for (int i = 0; i < 4; i++)
                {
                    int j = 1;
                    while (true)
                    {
                        int tox = now.x + j * dirX[i];
                        int toy = now.y + j * dirY[i];
                        if (tox < 0 || tox >= height + 2)
                        {
                            break;
                        }
                        if (toy < 0 || toy >= width + 2)
                        {
                            break;
                        }
                        // A run passes through empty cells and stops at the first tile. A tile of
                        // the start's type is marked but not passed; any other tile blocks the
                        // run.
                        if (numMap[tox][toy] == -1 || numMap[tox][toy] == numMap[startX][startY])
                        {
                            ansMap[tox][toy] = 0;
                            preDir[tox][toy] = (i/2);
                            preMap[tox][toy].x = startX;
                            preMap[tox][toy].y = startY;
                            visited[tox][toy] = true;
                            if (numMap[tox][toy] == -1)
                            {
                                q.Push(new MapData(tox, toy));
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                        j++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    // Going on along the arrival axis adds no turn, and the run that reached this
                    // cell already continued that way. So only the two perpendicular directions
                    // are tried.
                    if (preDir[now.x][now.y] == (i/2))
                    {
                        continue;
                    }
                    
                    for (int j = 1; ; j++)
                    {
                        int tox = now.x + j * dirX[i];
                        int toy = now.y + j * dirY[i];
                        if (tox < 0 || tox >= height + 2)
                        {
                            break;
                        }
                        if (toy < 0 || toy >= width + 2)
                        {
                            break;
                        }
                        if (!visited[tox][toy])
                        {
                            if (numMap[tox][toy] == -1 || numMap[tox][toy] == numMap[startX][startY])
                            {
                                visited[tox][toy] = true;
                                // One more turn than the cell where the run turned. For example,
                                // start (1,1) runs right to (1,4) with 0 turns, turns down to
                                // (3,4) with 1, then turns left to a tile at (3,2) with 2.
                                ansMap[tox][toy] = ansMap[now.x][now.y] + 1;
                                preDir[tox][toy] = (i/2);
                                preMap[tox][toy].x = now.x;
                                preMap[tox][toy].y = now.y;
                                // Cells at two turns are marked but not queued, which caps paths
                                // at two turns; the run still goes on past them.
                                if (ansMap[tox][toy] < 2 && numMap[tox][toy] == -1)
                                {
                                    q.Push(new MapData(tox, toy));
                                }
                                else if (numMap[tox][toy] != -1)
                                {
                                    break;
                                }
                                continue;
                            }
                        }
                        // An empty cell another run reached first holds no more turns than this
                        // run would give it, so the run goes on past it.
                        else if (numMap[tox][toy] == -1)
                        {
                            continue;
                        }
                        break;
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// Replaces numMap with a small fixed grid, runs BFS from (1,1), then prints numMap, visited
    /// and ansMap with each value padded to 10 characters.
    /// </summary>
    private void TestBfs()
    {
        numMap= new int[][]
        {
            new int[]{-1, -1, -1,-1,-1 },
            new int[]{-1, 1, 0, 1,-1 },
            new int[]{-1, 0, 1, 1,-1 },
            new int[]{-1, -1, -1,-1,-1 },
        };
        for (int i = 0; i < height + 2; i++)
        {
            string s = string.Empty;
            for (int j = 0; j < width + 2; j++)
            {
                string m = numMap[i][j].ToString();
                m = m.PadRight(10);
                s += m;
            }
            print(s);
        }
        BFS(1, 1);
        print(" ");
        for (int i = 0; i < height + 2; i++)
        {
            string s = string.Empty;
            for (int j = 0; j < width + 2; j++)
            {
                string m = visited[i][j].ToString();
                m = m.PadRight(10);
                s += m;
            }
            print(s);
        }
        for (int i = 0; i < height+2; i++)
        {
            string s = string.Empty;
            for (int j =0; j < width+2; j++)
            {
                string m = ansMap[i][j].ToString();
                m = m.PadRight(10);
                s += m;
            }
            print(s);
        }
    }
    
    //产生游戏色块
    private void UpdateDefaultUI()
    {
        // Loads prefabs book0 to book3 from Resources and spawns one object per inner cell at that
        // cell's tile position. Each object receives its spawn cell, type and variant through
        // BiologyBook.Init.
        bookPrefab = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bookPrefab[i] = Resources.Load("Mode/Biology/book" + i) as GameObject;
        }
        bookObjs = new GameObject[height][];
        for (int i = 0; i < height; i++)
        {
            bookObjs[i] = new GameObject[width];
            for (int j = 0; j < width; j++)
            {
                int type = numMap[i + 1][j + 1];

                bookObjs[i][j] = Instantiate(bookPrefab[type / levelTypeNum[levelNum]]) as GameObject;
                bookObjs[i][j].transform.parent = transform;
                cachePos.x = startPos.x + j * bookW;
                cachePos.y = startPos.y - i * bookH;
                bookObjs[i][j].transform.localPosition = cachePos;
                bookObjs[i][j].transform.localScale = Vector3.one;
                bookObjs[i][j].GetComponent<BiologyBook>().Init(i + 1, j + 1, type,type%levelTypeNum[levelNum]);
            }
        }
        // All path segments start hidden.
        for (int i = 0; i < line.Length; i++)
        {
            line[i].gameObject.SetActiveRecursively(false);
        }
    }

    //色块点击调用
    public void BookClick(int h, int w, int id)
    {
        // h and w are a tile's spawn row and column, counted from 1. current holds the selected
        // tile's spawn cell, or -1 when nothing is selected. A second click on the selected tile
        // clears the selection.
        if (current.x == h && current.y == w)
        {
            current.x = -1;
            current.y = -1;
            print("no select");
            int x = (h - 1);
            int y = (w - 1);
            print(x + " " + y + " " + bookObjs[x][y]);
            bookObjs[x][y].GetComponent<UISprite>().color = Color.white;
        }
        else if (current.x == -1 && current.y == -1)
        {
            // First pick: the tile is remembered and tinted.
            current.x = h;
            current.y = w;
            int x = (h - 1);
            int y = (w - 1);
            bookObjs[x][y].GetComponent<UISprite>().color = new Color(0, 1, 0.95f);
        }
        else
        {
            //找到色块之前存储位置
            int x0 = markBookMap[current.x][current.y].x;
            int y0 = markBookMap[current.x][current.y].y;
            int x1 = markBookMap[h][w].x;
            int y1 = markBookMap[h][w].y;

            // BFS works on present cells, so both spawn coordinates first go through markBookMap.
            // Because BFS marks only empty cells and tiles of the start's type, visited on the
            // second tile means a same-type path with at most two turns exists.
            BFS(x0, y0);
            if (visited[x1][y1])
            {
                gameNum += 2;
                // Both cells are cleared before the fall loop, so tiles above them can drop and
                // the loop can find their objects.
                numMap[x0][y0] = -1;
                numMap[x1][y1] = -1;
                // Each pass scans rows bottom-up and moves a tile down one row into an empty cell
                // below it. A tile moved into row i+1 is not seen again in the same pass, so one
                // pass drops it at most one row. Two passes close a two-row gap, for example when
                // both matched tiles share a column.
                for (int n = 0; n < 2; n++)
                {
                    for (int i = height; i >= 1; i--)
                    {
                        for (int j = 1; j <= width; j++)
                        {
                            if (numMap[i][j] != -1)
                            {
                                if (i + 1 <= height && numMap[i + 1][j] == -1)
                                {
                                    //交换色块
                                    numMap[i + 1][j] = numMap[i][j];
                                    //还原原来的位置
                                    int i1 = markNowMap[i][j].x;
                                    int j1 = markNowMap[i][j].y;
                                    markBookMap[i1][j1].x = i + 1;
                                    markBookMap[i1][j1].y = j;
                                    //开始下落
                                    cachePos.y = startPos.y - ((i + 1 - 1)) * bookH;
                                    bookObjs[i1 - 1][j1 - 1].GetComponent<BiologyBook>().StartMove(cachePos.y);
                                    //更新后的位置记录
                                    markNowMap[i + 1][j].x = i1;
                                    markNowMap[i + 1][j].y = j1;
                                    markNowMap[i][j].x = -1;
                                    markNowMap[i][j].y = -1;
                                    //清楚已经在空地的色块
                                    numMap[i][j] = -1;
                                }
                            }
                            else
                            {
                                // An empty cell that is still linked to a tile is one of the two
                                // just cleared. Its object starts disappearing and both links drop
                                // to -1. The bottom-up order handles this cell before the row
                                // above can move a tile into it and overwrite the link.
                                int i1 = markNowMap[i][j].x;
                                int j1 = markNowMap[i][j].y;
                                if (i1 != -1)
                                {
                                    markBookMap[i1][j1].x = -1;
                                    markBookMap[i1][j1].y = -1;
                                    bookObjs[i1 - 1][j1 - 1].GetComponent<BiologyBook>().StartDisappear();
                                    //清楚预计加入的色块
                                    markNowMap[i][j].x = -1;
                                    markNowMap[i][j].y = -1;
                                }
                            }
                        }
                    }
                }
                // The fall loop does not touch preMap, which still holds this BFS's links. So the
                // path is drawn over the cells as they were before the drop.
                DrawLine(x0, y0, x1, y1);
                current.x = -1;
                current.y = -1;
            }
            else
            {
                // No path: the first tile is untinted and the selection cleared, and the second
                // click does not become the new selection.
                int x = (current.x - 1);
                int y = (current.y - 1);
                bookObjs[x][y].GetComponent<UISprite>().color = Color.white;
                current.x = -1;
                current.y = -1;
            }
        }
    }

    //连线代码
    private void DrawLine(int x0, int y0, int x1, int y1)
    {
        // Follows preMap from the target back to the start, collecting corner cells: a straight
        // match gives 2 points and a two-turn match gives 4. Each consecutive pair shares a row or
        // column, and leg i is drawn with line[i].
        List<MapData> list = new List<MapData>();
        while (true)
        {
            MapData point = new MapData(x1,y1);
            list.Add(point);
            if (x1 == x0 && y1 == y0)
            {
                break;
            }
            int prevX = preMap[x1][y1].x;
            int prevY = preMap[x1][y1].y;
            x1 = prevX;
            y1 = prevY;
        }
        for (int i = 0; i < list.Count - 1; i++)
        {
            DrawLineBySprite(i, list[i].x, list[i].y, list[i + 1].x, list[i + 1].y);
        }
    }

    /// <summary>
    /// Hides the first three path segments, the most any match uses.
    /// </summary>
    public void SetLine()
    {
        for (int i = 0; i < 3; i++)
        {
            line[i].gameObject.SetActiveRecursively(false);
        }
    }

    //sprite连线
    private void DrawLineBySprite(int id, int x0, int y0, int x1, int y1)
    {
        // The sprite is anchored at the leg's first cell, placed like a tile, then rotated so its
        // length runs toward the other end. It turns -90 toward higher columns, 90 toward lower
        // columns, 180 toward higher rows and not at all toward lower rows.
        int lineWidth = 2;
        cachePos.x = startPos.x + (y0-1) * bookW;
        cachePos.y = startPos.y -(x0-1) * bookH;
        line[id].gameObject.transform.localPosition = cachePos;
        line[id].gameObject.transform.localRotation = Quaternion.identity;
        if (x0 == x1)
        {
            if (y1 > y0)
            {
                line[id].gameObject.transform.localRotation = Quaternion.Euler(0, 0, -90);
                // Length is the cell gap plus 2, so columns 3 to 5 give 2*70+2 = 142.
                line[id].SetDimensions(lineWidth, (y1 - y0) * bookW + 2);
            }
            else
            {
                line[id].gameObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
                line[id].SetDimensions(lineWidth, (y0 - y1) * bookW + 2);
            }
            
        }
        else if (y1==y0)
        {
            if (x1>x0)
            {
                line[id].gameObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
                line[id].SetDimensions(lineWidth, (x1 - x0) * bookH + 2);
            }
            else
            {
                line[id].SetDimensions(lineWidth, (x0 - x1) * bookH + 2);
            }
        }
        line[id].gameObject.SetActiveRecursively(true);
    }

    //判断是否有匹配色块
    private bool JudgeAnsMap(int x,int y)
    {
        // Reads ansMap from the last BFS. Any other tile with 2 or fewer turns was reached, so it
        // is a same-type partner; unreached cells hold 1000.
        for (int i = 1; i <= height; i++)
        {
            for (int j = 1; j <= width; j++)
            {
                if (i==x&&j==y)
                {
                    continue;
                }
                if (numMap[i][j] != -1 && ansMap[i][j] <= 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //检查是没有匹配色块，没有则重置
    private bool CheckMap()
    {
        // Tries each tile as a start and returns at the first one that has a partner, so a full
        // scan happens only when no pair exists. It overwrites the BFS arrays, which BookClick
        // refills before reading them.
        for (int i = 1; i <= height; i++)
        {
            for (int j = 1; j <= width; j++)
            {
                if (numMap[i][j] != -1)
                {
                    BFS(i,j);
                    if (JudgeAnsMap(i,j))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ends the round once: reports the result through ModeManager, destroys every spawned tile
    /// object and closes the dialog.
    /// </summary>
    public void Over(bool success)
    {
        if (IsOver)
        {
            return;
        }
        IsOver = true;
        AppManager.Instance.ModeManager.GameIsOver = true;

        AppManager.Instance.ModeManager.ClassDone = success;

        if (bookObjs!=null)
        {
            for (int i = 0; i < height; i++)
            {
                if (bookObjs[i] != null)
                {
                    for (int j = 0; j < width; j++)
                    {
                        if (bookObjs[i][j] != null)
                        {
                            Destroy(bookObjs[i][j]);
                        }
                    }
                }
            }
        }

        bookObjs = null;

        dialog.Close();
    }



    #endregion

}
