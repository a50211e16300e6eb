/*
 * Runs a measuring puzzle. Three test tubes of random distinct capacities are filled from element
 * sources, poured into each other, and poured into compounds that need an exact amount of each
 * element. CurrentNum is the selected tube: BowlClick, SampleClick and CompoundClick act on it
 * through the child scripts, and each ends with UpdateShowUI. UpdateShowUI refreshes the labels,
 * shows which targets the selection can act on and calls Over once every compound is complete.
 * Init sets the level and Reset rolls the targets before drawing the first view; Update ends the
 * round when time runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChemistryManager : MonoBehaviour
{
    #region member variable
    /// <summary>
    /// 24 path markers, eight per tube, at CurrentNum*8 + slot. Slots 0 to 2 are the elements, 3
    /// and 4 the other two tubes in index order, and 5 to 7 the compounds.
    /// </summary>
    public GameObject[] line;
    private int[] levelSample={2,2,2,3,3};
    /// <summary>
    /// Per-level counts indexed 0 to 4. levelSample is the number of elements, levelCompound the
    /// number of compounds. The arrays below always hold three slots, and slots past these counts
    /// stay unused.
    /// </summary>
    private int[] levelCompound = { 1, 2, 3, 2, 3 };
    /// <summary>
    /// Nine entries: 0 to 2 for the element sources, 3 to 5 for the tubes and 6 to 8 for the
    /// compounds. UpdateShowUI deactivates the entries for targets the selection may act on.
    /// </summary>
    public GameObject[] black;
    public GameObject[] complete;
    public ChemistryBowl[] bowl;
    public ChemistryCompound[] compound;
    public ChemistrySample[] simple;
    public UISprite spriteTime;
    public GameObject[] bowlImg;
    private TweenPosition[] bowlTween; 

    //应该定义的数据
    public int CurrentNum;
    private int levelNum;
    private int SampleLevelNum;
    private int CompoundLevelNum;
    /// <summary>
    /// Capacities of the three tubes, sorted ascending by GetRdNum.
    /// </summary>
    private List<int> bowlMaxNum=new List<int>();

    /// <summary>
    /// bowlNum is the amount in each tube, and bowlFlag the element it holds, where 0 shows as A.
    /// </summary>
    private int[] bowlNum;
    private int[] bowlFlag;
    /// <summary>
    /// compoundNum[i][j] is the amount of element j poured into compound i so far, and
    /// compoundMaxNum[i][j] the exact amount it needs. compoundFlag[i] marks a finished compound.
    /// </summary>
    private int[][] compoundNum;
    private bool[] compoundFlag;
    private int[][] compoundMaxNum;

    private float defTime = 120f;
    private float fTime;

    private Vector3 bowlPos=Vector3.zero;
    private Vector3 samplePos= new Vector3(-200,0,0);
    private Vector3 compoundPos= new Vector3(200,0,0);

    private DialogChemistry dialog;
    private float ratio;
    private bool isOver;

    #endregion
    #region Method



    public void Init(int levelNum, DialogChemistry dialog)
    {
        // Caches each tube image's tween, which the pour animations replay.
        bowlTween = new TweenPosition[3];
        for (int i = 0; i < 3; i++)
        {
            bowlTween[i] = bowlImg[i].GetComponent<TweenPosition>();
        }

        this.dialog = dialog;

        // When ModeManager.MainNum is not -1 the level is fixed at 0. Otherwise the stored
        // ClassNum[0] is used, with 5 clamped to 4, the last table index.
        if (AppManager.Instance.ModeManager.MainNum!=-1)
        {
            this.levelNum = 0;
        }
        else
        {
            this.levelNum = AppManager.Instance.StoreManager.gameData.ClassNum[0];
            
        }
        if (this.levelNum==5)
        {
            this.levelNum = 4;
        }
		
        Reset();
    }

    /// <summary>
    /// Starts a round: clears the selection, resets the timer and gives each child its index. It
    /// then sizes the per-tube and per-compound arrays to three. GetRdNum must run before
    /// UpdateDefeatUI, which reads the capacities and targets it sets.
    /// </summary>
    public void Reset()
    {
        isOver = false;
        fTime = defTime;
        CurrentNum = -1;
        for (int i = 0; i < bowl.Length; i++)
        {
            bowl[i].Init(i);
        }
        for (int i = 0; i < simple.Length; i++)
        {
            simple[i].Init(i);
        }
        for (int i = 0; i < compound.Length; i++)
        {
            compound[i].Init(i);
        }
        SampleLevelNum = levelSample[levelNum];
        CompoundLevelNum = levelCompound[levelNum];
        bowlNum = new int[3];
        bowlFlag = new int[3];
        compoundNum = new int[3][];
        compoundFlag = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            compoundNum[i]=new int[3];
        }
        GetRdNum();
        UpdateDefeatUI();
    }



    //更新UI信息
    private void UpdateDefeatUI()
    {
        
        // Initial view: each tube shows 0 of its capacity, unused sources and compounds are
        // hidden, and all path lines and completion marks are off. Each used compound shows 0 of
        // its target for every element.
        for (int i = 0; i < 3; i++)
        {
            bowl[i].labelNum.text = "0/" + bowlMaxNum[i];
        }
        for (int i = 0; i < 3; i++)
        {
            if (i>=SampleLevelNum)
            {
                simple[i].gameObject.SetActiveRecursively(false);
            }
        }
        for (int i = 0; i < 24; i++)
        {
            line[i].SetActiveRecursively(false);
        }
		for (int i = 0; i < 3; i++)
		{
            // black entries start inactive for all tubes and for unused sources and compounds.
            if (i >= SampleLevelNum) { black[i].SetActiveRecursively(false); }
		    if (i >= CompoundLevelNum) { black[i + 6].SetActiveRecursively(false); }
            black[i+3].SetActiveRecursively(false);
		}
        for (int i = 0; i < 3; i++)
        {
            complete[i].SetActiveRecursively(false);
        }
        for (int i = 0; i < 3; i++)
        {
            if (i >= CompoundLevelNum)
            {
                compound[i].gameObject.SetActiveRecursively(false);
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    if (j>=SampleLevelNum)
                    {
                        // An element beyond this level hides that compound's whole row through the
                        // label's parent.
                        compound[i].labelCompoundNum[j].transform.parent.gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        compound[i].labelCompoundNum[j].text = "0/" + compoundMaxNum[i][j];
                    }
                    
                }
            }
        }
    }

    private void GetRdNum()
    {
        compoundMaxNum = new int[3][];
        for (int i = 0; i < 3; i++)
        {
            compoundMaxNum[i]=new int[3];
        }
        for (int i = 0; i < CompoundLevelNum; i++)
        {
            for (int j = 0; j < SampleLevelNum; j++)
            {
                // Random.Range on ints excludes the upper bound, so each target is 1 to 9.
                compoundMaxNum[i][j] = Random.Range(1,10);
            }
        }
        while (true)
        {
            bowlMaxNum.Clear();
            for (int i = 0; i < 3; i++)
            {
                while (true)
                {
                    // A capacity already drawn is drawn again, so the three tubes get distinct
                    // values from 1 to 9.
                    int capacity = Random.Range(1, 10);
                    int j;
                    for (j = 0; j < i; j++)
                    {
                        if (bowlMaxNum[j] == capacity)
                        {
                            break;
                        }
                    }
                    if (j == i)
                    {
                        //防止出现全1的情况
                        int oddCount = -1;
                        // oddCount counts odd capacities once the third is drawn, and 0 or 3
                        // means all share one parity. For the first two tubes oddCount stays -1,
                        // so nothing is rejected.
                        if (i == 2)
                        {
                            oddCount = capacity % 2;
                            for (int k = 0; k < 2; k++)
                            {
                                oddCount += bowlMaxNum[k] % 2;
                            }
                        }
                        // If all three capacities were even, every amount filled or poured would
                        // stay even, and odd targets could not be reached.
                        if (oddCount == 0 || oddCount == 3)
                        {
                            continue;
                        }
                        bowlMaxNum.Add(capacity);
                        break;
                    }
                }
            }
            // After sorting, the set 3, 6, 9 is thrown away and every capacity is drawn again.
            // With those capacities every amount would be a multiple of three.
            bowlMaxNum.Sort();
            if (bowlMaxNum[0]==3&& bowlMaxNum[1] == 6 && bowlMaxNum[2] == 9)
            {
                bowlMaxNum.Clear();
            }
            else
            {
                break;
            }
        }
        // Fixed setup when MainNum is set and the stored MainNum is below 4: tubes of 1, 2 and 3,
        // and compound 0 needing 1 of element A and 6 of element B.
        if (AppManager.Instance.ModeManager.MainNum!=-1)
        {
            print(AppManager.Instance.StoreManager.gameData.MainNum);
            if (AppManager.Instance.StoreManager.gameData.MainNum<4)
            {
                bowlMaxNum[0] = 1;
                bowlMaxNum[1] = 2;
                bowlMaxNum[2] = 3;
                compoundMaxNum[0][0] = 1;
                compoundMaxNum[0][1] = 6;
            }
        }
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        if (!AppManager.Instance.ModeManager.ClassPasue)
        {
            fTime -= Time.deltaTime;
            ratio = fTime / defTime;
            if (ratio < 0)
            {
                ratio = 0;
            }
            // The bar fills from 1 down to 0 over defTime seconds; with 30 seconds left it shows
            // 0.25.
            spriteTime.fillAmount = ratio;
            if (fTime < 0)
            {
                // Over guards itself, so the calls on later frames do nothing.
                Over(false);
            }
        }
    }
    private void Build()
    {

    }

    //点击烧杯，进行烧杯数据交换
    public void BowlClick(int id)
    {
        // Clicking the selected tube does nothing; with no tube selected, this click selects it.
        if (CurrentNum == id) return;
        if (CurrentNum == -1)
        {
            dialog.labelInfo.text = "Teacher : Where is the test tube with element to be moved?";
            CurrentNum = id;
        }
        else if (CurrentNum != id)
        {
            // Pours from the selected tube into tube id. The image slides 100 units per index step
            // toward the target.
            bowlTween[CurrentNum].ResetToBeginning();
            bowlPos.y = (CurrentNum - id) * 100;
            bowlTween[CurrentNum].to = bowlImg[CurrentNum].transform.localPosition + bowlPos;
            bowlTween[CurrentNum].PlayForward();
            // The target takes the source's element label even if it held another element.
            bowlFlag[id] = bowlFlag[CurrentNum];

            // Pours as much as fits. A source of 5 into a 3-capacity tube holding 1 leaves the
            // target at 3 and the source at 3, and the source stays selected.
            int restNum = bowlMaxNum[id] - bowlNum[id];
            if (bowlNum[CurrentNum] > restNum)
            {
                bowlNum[id] = bowlMaxNum[id];
                bowlNum[CurrentNum] -= restNum;
            }
            else
            {
                bowlNum[id] += bowlNum[CurrentNum];
                bowlNum[CurrentNum] = 0;
            }
        }
        UpdateShowUI();
    }

    //更新UI信息
    private void UpdateShowUI()
    {
        //更新烧杯颜色和数字
        for (int i = 0; i < 3; i++)
        {
            if (bowlNum[i] > 0)
            {
                // Element index 0, 1 or 2 shows as A, B or C.
                char c = (char)(65 + bowlFlag[i]);
                bowl[i].labelNum.text = "(" + c + ")" + bowlNum[i] + "/" + bowlMaxNum[i];
            }
            else
            {
                bowl[i].labelNum.text = "0/" + bowlMaxNum[i];
            }
        }
        //更新试剂背景颜色和数字
        for (int i = 0; i < CompoundLevelNum; i++)
        {
            for (int j = 0; j < SampleLevelNum; j++)
            {
                    compound[i].labelCompoundNum[j].text = compoundNum[i][j] + "/" + compoundMaxNum[i][j];
            }
        }
        //更新样本背景颜色
        for (int i = 0; i < 24; i++)
        {
            line[i].SetActiveRecursively(false);
        }
        //全部隐藏
        for (int i = 0; i < 9; i++)
        {
            black[i].SetActiveRecursively(true);
        }
        if (CurrentNum != -1)
        {
            // A tube holding something is offered only its own element's source, which empties it.
            // An empty tube is offered every available source.
            if (bowlNum[CurrentNum] > 0)
            {
                black[bowlFlag[CurrentNum]].SetActiveRecursively(false);

                line[CurrentNum * 8 + bowlFlag[CurrentNum]].SetActiveRecursively(true);
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i < SampleLevelNum) { 
                    black[i].SetActiveRecursively(false);
                    line[CurrentNum*8+i].SetActiveRecursively(true);
                    }
                }
            }
            if (bowlNum[CurrentNum] > 0)
            {
                int id = 3;
                for (int i = 0; i < 3; i++)
                {
                    if (i == CurrentNum)
                    { 
                        continue;
                    }
                    if (bowlNum[i]<bowlMaxNum[i])
                    {
                        black[3+i].SetActiveRecursively(false);
                        line[id + CurrentNum * 8].SetActiveRecursively(true);
                    }
                    id++;
                }
                // Every used compound is unmasked, but a finished one gets no line.
                for (int j = 0; j < 3; j++)
                {
                    if (j<CompoundLevelNum)
                    {
                        if (!compoundFlag[j])
                        {
                            
                            black[6 + j].SetActiveRecursively(false);
                            line[5 + j + CurrentNum * 8].SetActiveRecursively(true);
                        }
                        else
                        {
                            
                            black[6 + j].SetActiveRecursively(false);
                        }
                    }
                }
            }
            
            black[3 + CurrentNum].SetActiveRecursively(false);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                
                black[i + 3].SetActiveRecursively(false);
            }
        }
		// black entries for unused sources and compounds stay off whatever the selection.
		for (int i = 0; i < 3; i++)
		{
            if (i >= SampleLevelNum)
		    {
		        black[i].SetActiveRecursively(false);
		    }
            if (i >= CompoundLevelNum)
		    {
		        black[i + 6].SetActiveRecursively(false);
		    }
		}
        //检测是否成功
        int completeNum = 0;
        // Each finished compound shows its completion mark, and the round ends once all used
        // compounds are finished.
        for (int i = 0; i < CompoundLevelNum; i++)
        {
            if (compoundFlag[i])
            {
                completeNum++;
                complete[i].SetActiveRecursively(true);
            }
        }
        if (completeNum==CompoundLevelNum)
        {
            Over(true);
        }
    }

    //吸取原素
    public void SampleClick(int id)
    {
        // Slides the selected tube toward the source, then fills it to capacity with element id if
        // it is empty; otherwise it empties the tube.
        bowlTween[CurrentNum].ResetToBeginning();
        samplePos.y = (CurrentNum - id) * 100-10;
        bowlTween[CurrentNum].to = bowlImg[CurrentNum].transform.localPosition + samplePos;
        bowlTween[CurrentNum].PlayForward();

        if (bowlNum[CurrentNum] == 0)
        {
            bowlNum[CurrentNum] = bowlMaxNum[CurrentNum];
            bowlFlag[CurrentNum] = id;
        }
        else
        {
            bowlNum[CurrentNum] = 0;
        }
        UpdateShowUI();

    }

    //加复合物
    public void CompoundClick(int id)
    {
        // A finished compound ignores further pours.
        if (compoundFlag[id])
        {
            return;
        }
        bowlTween[CurrentNum].ResetToBeginning();
        compoundPos.y = (CurrentNum - id) * 100-10;
        bowlTween[CurrentNum].to = bowlImg[CurrentNum].transform.localPosition + compoundPos;
        bowlTween[CurrentNum].PlayForward();
        // Space left in this compound for the tube's element, which is the target minus the
        // current amount.
        int restNum = compoundMaxNum[id][bowlFlag[CurrentNum]] - compoundNum[id][bowlFlag[CurrentNum]];
        // An overflow resets every element of this compound to 0. With 6 of B needed and 2
        // present, pouring 5 resets the compound while pouring 4 reaches 6. In both cases the tube
        // ends empty and the selection is cleared.
        if (bowlNum[CurrentNum] > restNum)
        {
            for (int i = 0; i < SampleLevelNum; i++)
            {
                compoundNum[id][i]=0;
            }
            bowlNum[CurrentNum] = 0;
            CurrentNum = -1;
        }
        else
        {
            compoundNum[id][bowlFlag[CurrentNum]] += bowlNum[CurrentNum];
            bowlNum[CurrentNum] = 0;
            CurrentNum = -1;
        }
        //检测是否制作成功
        for (int i = 0; i < SampleLevelNum; i++)
        {
            // The compound is done only when every element matches its target exactly.
            if (compoundNum[id][i] != compoundMaxNum[id][i])
            {
                break;
            }
            else if (i==SampleLevelNum-1)
            {
                compoundFlag[id] =true;
            }
        }
        UpdateShowUI();
    }

    /// <summary>
    /// Clears the selection and redraws, so every tube is offered again.
    /// </summary>
    public void CancelClick()
    {
        dialog.labelInfo.text = "Teacher : First decide which test tube to use.";
        CurrentNum = -1;
        UpdateShowUI();
    }

    /// <summary>
    /// Runs once per round: records the result, saves the store, closes the dialog and tells
    /// ModeManager that the game ended.
    /// </summary>
    public void Over(bool success)
    {
        if (isOver)
        {
            return;
        }
        isOver = true;

        if (success)
        {
            AppManager.Instance.ModeManager.ClassDone = true;
        }
        else
        {
            AppManager.Instance.ModeManager.ClassDone = false;
        }
        AppManager.Instance.StoreManager.Save();
        dialog.Close();
        AppManager.Instance.ModeManager.GameIsOver = true;
    }
}
