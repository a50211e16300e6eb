/*
 * Pools word tiles for the letter game. Init creates MaxCount copies of the word prefab under the
 * given root, and Get moves the oldest idle tile into the in-scene list. Return parks a tile at y
 * 1000 and puts it back. IsClickWord and isLastInScene look only at tiles currently in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WordCache {
	public int MaxCount;
		
	private GameObject Prefab;
	
	private List<GameObject> _WordInScene = new List<GameObject>();
	private List<GameObject> _Cache = new List<GameObject>();
	
	/// <summary>
	/// Hit zone for key presses: a tile counts only while its x is strictly between -150 and -20.
	/// </summary>
	private int LeftNum = -150;
	private int RightNum = -20;
	
	public void Clear()
	{
		_Cache.Clear();
		_WordInScene.Clear();
		Prefab = null;
	}
	
	/// <summary>
	/// Returns null when all tiles are in use. Unlike the car pool, it does not set a position, so
	/// the caller must place the tile.
	/// </summary>
	public GameObject Get()
	{
		if(_Cache.Count > 0)
		{
			GameObject obj = _Cache[0];
			_Cache.RemoveAt(0);
			
			_WordInScene.Add(obj);
			
			return obj;
		}
		
		return null;
	}
	
	public void Init(Transform root)
	{
		Prefab = Resources.Load("Mode/English/word") as GameObject;
		for(int i=0 ; i < MaxCount ; i++)
		{
			GameObject obj = GameObject.Instantiate(Prefab) as GameObject;
			obj.name = obj.name + i.ToString();
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0,1000,0);
			obj.transform.localScale = Vector3.one;
			_Cache.Add(obj);
		}
	}
	
	public bool Return(GameObject obj)
	{
		int index = _WordInScene.IndexOf(obj);
		if(index >= 0)
		{
			
			obj.transform.localPosition = new Vector3(0,1000,0);
			
			_WordInScene.RemoveAt(index);
			_Cache.Add(obj);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Scans tiles in the order they left the cache and judges only the first unhit one inside the
	/// zone. It returns true even when the id does not match, since Finish decides whether it is a
	/// match.
	/// </summary>
	public bool IsClickWord(int id)
	{
		for(int i=0;i<_WordInScene.Count;i++)
		{
			if(_WordInScene[i].transform.localPosition.x>LeftNum)
			{
				if(_WordInScene[i].transform.localPosition.x<RightNum && _WordInScene[i].GetComponent<EnglishWord>().isClick == false)
				{
					_WordInScene[i].GetComponent<EnglishWord>().Finish(id);
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True only when exactly one tile is in the scene.
	/// </summary>
	public bool isLastInScene()
	{
		if(_WordInScene.Count == 1)
			return true;
		else
			return false;
	}
}
