/*
 * Steps a first-run tutorial through Step: a teacher talk, a walk to a classroom mark, a camera
 * turn, a walk to a dorm mark, a camera turn toward a portal, then HP and violence point hints
 * closed by taps. Update handles the per-frame part of the current step, and the Show methods
 * switch Step and set up UI, player control and markers for the next one. Start builds the scene
 * only while gameData.IsTutorial is false; ShowEnd tears it down and sets that flag, after which
 * Update does nothing. On first login, guide events 1 to 8 are logged, each at most once per
 * GuideFlag entry.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] NpcPos;

    public GameObject ClassroomPos;
    public GameObject DormPos;

    private GameObject teacher;
    private TalkText[] talkArry;

    /// <summary>
    /// Current tutorial step; ShowTalk is the entry step.
    /// </summary>
    public E_TutorialStep Step = E_TutorialStep.ShowTalk;

    private bool isShow = false;

    private GameObject wallObj;

    /// <summary>
    /// True only when Start found the first-login setting unset; it gates the analytics events in
    /// every Show method.
    /// </summary>
    private bool IsFirstLogin = false;
    private float time=0;
    /// <summary>
    /// Set when a camera step's condition is first met; time then counts to the 1 s delay.
    /// ShowClassroom and ShowDorm set it back to false.
    /// </summary>
    private bool IsDown = false;
    private bool IsShowClass = false;
    /// <summary>
    /// View rotation captured when the classroom camera step begins, for the 30 degree test.
    /// </summary>
    private Quaternion startRotation;

    private void Start() {

        // Setup happens only while the tutorial is unfinished.
        if (!AppManager.Instance.StoreManager.gameData.IsTutorial) {
            if (!AppManager.Instance.StoreManager.settingData.IsFirstLogin) {

                int index = 1;
                if (!AppManager.Instance.GuideFlag[index]) {
                    AppManager.Instance.GuideFlag[index] = true;
                    Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
                }

                // First login is marked and saved, so later runs skip the analytics events.
                AppManager.Instance.StoreManager.settingData.IsFirstLogin = true;

                IsFirstLogin = true;

                AppManager.Instance.StoreManager.Save();
            }
            GameObject wallPrefab = Resources.Load("Mode/Wall/Tutorial0") as GameObject;
            wallObj = GameObject.Instantiate(wallPrefab) as GameObject;
            // Enemies pass through the tutorial wall layer until ShowEnd restores the collision.
            Physics.IgnoreLayerCollision(ObjectLayer.Enemy, ObjectLayer.PlayerWall, true);
            teacher = GameManager.Instance.SpawnEnemy(NpcPos[0].transform.position,
                                                  NpcPos[0].transform.rotation, E_EnemyType.Teacher);

            talkArry = AppManager.Instance.StorageManager.GetTalkText(0);

            MiniMapManager.Instance.lineRender.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (AppManager.Instance.StoreManager.gameData.IsTutorial)
        {
            return;
        }
        switch (Step) {
            case E_TutorialStep.ShowTalk:

                if (!AppManager.Instance.StoreManager.gameData.IsTutorial) {
                    if (isShow) {
                        return;
                    }

                    // The talk waits until the joystick is showing, and isShow opens it only once.
                    // ShowPoint is passed as its callback.
                    if (MonoInstance<UIPlaying>.Instance.Joystick.gameObject.active) {
                        isShow = true;
                        ShellManager.Instance.ShowTalk(0, ShowPoint,teacher);
                        Step = E_TutorialStep.ShowClassroomPoint;
                    }
                }
            break;
        case E_TutorialStep.ShowClassroomPoint:
            // The arrow is re-aimed every frame until ShowClassroom changes Step.
            MonoInstance<UIPlaying>.Instance.SetArrow(ClassroomPos.transform.position);
            break;
            
        case E_TutorialStep.ShowClassroom:
            // On the first frame of the camera step, hide the arrow and store the starting view
            // rotation.
            if (!IsShowClass)
            {
                MonoInstance<UIPlaying>.Instance.HideArrow();
                startRotation = Player.Instance.Owner.BlackBoard.Desires.Rotation;
                IsShowClass = true;
            }
            // Camera step ends after the view turns over 30 degrees from where it was, plus one
            // more second, and sends the player on to the dorm mark point.
            if (Quaternion.Angle(startRotation, Player.Instance.Owner.BlackBoard.Desires.Rotation) > 30f && !IsDown)
            {
                time = 0;
                IsDown = true;
            }
            if (IsDown)
            {
                time+=Time.deltaTime;
                if (time > 1f)
                {
                    // ShowDormPoint changes Step, so this fires once.
                    ShowDormPoint();
                }
            }

            break;
        case E_TutorialStep.ShowDorm:
            MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[2].transform.position);
            // Facing the portal within 30 degrees starts the 1 s delay; ShowHp then moves Step on.
            if (Player.Instance.Owner.IsCameraFoward(GameManager.Instance.Portal[2].transform.position, 30f) && !IsDown)
            {
                time = 0;
                IsDown = true;
            }
            if (IsDown)
            {
                time += Time.deltaTime;
                if (time > 1f)
                {
                    ShowHp();
                }
            }

            break;
        // ShowHp and ShowCrim wait for taps, which BlackClick handles.
        case E_TutorialStep.ShowHp:

            break;

        case E_TutorialStep.ShowCrim:

            break;

        case E_TutorialStep.ShowDormPoint:
            MonoInstance<UIPlaying>.Instance.SetArrow(DormPos.transform.position);
            break;
        }
    }

    /// <summary>
    /// Reveals the classroom mark and the arrow that the ShowClassroomPoint step aims each frame.
    /// </summary>
    public void ShowPoint(){
        if (IsFirstLogin) {

            int index = 2;
            if (!AppManager.Instance.GuideFlag[index]) {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }

        ClassroomPos.SetActiveRecursively(true);
        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Move to the mark point");
        MonoInstance<UIPlaying>.Instance.ShowArrow();
    }

    /// <summary>
    /// Undoes Start's setup: it removes the wall, restores Enemy and PlayerWall collision, returns
    /// the teacher and gives control back. Setting IsTutorial and saving makes Start and Update
    /// skip the tutorial from now on, and MainNum is set to 1 before tasks are initialised.
    /// </summary>
    public void ShowEnd(){
        if (IsFirstLogin) {

            int index = 8;
            if (!AppManager.Instance.GuideFlag[index]) {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }
        Object.Destroy(wallObj);
        Physics.IgnoreLayerCollision(ObjectLayer.Enemy, ObjectLayer.PlayerWall, false);
        Player.Instance.SetActive();
        BlackScreen.instance.BlackSc();
        ShellManager.Instance.TalkMenu.HideTalk();
        ShellManager.Instance.TutorialMenu.Hide();
        Mission.Instance.ReturnAgent(teacher);

        AppManager.Instance.StoreManager.gameData.IsTutorial = true;
        AppManager.Instance.StoreManager.gameData.MainNum=1;
        AppManager.Instance.StoreManager.Save();

        GameManager.Instance.InitTask();
        MonoInstance<UIPlaying>.Instance.ShowInit();

    }

    /// <summary>
    /// Begins the camera step toward the portal. It locks player movement, shows the view control
    /// and clears IsDown so the 1 s delay starts fresh.
    /// </summary>
    public void ShowDorm() {
        if (IsFirstLogin) {
            int index = 5;
            if (!AppManager.Instance.GuideFlag[index]) {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }
        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Drag finger to move your view to DORM");
        Step = E_TutorialStep.ShowDorm;
        MonoInstance<UIPlaying>.Instance.View.SetActiveRecursively(true);
        Player.Instance.SetUnActive();
        IsDown = false;
    }

    /// <summary>
    /// Same setup for the classroom camera step; it also hides hand hint 0, which ShowDormPoint
    /// turns back on.
    /// </summary>
    public void ShowClassroom() {
        if (IsFirstLogin) {
            int index = 3;
            if (!AppManager.Instance.GuideFlag[index]) {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }
        ShellManager.Instance.TutorialMenu.hand[0].SetActiveRecursively(false);

        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Drag finger to move your view");
        Step = E_TutorialStep.ShowClassroom;
        IsDown = false;
        MonoInstance<UIPlaying>.Instance.View.SetActiveRecursively(true);
        Player.Instance.SetUnActive();
    }
    /// <summary>
    /// Shows the HP hint with BlackClick as the tap handler, hides the arrow and prompt, and
    /// reveals the top UI and minimap.
    /// </summary>
    public void ShowHp()
    {
        if (IsFirstLogin)
        {
            int index = 6;
            if (!AppManager.Instance.GuideFlag[index])
            {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }
        MonoInstance<UIPlaying>.Instance.HideArrow();
        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Hide();
        ShellManager.Instance.TutorialMenu.hand[1].SetActiveRecursively(false);
        ShellManager.Instance.TalkMenu.ShowTutorialTalk("This is your HP. Don't get it be 0.", true);
        Step = E_TutorialStep.ShowHp;
        MonoInstance<UIPlaying>.Instance.objUp.SetActiveRecursively(true);
        MiniMapManager.Instance.ShowInit();
        ShellManager.Instance.TutorialMenu.ShowHp(BlackClick);
    }

    /// <summary>
    /// The first tap, in the ShowHp step, moves to the violence point hint and swaps the
    /// highlighted elements; the tap in ShowCrim ends the tutorial.
    /// </summary>
    public void BlackClick()
    {
        if (Step == E_TutorialStep.ShowCrim)
        {
            ShowEnd();
        }
        else
        {
            if (IsFirstLogin)
            {
                int index = 7;
                if (!AppManager.Instance.GuideFlag[index])
                {
                    AppManager.Instance.GuideFlag[index] = true;
                    Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
                }
            }
            ShellManager.Instance.TalkMenu.ShowTutorialTalk("This is voilence point. When it is high, securities will attack you.", false);
            Step = E_TutorialStep.ShowCrim;
            ShellManager.Instance.TutorialMenu.hp.SetActiveRecursively(false);
            ShellManager.Instance.TutorialMenu.crim.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Gives control back to the player and shows the dorm mark and prompt. It also sends the
    /// teacher walking to a fixed point by adding a Goto action to its blackboard.
    /// </summary>
    public void ShowDormPoint() {
        if (IsFirstLogin) {
            int index = 4;
            if (!AppManager.Instance.GuideFlag[index]) {
                AppManager.Instance.GuideFlag[index] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
            }
        }
        Step = E_TutorialStep.ShowDormPoint;
        Player.Instance.SetActive();
        ShellManager.Instance.TalkMenu.HideTalk();
        ShellManager.Instance.TutorialMenu.Hide();
        DormPos.SetActiveRecursively(true);
        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Move to the mark point");
        AgentActionGoTo goToAction = (AgentActionGoTo)AgentActionFactory.Create(
                        AgentActionFactory.E_Type.Goto);
                    goToAction.Motion = E_MotionType.Walk;
                    goToAction.FinalPosition = new Vector3(-13f, 1.8f, 11f);
                    teacher.GetComponent<AgentHuman>().BlackBoard.ActionAdd(goToAction);
        ShellManager.Instance.TutorialMenu.hand[0].SetActiveRecursively(true);
    }
}
