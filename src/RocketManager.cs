/*
 * Runs a scrolling lane-dodging car minigame. Two background segments move down each frame in
 * proportion to Speed. When the lower one drops past the bottom, it is parked off-screen and a
 * segment picked from the map table replaces it above. On a timer that shortens with the level, it
 * spawns AI cars from per-type caches into four lanes near a spawn line above the player and
 * registers them with roadCondition. RocketPlayer writes Speed and calls JudgeCarWall each frame;
 * a hit leads to GameOver, which saves the high score and opens the end dialog two seconds later,
 * whose callback Over reports the score. Reset must run before play, since it builds the caches on
 * first use and places the starting segments.
 */
using UnityEngine;
using System.Collections.Generic;

public class RocketManager : MonoBehaviour {

    public RoadCondition roadCondition;

    /// <summary>
    /// Car pools indexed by car type; GetAICar reads index 0, the Truck index and indices 1 to 3,
    /// so the list needs at least four entries.
    /// </summary>
    public List<CarCache> GameCarCache = new List<CarCache>();

    /// <summary>
    /// Filled by Init from child RocketBg components; entries 2i and 2i+1 are the two copies of map
    /// part i that GetNextIndex alternates between.
    /// </summary>
    [System.NonSerialized]
    public RocketBg[] GameBgCache;

    /// <summary>
    /// Explosion effects reused in round-robin order by StartExpolde, with explodeNum as the next
    /// slot.
    /// </summary>
    [System.NonSerialized]
    public RocketExplode[] Explode;
    
    [System.NonSerialized]
    public int explodeNum = 0;

    /// <summary>
    /// Scroll speed in local units per second; RocketPlayer sets it, and Update moves the segments
    /// by Speed * deltaTime.
    /// </summary>
    [System.NonSerialized]
    public float Speed = 400f;

    /// <summary>
    /// Lanes claimed during the current spawn tick (1 = taken); cleared before each DoAddLine and
    /// set by ChoosePath.
    /// </summary>
    [System.NonSerialized]
    public int[] carPath = new int[4];

    /// <summary>
    /// Set by CheckEmpty for lanes with an AI car within 200 units of PosY, so the multi-car branch
    /// of DoAddLine skips them.
    /// </summary>
    [System.NonSerialized]
    public bool[] pathFlag = new bool[4];

    public GameObject Car;

	public UILabel labelScore;

    public UILabel labelSpeed;

    /// <summary>
    /// Seconds until the next spawn tick; after each tick it is redrawn at random from a range that
    /// drops as LevelController.levelNum rises.
    /// </summary>
    [System.NonSerialized]
    public float FLASHTIME = 0.6f;

    [System.NonSerialized]
    public int score = 0;

    //Show
    private int Height = 720;

    //Map Part 0:None 1:in
    private int[][] map = new int[][] { 
        new int[] {1, 0, 0, 0},
        new int[] {0, 0, 1, 0},
        new int[] {0, 0, 1, 1},
        new int[] {1, 0, 0, 0}
    };

    /// <summary>
    /// One bit per map part, telling which of the part's two copies GetNextIndex hands out; it is
    /// toggled on each pick.
    /// </summary>
    private int[] cachePartNum = new int[4];

    /// <summary>
    /// GameBgCache indices of the two segments on screen; showIndex[nowIndex] is the lower one, and
    /// the other sits Height above it.
    /// </summary>
    private int[] showIndex = new int[2];

    /// <summary>
    /// Parking spot at y = 1000 for segments not in use, above the visible pair.
    /// </summary>
    private Vector3 defPos = new Vector3(0, 1000f, 0);

    /// <summary>
    /// After Update runs, this holds the upper segment's position, which GetPosX reads.
    /// </summary>
    private Vector3 curPos = Vector3.zero;

    /// <summary>
    /// Factor applied to the player's Height and Width in JudgeCarWall before they are compared
    /// with edge point positions.
    /// </summary>
    private float rootScale = 0.0035f;

    /// <summary>
    /// Spawn line used by CheckEmpty: the car's starting local y plus Height, fixed once in Init.
    /// </summary>
    [System.NonSerialized]
    public float PosY;

    private int nowIndex = 0;

    [System.NonSerialized]
    public RocketPlayer rocketPlayer;

    private bool IsInit = false;

    private DialogRocketCar dialog;

    private float rowTime = 0;

    /// <summary>
    /// Number of cars the multi-car branch of DoAddLine tries to place; as a field it keeps its
    /// last value when the rate table yields none.
    /// </summary>
    private int maxNum = 0;
    private bool IsShowEndOver = false;

    /// <summary>
    /// Runs once. It gathers the child segment and explosion components, initialises each car pool
    /// under this transform and fixes PosY from the car's starting height.
    /// </summary>
    private void Init() {
        if (!IsInit) {
            IsInit = true;
            rocketPlayer = Car.GetComponent<RocketPlayer>();
            GameBgCache = GetComponentsInChildren<RocketBg>();
            Explode = GetComponentsInChildren<RocketExplode>();
            for (int i = 0; i < GameCarCache.Count; i++) {
                GameCarCache[i].Init(gameObject.transform);
            }
            PosY = Car.transform.localPosition.y + Height;
        }
    }

    /// <summary>
    /// Puts the game back to its start state: runs Init if needed, parks every segment, stacks the
    /// first two, hides explosion pieces, stops scrolling, centres the car and clears score and
    /// level. The dialog is kept for Over to close.
    /// </summary>
    public void Reset(DialogRocketCar dialog) {
        Init();
        this.dialog = dialog;
		// Park every segment before placing the first two, so no leftover segment stays on screen.
		for (int i = 0; i < GameBgCache.Length; i++) {
			GameBgCache[i].transform.localPosition = defPos;
		}

        rocketPlayer.Init();

        nowIndex = 0;
        showIndex[0] = 0;
        showIndex[1] = 1;
        // Indices 0 and 1 are both copies of part 0; with cachePartNum[0] at 0, the first pick of
        // part 0 returns index 0.
        cachePartNum[0] = 0;

        // The lower segment goes at y = 120 and the upper one Height (720) above it at 840, the
        // layout that Update keeps.
        GameBgCache[showIndex[0]].gameObject.transform.localPosition = new Vector3(0, 120, 0f);
        GameBgCache[showIndex[1]].gameObject.transform.localPosition = new Vector3(0, 120 + Height, 0f);

		for (int i = 0; i < Explode.Length; i++) {
			for (int j = 0; j < Explode[i].arry.Length; j++) {
                Explode[i].arry[j].SetActiveRecursively(false);
			}
		}

        Speed = 0;   
        curPos = Vector3.zero;

        Car.transform.localPosition = new Vector3(0, Car.transform.localPosition.y, 0);
        Car.transform.localRotation = Quaternion.identity;
        rocketPlayer.isOver = false;
        score = 0;
        labelScore.text = "0";
        // Level 0 makes FLASHTIME and car counts start at the easiest setting.
        LevelController.levelNum = 0;
    }

    // Update is called once per frame
    void Update() {
        UpdateUI();
        UpdateLevel();
        HandlerAI();
        // Scrolling runs only while moving; after Reset sets Speed to 0, the segments stay put.
        if (Speed > 0.01) {
            curPos.y = GameBgCache[showIndex[nowIndex]].gameObject.transform.localPosition.y
                - Time.deltaTime * Speed;
            // Below -620 the lower segment is recycled: it is parked at defPos, its slot is
            // refilled with a part allowed to follow the upper segment, and nowIndex flips so the
            // old upper segment becomes the lower one. Example: at Speed 400, a segment starting
            // at y = 120 is recycled after about 1.85 s (740 units).
            if (curPos.y < -620) {
                GameBgCache[showIndex[nowIndex]].gameObject.transform.localPosition = defPos;
                showIndex[nowIndex] = GetNextIndex(showIndex[nowIndex ^ 1]);
                nowIndex = (nowIndex ^ 1);

                // Recompute from the new lower segment so this frame's movement is not lost.
                curPos.y = GameBgCache[showIndex[nowIndex]].gameObject.transform.localPosition.y
                    - Time.deltaTime * Speed;
            }
            GameBgCache[showIndex[nowIndex]].gameObject.transform.localPosition = curPos;
            // curPos now holds the upper segment's y, which GetPosX uses for spawning.
            curPos.y += Height;
            GameBgCache[showIndex[nowIndex ^ 1]].gameObject.transform.localPosition = curPos;
        }

        rowTime += Time.deltaTime;
        // With more than 6 AI cars on the road the tick is skipped, but rowTime is already reset,
        // so the next try waits a full FLASHTIME.
        if (rowTime > FLASHTIME) {
            rowTime = 0;
            if (CountAI() >6)  {
                return;
            }

            CheckEmpty();

            // Lane claims last for one tick only.
            carPath[0] = 0;
            carPath[1] = 0;
            carPath[2] = 0;
            carPath[3] = 0;

            DoAddLine();
            // Example: at level 2, the next tick comes 0.8 to 1.3 s later.
            switch (LevelController.levelNum) {
                case 0:
                    FLASHTIME = Random.Range(1.2f, 1.8f);
                    break;
                case 1:
                    FLASHTIME = Random.Range(1f, 1.5f);
                    break;
                case 2:
                    FLASHTIME = Random.Range(0.8f, 1.3f);
                    break;
                case 3:
                    FLASHTIME = Random.Range(0.6f, 1.2f);
                    break;
                case 4:
                    FLASHTIME = Random.Range(0.4f, 1.1f);
                    break;
                case 5:
                    FLASHTIME = Random.Range(0.3f, 1f);
                    break;
                default:
                    FLASHTIME = Random.Range(0.2f, 0.9f);
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns one tick's cars at the road centre x given by GetPosX. When rand is above 0.5 it
    /// places one car from pools 1 to 3. Otherwise it draws a car count from the level's carNumRate
    /// row and places up to that many cars from pool 0 or the Truck pool, in distinct lanes that
    /// CheckEmpty found clear.
    /// </summary>
    private void DoAddLine()
    {
        // The integer Random.Range excludes its upper bound, so rand runs from 0.00 to 0.99 in
        // steps of 0.01.
        float rand = Random.Range(0, 100) / 100f;
        float x = GetPosX();
        int pathNum;
        if (rand > 0.5f)
        {
            pathNum = ChoosePath();
            RocketCar myCar = GetAICar(pathNum, true);
            if (myCar != null)
            {
                myCar.Init(x);
                roadCondition.AddCar(myCar.pathNum, myCar);
            }
        }
        else
        {

            rand = Random.Range(0, 100) / 100f;
            float sum = 0;
            // Cumulative pick over four rates. Example: rates 0.5, 0.3, 0.2, 0 and rand 0.65 give
            // sums 0.5 then 0.8, so maxNum = 2.
            for (int i = 0; i < 4; i++)
            {
                sum += LevelController.carNumRate[LevelController.levelNum][i];
                if (rand < sum)
                {
                    maxNum = i + 1;
                    break;
                }
            }
            for (int i = 0; i < maxNum; i++)
            {
                pathNum = ChoosePath();
                // -1 means ChoosePath found no unclaimed lane. Lanes busy near the spawn line are
                // skipped too, so fewer than maxNum cars may appear.
                if (pathNum == -1)
                {
                    continue;
                }
                if (pathFlag[pathNum])
                {
                    continue;
                }
                RocketCar myCar = GetAICar(pathNum, false);
                if (myCar != null)
                {
                    myCar.Init(x);
                    roadCondition.AddCar(myCar.pathNum, myCar);
                }
            }
        }
    }

    /// <summary>
    /// Finds the road centre on the upper segment at height curPos.y. It interpolates between the
    /// first two left edge points and between the first two right edge points, averages the two x
    /// values and scales by 1/0.004 (×250). InverseLerp clamps, so a y outside the points gives the
    /// nearer point's x.
    /// </summary>
    private float GetPosX() {
        int index = nowIndex ^ 1;

        float rate, x1, x2, tempy1, tempy2, tempx1, tempx2;

        tempy1 = GameBgCache[showIndex[index]].LeftPoint[0].position.y;
        tempy2 = GameBgCache[showIndex[index]].LeftPoint[1].position.y;
        tempx1 = GameBgCache[showIndex[index]].LeftPoint[0].position.x;
        tempx2 = GameBgCache[showIndex[index]].LeftPoint[1].position.x;
        rate = Mathf.InverseLerp(tempy1, tempy2, curPos.y);
        x1 = Mathf.Lerp(tempx1, tempx2, rate);

        tempy1 = GameBgCache[showIndex[index]].RightPoint[0].position.y;
        tempy2 = GameBgCache[showIndex[index]].RightPoint[1].position.y;
        tempx1 = GameBgCache[showIndex[index]].RightPoint[0].position.x;
        tempx2 = GameBgCache[showIndex[index]].RightPoint[1].position.x;
        rate = Mathf.InverseLerp(tempy1, tempy2, curPos.y);
        x2 = Mathf.Lerp(tempx1, tempx2, rate);

        return ((x1 + x2) / 2) / 0.004f;
    }


    /// <summary>
    /// Total AI cars over all lanes; Update skips spawning when this exceeds 6.
    /// </summary>
    public  int  CountAI()
    {
        int count = 0;
        for (int i = 0; i < roadCondition.pathInfo.Count; i++)
        {
            count += roadCondition.pathInfo[i].aiCars.Count;
        }
        return count;
    }


    /// <summary>
    /// True when another AI car is closer to car than 20 units, or 40 when that other car is a
    /// Truck. The car itself is skipped by reference, and both positions are local.
    /// </summary>
    public bool JudgeAI(RocketCar car)
    {
        for (int i = 0; i < roadCondition.pathInfo.Count; i++)
        {
            for (int j = 0; j < roadCondition.pathInfo[i].aiCars.Count; j++)
            {
                if (roadCondition.pathInfo[i].aiCars[j] == car)
                {
					continue;
                }
                float goalDis = 20;
                if (roadCondition.pathInfo[i].aiCars[j].Type == E_CarType.Truck)
                {
                    goalDis = 40;
                }

                if (Vector3.Distance(roadCondition.pathInfo[i].aiCars[j].transform.localPosition,
                    car.transform.localPosition) < goalDis)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads lanes 0 to 3 of roadCondition.pathInfo, so that list needs at least four entries. A
    /// lane is flagged at its first car within 200 units of PosY in y.
    /// </summary>
    private void CheckEmpty()
    {
        for (int i = 0; i < 4; i++)
        {
            pathFlag[i] = false;
            for (int n = 0; n < roadCondition.pathInfo[i].aiCars.Count; n++)
            {
                if (Mathf.Abs(roadCondition.pathInfo[i].aiCars[n].transform.localPosition.y - PosY) < 200)
                {
                    pathFlag[i] = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Starts at a random lane and steps forward with wraparound, claiming and returning the first
    /// lane whose carPath entry is 0. The loop breaks when the counter reaches 4, so at most three
    /// lanes are checked before -1 is returned.
    /// </summary>
    public int  ChoosePath()
    {
        int num = Random.Range(0, 4);
        bool isFind = true;
        int count = 0;
        while (isFind)
        {
            count++;
            if (count == 4)
            {
                break;
            }
            if (carPath[num] == 0)
            {
                carPath[num] = 1;
                isFind = false;
                return num;
            }
            num = (num + 1) % 4;
        }
        return -1;
    }

    /// <summary>
    /// With isMove true it draws evenly from pools 1, 2 and 3; with false it picks pool 0 or the
    /// Truck pool at even odds. It returns null when the pool gives no object; otherwise it stamps
    /// the lane onto the car's RocketCar.
    /// </summary>
    private RocketCar GetAICar(int pathNum, bool isMove = false)
    {
        GameObject carObj = null;
        int rand;
        if (!isMove)
        {
            rand = Random.Range(0, 2);
            if (rand == 0)
            {
                carObj = GameCarCache[0].Get();
            }
            else
            {
                carObj = GameCarCache[(int)E_CarType.Truck].Get();
            }
        }
        else
        {
            rand = Random.Range(1, 4);
            carObj = GameCarCache[rand].Get();
        }
        if (carObj == null)
        {
            return null;
        }

        if (carObj.GetComponent<RocketCar>() != null) {
            carObj.GetComponent<RocketCar>().pathNum = pathNum;
        }
        else
        {
            print(carObj.name);
        }

        return carObj.GetComponent<RocketCar>();
    }


    //0 L 1 R
    private int GetNextIndex(int index) {
        // Picks the segment to follow a GameBgCache index. Index / 2 is its part, and that part's
        // map row marks with 1 the parts allowed next. A random allowed part i is chosen, its copy
        // bit flips, and it returns 2i plus the bit's old value, so repeated picks of one part
        // alternate copies. Example: index 5 is part 2 with row {0,0,1,1}; rand 1 picks part 3 and
        // returns 6, then 7 the next time.
        index /= 2;
        int n = 4;
        int count = 0;
        for (int i = 0; i < n; i++) {
            if (map[index][i] == 1) {
                count++;
            }
        }


        int rand = Random.Range(0, count);
        count = 0;
        for (int i = 0; i < n; i++) {
            if (map[index][i] == 1) {
                if (count == rand) {
                    cachePartNum[i] = (cachePartNum[i] ^ 1); 
                    return i * 2 + (cachePartNum[i] ^ 1);
                } else {
                    count++;
                }
            }
        }
        return index;
    }

    /// <summary>
    /// Tests two points, Height * rootScale above and below the player's world position, against
    /// both on-screen segments, keeping Width * rootScale clear of each edge. It returns true at
    /// the first point off the road. curPos is a struct copy, so editing its y stays local.
    /// Example: Height 100 checks y ± 0.35.
    /// </summary>
    public bool JudgeCarWall(Vector3 curPos, int h, int w) {
        float oldY = curPos.y;
        for (int i = 0; i < 2; i++) {
            curPos.y = oldY + h * rootScale;
            if (JudgeCarPart(i, curPos, w * rootScale)) {
                return true;
            }
            curPos.y = oldY - h * rootScale;

            if (JudgeCarPart(i, curPos, w * rootScale)) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Edge points must run in rising y. A y outside the left edge's span means this segment
    /// reports no hit. Otherwise the left and right road x are interpolated on the segment that
    /// contains y, and the point is on the road only when its x lies between leftX + w and rightX -
    /// w.
    /// </summary>
    private bool JudgeCarPart(int index, Vector3 curPos, float w) {

        int length = GameBgCache[showIndex[index]].LeftPoint.Length;
        if (curPos.y > GameBgCache[showIndex[index]].LeftPoint[length - 1].position.y) {
            return false;
        }
        if (curPos.y < GameBgCache[showIndex[index]].LeftPoint[0].position.y) {
            return false;
        }

        float difference, x, y, rate, leftX, rightX;
        // Start value, kept when no edge segment covers y.
        leftX = rightX = -1000;

        for (int i = 0; i < length - 1; i++) {
            y = GameBgCache[showIndex[index]].LeftPoint[i].position.y;
            float nextY = GameBgCache[showIndex[index]].LeftPoint[i + 1].position.y;
            x = GameBgCache[showIndex[index]].LeftPoint[i].position.x;
            float nextX = GameBgCache[showIndex[index]].LeftPoint[i + 1].position.x;
            if (curPos.y >= y && curPos.y <= nextY) {
                rate = Mathf.InverseLerp(y, nextY, curPos.y);
                leftX = Mathf.Lerp(x, nextX, rate);
                break;
            }
        }

        length = GameBgCache[showIndex[index]].RightPoint.Length;
        for (int i = 0; i < length - 1; i++) {
            y = GameBgCache[showIndex[index]].RightPoint[i].position.y;
            float nextY = GameBgCache[showIndex[index]].RightPoint[i + 1].position.y;
            x = GameBgCache[showIndex[index]].RightPoint[i].position.x;
            float nextX = GameBgCache[showIndex[index]].RightPoint[i + 1].position.x;
            if (curPos.y >= y && curPos.y <= nextY) {
                rate = Mathf.InverseLerp(y, nextY, curPos.y);
                rightX = Mathf.Lerp(x, nextX, rate);

            }
        }

        if (curPos.x >= leftX + w && curPos.x <= rightX - w)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// isOver stops repeat calls from LateUpdate. It stops scrolling, hides the car, explodes at
    /// the car's position and stores a new high score, then calls ShowEnd by name two seconds
    /// later.
    /// </summary>
    public void GameOver() {
        if (rocketPlayer.isOver) {
            return;
        }
        rocketPlayer.isOver = true;
        Speed = 0;
        Car.SetActiveRecursively(false);
        StartExpolde(Car.transform.localPosition);
        if (AppManager.Instance.StoreManager.gameData.GameHighestScore < score) {
            AppManager.Instance.StoreManager.gameData.GameHighestScore = score;
            AppManager.Instance.StoreManager.Save();
        }
        Invoke("ShowEnd", 2f);

    }

    /// <summary>
    /// Opens the end dialog with the score and Over as its callback; IsShowEndOver stops a second
    /// opening.
    /// </summary>
    private void ShowEnd(){
        if (IsShowEndOver)
        {
            return;
        }
        IsShowEndOver = true;
        ShellManager.Instance.ShowDialogCarEnd(score,Over);
    }

    /// <summary>
    /// Fires the next explosion slot and advances explodeNum modulo the pool size, so with 3
    /// effects the slots go 0, 1, 2, 0.
    /// </summary>
    public void StartExpolde(Vector3 pos) {
        Explode[explodeNum].StartExplode(pos);
        explodeNum = (explodeNum + 1) % Explode.Length;
    }

	/// <summary>
	/// Closes the dialog given to Reset, reports game over and the score to the mode manager, and
	/// turns the screen back on except in Move mode.
	/// </summary>
	public void Over() {
        if (dialog != null)
        {
            dialog.Close();
        }

        AppManager.Instance.ModeManager.GameIsOver = true;
        AppManager.Instance.ModeManager.GameScore = score;
        if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Move) {
            BlackScreen.instance.TurnOnScreen();
        }
	}

    private void HandlerAI() { 

    }

    /// <summary>
    /// Adds 50 points per call when y is at most 600; Type does not change the amount.
    /// </summary>
    public void AddScore(float y,E_CarType Type) {
        if (y > 600) {
            return;
        }
        score += 50;
        labelScore.text = score.ToString();
    }

    /// <summary>
    /// Shows half of Speed to two decimals; for example, Speed 400 displays 200.00.
    /// </summary>
    public void UpdateUI() {
        labelSpeed.text = (Speed /2 ).ToString("f2");
    }

    /// <summary>
    /// Raises the level by one per frame while score exceeds that level's levelDistance entry,
    /// stopping at level 4.
    /// </summary>
    public void UpdateLevel() {
        if (LevelController.levelNum == 4)
        {
            return;
        }
        if (score > LevelController.levelDistance[LevelController.levelNum]) {
            LevelController.levelNum++;
        }
    }
}
