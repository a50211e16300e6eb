/*
 * Moves this camera each LateUpdate toward the pose a player's CameraBehaviour asks for, and pulls
 * it in front of Floor-layer geometry found by a sphere cast from the camera origin. It also sets
 * per-layer cull distances on the main camera and its first child by quality level and scene.
 * Awake sets Instance and the cameras, and Start must find Player.Instance, or no movement
 * happens.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {		
	public float DefaultFOV { get; private set; } // デフォルトのfov
	private const float radius = 0.12f;
	public float DesiredCameraFov {
		get {
			return DesiredFov;
		}
	}
	public static GameCamera Instance;
	private CameraBehaviour CameraBehaviour;
	[System.NonSerialized]
	public Transform CameraTransform;
	public Vector3 CameraForward
	{
		get {
			return CameraTransform.forward;
		}
	}

	public Camera MainCamera; // カメラコンポーネント

	public Vector3 CameraRight
	{
		get {
			return CameraTransform.right;
		}
	}

	public Vector3 CameraUp
	{
		get {
			return CameraTransform.up;
		}
	}
	
	public Vector3 CameraPosition
	{
		get {
			return CameraTransform.position;
		}
	}

	private Camera NearCamera; // 近景用カメラコンポーネント
	private float DisabledTime;

	private float ChangeFOVSpeed;
	private float[] distances = new float[32];

	private void Awake () {
		Instance = this;
		
		MainCamera = Camera.main; // カメラコンポーネントを取得
		CameraTransform = this.transform;
		// GetChild(0) throws if the main camera has no child.
		NearCamera = MainCamera.transform.GetChild(0).GetComponent<Camera>(); // 近景用カメラを取得
				
		DesiredFov = DefaultFOV = MainCamera.fieldOfView; // fovを記憶
		SetCullDistances();
	}
	
	/// <summary>
	/// Enemy distance 0 means enemies are culled only at the far plane; other layers keep their
	/// current values.
	/// </summary>
	public void SetEnmeyDistanes () {
		distances[ObjectLayer.Enemy] = 0.0f;
		NearCamera.layerCullDistances = distances;
		MainCamera.layerCullDistances = distances;
	}	
	
	public void SetCullDistances () {
		// Zero on every layer means culling only at the far plane. Only Medium, Low and any lower
		// quality shorten layers, and only on the SCHOOL, GROUND and CLASSROOM scenes.
		for (int i = 0; i < 32; i++) {
			distances[i] = 0.0f;	
		}
		
		if (QualityManager.CurrentQuality == Quality.High) {
		}
		else if (QualityManager.CurrentQuality == Quality.Medium)
		{
			if (Application.loadedLevel == (int)E_SceneType.SCHOOL || Application.loadedLevel == (int)E_SceneType.GROUND || Application.loadedLevel == (int)E_SceneType.CLASSROOM)
			{
				distances[ObjectLayer.Enemy] = 40.0f;
				distances[ObjectLayer.Floor] = 35.0f;
			}
		}
		else if (QualityManager.CurrentQuality == Quality.Low)
		{
			if (Application.loadedLevel == (int)E_SceneType.SCHOOL || Application.loadedLevel == (int)E_SceneType.GROUND || Application.loadedLevel == (int)E_SceneType.CLASSROOM)
			{
				distances[ObjectLayer.Enemy] = 20.0f;
				distances[ObjectLayer.Floor] = 15.0f;
			}
		}
		else
		{
			if (Application.loadedLevel == (int)E_SceneType.SCHOOL || Application.loadedLevel == (int)E_SceneType.GROUND || Application.loadedLevel == (int)E_SceneType.CLASSROOM)
			{
				distances[ObjectLayer.Enemy] = 10.0f;
				distances[ObjectLayer.Floor] = 10.0f;
				distances[ObjectLayer.Default] = 10.0f;
			}
		}
		NearCamera.layerCullDistances = distances;
		MainCamera.layerCullDistances = distances;
	}
	
	private void Start () {
		DisabledTime = 0.0f;
		if( Player.Instance != null ) {
			CameraBehaviour = Player.Instance.GetComponent< CameraBehaviour >();
		}
	}

	private void UpdateCamera () { // カメラを更新
		if (DisabledTime >= Time.timeSinceLevelLoad) return;

		
		// Skipped while paused (deltaTime 0) or when no CameraBehaviour was found.
		if( Time.deltaTime == 0 || CameraBehaviour == false) return;
		CollideCamera();
	}

	private Transform desiredTransform;
	private float PrevDist;
	private Vector3 PrevPos;
	private Quaternion PrevRot;
	private Vector3 dir;
	private RaycastHit[] hits;
	private int mask;
	private Vector3 FinalPos;
	private void CollideCamera () { // カメラが障害物にめり込まないようにする


		desiredTransform = CameraBehaviour.GetDesiredCameraTransform();
		if( desiredTransform != null ){
			dir = desiredTransform.position - CameraBehaviour.CameraOrigin.position;
			mask = ObjectLayerMask.Floor;
			// A sphere of radius 0.12 is swept from the origin to the desired spot against Floor
			// only; triggers, layer 16 and IgnoredCollider are passed over below.
			hits = Physics.SphereCastAll( CameraBehaviour.CameraOrigin.position, radius, dir.normalized, dir.magnitude, mask );
			FinalPos = desiredTransform.position;

			MainCamera.nearClipPlane = 0.2f;

			for( int i = 0; i < hits.Length; ++i ){
				if( hits[i].collider.gameObject.layer == 16 ) continue;
				if( hits[i].collider.isTrigger ) continue;
				if( hits[i].collider == IgnoredCollider ) continue;
				// Places the camera 0.1 out along the hit normal so it sits off the surface.
				FinalPos = hits[i].point + hits[i].normal * 0.1f;
				MainCamera.nearClipPlane = 0.2f;
				break;
			}


			// The first frame after init snaps. The sling view follows slowly (factors deltaTime
			// and 2×). Others follow fast: at 60 fps the 9× factor closes 15% of the position gap
			// each frame.
			if( CameraBehaviour.IsInit() ){
				CameraBehaviour.SetInit();
				CameraTransform.position = FinalPos;
				CameraTransform.rotation = desiredTransform.rotation;
			}
			else if( CameraBehaviour.IsSling() ){
				CameraTransform.position = Vector3.Lerp( CameraTransform.position, FinalPos, Time.deltaTime );
				CameraTransform.rotation = Quaternion.Lerp( CameraTransform.rotation, desiredTransform.rotation, 2.0f * Time.deltaTime );
			}else{
				CameraTransform.position = Vector3.Lerp( CameraTransform.position, FinalPos, 9.0f * Time.deltaTime );
				CameraTransform.rotation = Quaternion.Lerp( CameraTransform.rotation, desiredTransform.rotation, 10.0f * Time.deltaTime );
			}
		}
	}

	private Collider IgnoredCollider;
	private float DesiredFov; 
	/// <summary>
	/// Runs after the owner's Update, so the camera follows this frame's pose.
	/// </summary>
	private void LateUpdate () {
		UpdateCamera();
	}
	
	public void HideMainCamera () {
		MainCamera.gameObject.SetActiveRecursively(false);
	}

	public void ShowMainCamera () {
		MainCamera.gameObject.SetActiveRecursively(true);
		// Showing also re-enables the minimap camera, which hiding leaves alone.
		MiniMapManager.Instance.miniCamera.SetActiveRecursively(true);
	}
	
}
