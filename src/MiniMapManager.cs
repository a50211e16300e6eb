/*
 * Runs one persistent controller for the minimap and the big map, and draws a navigation route.
 * Awake makes a singleton that survives scene loads and builds a pool of arrow objects. ShowInit
 * reads the loaded level as an E_SceneType and turns on the matching map object. Each frame,
 * UpdateMap moves the player's world position into the active map's local space, scales it by
 * mapScale and moves and rotates the mini camera, but not while the big map is open. ShowBigMap
 * and HideMap switch between the two cameras, and the press and drag handlers pan the main camera
 * inside clamped bounds. GetId picks the map index that is shared by mapArry, mapTransform and
 * mapScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMapManager : MonoBehaviour {
	/// <summary>
	/// Set once by the first instance in Awake; any later copy destroys itself.
	/// </summary>
	public static MiniMapManager Instance;
	public GameObject mainCamera;
	public GameObject miniCamera;
	public GameObject[] mapArry;
	public Transform[] mapTransform;
	[System.NonSerialized]
	public float[] mapScale = new float[]{0.75f,3.9f,1.6f,1.6f,2.6f};
	[System.NonSerialized]
	public Camera mainCam; 
	/// <summary>
	/// Set only in ShowInit, from the loaded level. ShowInit must run after each scene load, before
	/// UpdateMap, GetId or the big-map code branch on it.
	/// </summary>
	E_SceneType sceneType;

	GameObject arrowPrefab;
	/// <summary>
	/// Size of the arrow pool; one SetArrow call never places more arrows than this.
	/// </summary>
	int arrowLen = 10;
	GameObject [] arrowArry;
	/// <summary>
	/// A pitch of 90 keeps the mini camera looking straight down; only z is rewritten each frame,
	/// to set the heading.
	/// </summary>
	Vector3 cameraDir = new Vector3(90, 0, 0);
	Vector3 playerDir = new Vector3(90, 0, 0);
	/// <summary>
	/// These fixed building positions are in map 0's unscaled local space and are multiplied by
	/// mapScale[0], the same as points from InverseTransformPoint.
	/// </summary>
	Vector3 FightClubPos = new Vector3(2.9f,17.3f,-43.7f);
	Vector3 ClassRoomPos = new Vector3(-117.4f,15.8f,48.9f);
	Vector3 BoyDorm = new Vector3(-86.0f,-4.1f,-41.9f);
	Vector3 GirlDorm = new Vector3(-36.6f,-2.8f,-72.8f);
	Vector3 ClassRoomMainPos = new Vector3(-90.9f,0f,39.2f);
	Vector3 FirstMissionMainPos = new Vector3(-70f,0f,0f);
	Vector3 mpTrPos;
	/// <summary>
	/// True while the big map is shown; UpdateMap returns at once while it is set.
	/// </summary>
	bool isShowMap = false;
	float width;
	Vector3 pos;
	/// <summary>
	/// Screen position of the previous drag sample, used to get the movement of each drag event.
	/// </summary>
	Vector2 lastTouch;
	/// <summary>
	/// Smoothed drag velocity in pixels per second, treating each event as 0.02 s; it is used on
	/// release to fling the camera.
	/// </summary>
	float speedX = 0;
	float speedY = 0;
	float dragSmooth = 0.2f;// 手指拖动相机的拖延速率
	float speedCoeff = 0.1f;// 手指拖动相机的速度衰减倍率
	/// <summary>
	/// The touch that began the current press; drags and releases from any other touch are ignored.
	/// </summary>
	int lastTouchId = 0;

	public LineRenderer lineRender;
	Vector3 linePos = Vector3.zero;
	/// <summary>
	/// Real time before which SetArrow will not rebuild the route, so it runs at most once per
	/// second.
	/// </summary>
	float lineTime = 0;
	void Awake() {	
		if(Instance == null) {
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			// The return stops a duplicate from building a second arrow pool.
			DestroyImmediate(this.gameObject);
			return;
		}
		mainCam = miniCamera.GetComponent<Camera>();	
		lineRender = GetComponentInChildren<LineRenderer>();
		arrowPrefab = Resources.Load("Object/RoadArrow") as GameObject;
		arrowArry = new GameObject[arrowLen];
		// Arrows are parented to this persistent object so they last as long as it does, and they
		// start hidden.
		for(int i = 0; i < arrowLen; i ++) {
			arrowArry[i] = Instantiate(arrowPrefab) as GameObject;
			arrowArry[i].transform.parent = this.transform;
		}
		HideAllArrow();
	}
	public void ShowInit() {
		miniCamera.SetActiveRecursively(true);
		// The level's build index is cast directly to E_SceneType, so the enum values must follow
		// the build order.
		sceneType = (E_SceneType)Application.loadedLevel;
		// Map 3 is never chosen here; UpdateMap switches the classroom between maps 2 and 3 by the
		// player's height.
		if(sceneType == E_SceneType.SCHOOL || sceneType == E_SceneType.GROUND) {
			SetMapArry(0);
		} else if (sceneType == E_SceneType.CLUB) {
			SetMapArry(1);
		} else if (sceneType == E_SceneType.CLASSROOM) {
			SetMapArry(2);
		} else if (sceneType == E_SceneType.DORM) {
			SetMapArry(4);
		}
	}
	/// <summary>
	/// Turns on exactly one entry of mapArry; an id outside the array turns all of them off.
	/// </summary>
	public void SetMapArry(int id) {
		for(int i = 0; i < mapArry.Length; i ++) {
			if(id == i) {
				mapArry[i].SetActiveRecursively(true);
			}  else{
				mapArry[i].SetActiveRecursively(false);
			}
		}
	}
	void Update () {
		UpdateMap();
	}
	void UpdateMap() {
		// 缩略图
		if(isShowMap) {
			return;
		}
		// Nothing moves until a Player instance exists.
		if(Player.Instance != null) {
			int id = GetId();
			// The classroom switches floors at world y 5: below that map 2 is shown, otherwise map
			// 3, the same split GetId uses.
			if(sceneType == E_SceneType.CLASSROOM) {
				if(Player.Instance.Owner.Transform.position.y < 5) {
					SetMapArry(2);
				} else {
					SetMapArry(3);
				}
			}
			// x and z are scaled, and y is replaced by the camera's current height so its altitude
			// never changes. For example, local (4, 0, -2) on the club map (scale 3.9) gives
			// camera x 15.6 and z -7.8.
			mpTrPos = mapTransform[id].InverseTransformPoint(Player.Instance.Owner.Transform.position);
			mpTrPos.x *= mapScale[id];
			mpTrPos.y = miniCamera.transform.localPosition.y;
			mpTrPos.z *= mapScale[id];
			miniCamera.transform.localPosition = mpTrPos;
			// A roll of 360 minus the player's desired yaw turns the map with the player: a yaw of
			// 90 gives z 270.
			cameraDir.z = 360 - Player.Instance.Owner.BlackBoard.Desires.Rotation.eulerAngles.y;
			miniCamera.transform.localEulerAngles = cameraDir;
			MonoInstance<UIPlaying>.Instance.hpBlackBorad.SetPlayer();
		}
	}
	public void ShowLoading() {
	}
	// 显示大地图
	public void ShowBigMap() {
		// Set first so UpdateMap stops moving the mini camera while the big map is open.
		isShowMap = true;
		// 大地图相机从缩略图的相机拷贝位置
		if(sceneType == E_SceneType.SCHOOL || sceneType == E_SceneType.GROUND) {
			mpTrPos = mapTransform[0].InverseTransformPoint(Player.Instance.Owner.Transform.position);
		} else {
			if(sceneType == E_SceneType.CLUB) {
				mpTrPos = FightClubPos;
			} else if(sceneType == E_SceneType.CLASSROOM) {
				mpTrPos = ClassRoomPos;
			} else if(sceneType == E_SceneType.DORM) {
				if(AppManager.Instance.isWoman) {
					mpTrPos = GirlDorm;
				} else {
					mpTrPos = BoyDorm;
				}
			}
			SetMapArry(0);
		}
		// mapScale[0] applies in every case because the big map is always map 0.
		mpTrPos.x *= mapScale[0];
		mpTrPos.y = miniCamera.transform.localPosition.y;
		mpTrPos.z *= mapScale[0];
		mainCamera.transform.localPosition = mpTrPos;
		pos = mainCamera.transform.localPosition;
		// The horizontal bound shrinks as screenWidthFit grows: a fit of 1 allows x in [-56, 56]
		// and a fit of 2 allows [-28, 28], while z stays in [-38, 52].
		width = 56f / GlobalDefine.screenWidthFit;
		if(pos.x < -width) {
			pos.x = -width;
		}
		if(pos.x > width) {
			pos.x = width;
		}	
		if(pos.z < -38) {
			pos.z = -38;
		}
		if(pos.z > 52) {
			pos.z = 52;
		}	
		mainCamera.transform.localPosition = pos;
		mainCamera.SetActiveRecursively(true);
		miniCamera.SetActiveRecursively(false);
	}
	// 隐藏大地图
	public void HideMap() {
		isShowMap = false;
		// 提前关闭弹回地图中的功能
		SpringPosition spring = mainCamera.GetComponent<SpringPosition>();
		if(spring != null) {
			spring.enabled = false;
		}
		// Indoor scenes were switched to map 0 by ShowBigMap. Their own map is brought back, and
		// UpdateMap must run after isShowMap is cleared or it returns early.
		if(sceneType != E_SceneType.SCHOOL && sceneType != E_SceneType.GROUND) {
			SetMapArry(GetId());
			UpdateMap();
		}
		mainCamera.SetActiveRecursively(false);
	}
	// ************************大地图相关**************************
	//拖动地图
	public void OnDragMainCamera(Vector2 delta) {
		// Only the touch recorded by OnPressMainCamera moves the map.
		if(UICamera.currentTouchID == lastTouchId) {
			Vector2 thisTouch = UICamera.lastTouchPosition;
			Vector2 touchDelta = thisTouch - lastTouch;
			lastTouch = thisTouch;
			// Each new sample is blended half and half with the old speed. For example, a 4 px
			// move gives 200 px/s, which blended with 0 gives 100.
			speedX = Mathf.Lerp(speedX, touchDelta.x / 0.02f, 0.5f);
			speedY = Mathf.Lerp(speedY, touchDelta.y / 0.02f, 0.5f);
			pos = mainCamera.transform.localPosition;
			// With dragSmooth at 0.2, a 10 px drag moves the camera 2 units in the opposite
			// direction.
			pos.x -= touchDelta.x * dragSmooth;
			pos.z -= touchDelta.y * dragSmooth;	
			// 地图的边缘
			if(pos.z > 80) {
				pos.z = 80;
			}
			if(pos.z < -80) {
				pos.z = -80;
			}
			if(pos.x > 100) {
				pos.x = 100;
			}
			if(pos.x < -80) {
				pos.x = -80;
			}
			mainCamera.transform.localPosition = pos;
			// Stops a running spring so it does not fight the finger.
			SpringPosition spring = mainCamera.GetComponent<SpringPosition>();
			if(spring != null) {
				spring.enabled = false;
			}
		}
	}
	// 按下地图
	public void OnPressMainCamera(bool pressed) {
		// A press clears the fling speed and records the touch id and its starting point.
		if(pressed) {
			speedY = 0;
			speedX = 0;
			lastTouch = UICamera.lastTouchPosition;
			lastTouchId = UICamera.currentTouchID;
		} else {
			if(UICamera.currentTouchID == lastTouchId) {
				pos = mainCamera.transform.localPosition;
				// A fling moves the camera by speed times 0.1 (100 px/s gives 10 units), and the
				// result is clamped to the same bounds as in ShowBigMap.
				pos.x -= speedX * speedCoeff;
				pos.z -= speedY * speedCoeff;
				width = 56f / GlobalDefine.screenWidthFit;
				if(pos.x < -width) {
					pos.x = -width;
				}
				if(pos.x > width) {
					pos.x = width;
				}
				if(pos.z < -38) {
					pos.z = -38;
				}
				if(pos.z > 52) {
					pos.z = 52;
				}		
				// The camera eases to the clamped target at strength 3; ignoreTimeScale keeps it
				// moving when the time scale changes.
				SpringPosition spring = SpringPosition.Begin(mainCamera, pos, 3);
				spring.ignoreTimeScale = true;
			}
		}
	}

	/// <summary>
	/// Scenes not listed fall back to 0. The classroom reads Player.Instance, so a player must
	/// exist there.
	/// </summary>
	public int GetId() {
		int id = 0;
		if(sceneType == E_SceneType.SCHOOL || sceneType == E_SceneType.GROUND) {
			id = 0;
		} else if (sceneType == E_SceneType.CLUB) {
			id = 1;
		} else if (sceneType == E_SceneType.CLASSROOM) {
			if(Player.Instance.Owner.Transform.position.y < 5) {
				id = 2;
			} else {
				id = 3;
			}
		} else if (sceneType == E_SceneType.DORM) {
			id = 4;
		}
		return id;
	}
	// 计算地图中主角的位置
	public Vector3 GetMapPlayerPos() {
		return GetMapPos(Player.Instance.Owner.Transform.position);
	}
	public Vector3 GetMapPos(Vector3 worldPos) {
		int id = GetId();
		// Only map 0 uses worldPos. Indoor scenes return their fixed building position for any
		// input, and every result is scaled to big-map coordinates by mapScale[0].
		if(id == 0) {
			mpTrPos = mapTransform[id].InverseTransformPoint(worldPos);
		} else if (sceneType == E_SceneType.CLUB) {
			mpTrPos = FightClubPos;
		} else if (sceneType == E_SceneType.CLASSROOM) {
			mpTrPos = ClassRoomPos;
		} else if (sceneType == E_SceneType.DORM) {
			if(AppManager.Instance.isWoman) {
				mpTrPos = GirlDorm;
			} else {
				mpTrPos = BoyDorm;
			}
		}
		mpTrPos.x *= mapScale[0];
		mpTrPos.y = miniCamera.transform.localPosition.y;
		mpTrPos.z *= mapScale[0];
		return mpTrPos;
	}
	public Vector3 GetMapMainPos() {
		return GetMainPosInBigMap();
	}
	/// <summary>
	/// Keeps the input order; an empty list gives an empty list.
	/// </summary>
	public List<Vector3> GetMapSidePosArry(List<Vector3> list) {
		List<Vector3> sidePosList = new List<Vector3>();
		int len = list.Count;
		for(int i = 0; i < len ; i ++) {
			sidePosList.Add (GetSchoolPos(list[i]));
		}
		return sidePosList;
	}
	// 计算地图中世界坐标的位置
	public Vector3 GetSchoolPos(Vector3 worldPos) {
		// Always converts through map 0, whatever the current scene.
		mpTrPos = mapTransform[0].InverseTransformPoint(worldPos);
		mpTrPos.x *= mapScale[0];
		mpTrPos.y = miniCamera.transform.localPosition.y;
		mpTrPos.z *= mapScale[0];
		return mpTrPos;
	}

	public Vector3 GetMainPosInBigMap() {
		// MainNum 0 gives zero and 1 gives the start position. Any value of 2 or more reads level
		// entry MainNum-2 (so 5 reads index 3): scene types 1 or 2 use that entry's world
		// position, 4 uses the classroom position, and any other type gives zero.
		int mainNum = AppManager.Instance.StoreManager.gameData.MainNum;
		if(mainNum == 0) {
			return Vector3.zero;
		}
		if(mainNum == 1) {
			// 在更衣室刚出来的时候
			return FirstMissionMainPos;
		}
		int levelType = 1;
		if(mainNum >= 2) {
			mainNum -= 2;
			levelType = (int)ShellManager.Instance.LevelData.levelScene[mainNum];
		}
		if(levelType == 1 || levelType == 2) {
			// 外景
			return GetSchoolPos(ShellManager.Instance.LevelData.levelPos[mainNum]);
		} else if (levelType == 4) {
			// 教学楼
			return ClassRoomMainPos;
		}
		return Vector3.zero;
	}
	// 导航线
	public void SetArrow(Vector3 pos) {
		// Uses real time, so the one-second throttle ignores the time scale.
		if(lineTime < Time.realtimeSinceStartup) {
			lineTime = Time.realtimeSinceStartup + 1;
			// The path runs from the player to the target, and GetLine returns null when
			// CalculatePath fails. In that case the arrows stay hidden and the line keeps its
			// previous points.
			NavMeshPath navPath = GetLine(pos, Player.Instance.Owner.Position);
			// Arrows are hidden before any early exit, so no stale arrows stay on screen.
			HideAllArrow();
			if(navPath != null && lineRender != null && lineRender.gameObject.activeSelf) {
				int id = GetId();
				if(navPath.corners.Length > 0) {
					// 加工导航的路径为LineRender
					List<Vector3> list = new List<Vector3>();
					//得到路径点和高度，判断出正确的路径
					float startY = navPath.corners[0].y;
					for(int i = 0; i < navPath.corners.Length; i ++) {
						// Indoors, corners stop at the first one more than 2 units above or below
						// the start, which cuts the route at a floor change; outdoors every corner
						// is kept.
						if(Mathf.Abs(navPath.corners[i].y - startY) > 2 && id != 0) {
							break;
						}
						list.Add(navPath.corners[i]);
					}
					// The vertex count is set to the number of kept corners so the SetPosition
					// indices below stay in range.
					lineRender.SetVertexCount(list.Count);
					// 箭头归一化
					int arrowCount = 0;
					// Arrows start 0.5 past a corner and are spaced 4 apart, stopping within 2 of
					// the next corner. A gap under 4 gets one at each end. arrowCount carries across
					// segments.
					int offsetLen = 4;
					for(int i = 0; i < list.Count; i ++) {
						if(i != list.Count - 1) {
							Vector3 pos0 = list[i];
							Vector3 pos1 = list[i + 1];
							Vector3 dir0 = (list[i + 1] - list[i]).normalized;
							// Example: a 10-unit segment gets arrows at 0.5 and 4.5, and the next
							// spot at 8.5 is within 2 of the corner, so it stops. A 3-unit segment
							// gets one arrow at 0.5 and one on the corner.
							pos0 += 0.5f * dir0;
							while(arrowCount < arrowLen) {
								if(Vector3.Distance(pos0, pos1) < 2) { // 已达下一个拐点
									break;
								}
								if(Vector3.Distance(pos0, pos1) < offsetLen) {
									if(arrowCount < arrowLen) {
										arrowArry[arrowCount].transform.position = pos0;
										arrowCount ++;
									}
									if(arrowCount < arrowLen) {
										arrowArry[arrowCount].transform.position = pos1;
										arrowCount ++;
									}
									break;
								}
								arrowArry[arrowCount].transform.position = pos0;
								arrowCount ++;
								pos0 += offsetLen * dir0;
							}
							// Only arrowCount-1 arrows are shown. Each faces the next one, and the
							// last shown faces along the segment.
							for(int j = 0; j < arrowCount - 1; j ++) {
								arrowArry[j].SetActive(true);
								if(j != arrowCount - 2) {
									Vector3 toNext = arrowArry[j+1].transform.position - arrowArry[j].transform.position;
									Quaternion  quaRot = Quaternion.LookRotation(toNext, Vector3.up);
									arrowArry[j].transform.rotation = quaRot;
								} else {
									Quaternion  quaRot = Quaternion.LookRotation(dir0, Vector3.up);
									arrowArry[j].transform.rotation = quaRot;
								}
							}
						}
						// Every kept corner, the last one included, becomes a line vertex,
						// converted the same way as the camera position, with y fixed at -350.
						linePos = mapTransform[id].InverseTransformPoint(list[i]);
						linePos.x *= mapScale[id];
						linePos.y = -350;
						linePos.z *= mapScale[id];
						lineRender.SetPosition(i, linePos);
					}					
					
				}
			}
		}
	}
	//计算导航点
	public NavMeshPath GetLine(Vector3 target, Vector3 start) {
        // A new NavMeshPath is allocated on each call.
        NavMeshPath path = new NavMeshPath();
        if(NavMesh.CalculatePath(start, target, NavMesh.AllAreas, path)) {
            return path;
        }
		return null;
	}
	//关闭导航线
	public void HideLine() {
		// The line is hidden only indoors; on map 0 it stays visible.
		int id = GetId();
		if(id != 0)
		lineRender.gameObject.SetActive(false);
	}
	//关闭箭头
	public void HideAllArrow() {
		// Guards against calls made before Awake has built the pool.
		if(arrowArry == null) {
			return;
		}
		for(int i = 0; i < arrowLen; i ++) {
			arrowArry[i].SetActive(false);
		}
	}
}
