/*
 * Draws a mini-map overlay. Init activates it, reads the player, main and side positions from the
 * managers, and creates one side marker per side position; Leave destroys the markers and
 * deactivates it. Update places each marker from its x and z offset to the mini-map camera, scaled
 * by 5, and turns the player marker by the player's yaw. Init must run before Update or Leave.
 */
using UnityEngine;

using System.Collections.Generic;

public class MapBlackBoard : MonoBehaviour
{
	public GameObject PlayerSprite;
	public GameObject Main;
	public GameObject[] Side;
	public GameObject SidePrefab;

	List<Vector3> sideList ;
	private int SideLen;

	private Vector3 playerPos;
	private Vector3 mainPos;
	private Vector3 screenPos;
	private Vector3 offset;
	private float width;
	private float scale = 5.0f;

	private Vector3 camDir;

    public void Init()
    {
        base.gameObject.SetActiveRecursively(true);
        this.playerPos = MiniMapManager.Instance.GetMapPlayerPos();
        this.mainPos = MiniMapManager.Instance.GetMapMainPos();

        sideList = GameManager.Instance.GetSidePosArry();
        sideList = MiniMapManager.Instance.GetMapSidePosArry(sideList);
        SideLen = sideList.Count;
		// Side markers exist only outside Medium quality. Leave and Update test the same
		// condition, so quality must not change between Init and Leave.
		if (QualityManager.CurrentQuality != Quality.Medium)
		{
			Side = new GameObject[SideLen];
			for (int i = 0;i < SideLen;i++)
			{
				Side[i] = Instantiate(SidePrefab) as GameObject;
				Side[i].transform.parent = this.transform;
				Side[i].transform.localScale = Vector3.one;
			}
		}
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
		{
			// The main marker shows only in Normal mode while saved main progress is below 22.
			if(AppManager.Instance.StoreManager.gameData.MainNum >= 22)
			{
				this.Main.SetActiveRecursively(false);
			}
			else
			{
				this.Main.SetActiveRecursively(true);
			}
		}
		else
		{
			this.Main.SetActiveRecursively(false);
		}
    }

	public void Leave()
	{
		// The list is emptied, so Init must rebuild it before the next use.
		sideList.Clear();
		if (QualityManager.CurrentQuality != Quality.Medium)
		{
			for (int i = 0 ;i < SideLen; i++)
			{
				Destroy(Side[i]);
			}
		}
		base.gameObject.SetActiveRecursively(false);
	}

	void Update()
	{
		// playerPos is read once in Init; a point 2 units past the camera on z lands 10 units up
		// on the map.
		screenPos = playerPos - MiniMapManager.Instance.mainCamera.transform.position ;
		offset.x = screenPos.x * scale;
		offset.y = screenPos.z * scale;
		this.PlayerSprite.transform.localPosition = offset;
		// Yaw becomes a reversed z angle: yaw 90 gives 270.
		camDir.z = 360 - Player.Instance.Owner.Transform.rotation.eulerAngles.y;
		this.PlayerSprite.transform.localEulerAngles = this.camDir;

		screenPos = mainPos - MiniMapManager.Instance.mainCamera.transform.position;
		offset.x = screenPos.x * scale;
		offset.y = screenPos.z * scale;
		this.Main.transform.localPosition = offset;
		if (QualityManager.CurrentQuality != Quality.Medium)
		{
			for (int i = 0; i < SideLen; i++)
			{
				if (Side[i] != null)
				{
					screenPos = sideList[i] - MiniMapManager.Instance.mainCamera.transform.position;
					offset.x = screenPos.x * scale;
					offset.y = screenPos.z * scale;
					Side[i].transform.localPosition = offset;
				}
			}
		}
	}
}
