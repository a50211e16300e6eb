/*
 * Pools a fixed set of ball objects. Init loads the prefab and makes MaxCount inactive copies
 * parked at height 1000. Get moves the first idle ball into the in-scene list and activates it,
 * and Return does the reverse. Reset destroys every object in both lists and then calls Clear. Get
 * returns null once the idle list is empty, because nothing here creates extra balls after Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BasketBallCache : MonoBehaviour
{
    /// <summary>
    /// 缓存容器最大数量
    /// </summary>
    public int MaxCount;
    /// <summary>
    /// 缓存列表
    /// </summary>
    private List<GameObject> _BallInScene = new List<GameObject>();
    /// <summary>
    /// 缓存中的物件
    /// </summary>
    private List<GameObject> _Cache = new List<GameObject>();
    /// <summary>
    /// 预制物
    /// </summary>
    private GameObject Prefab;

    /// <summary>
    /// 清空缓存区
    /// </summary>
    public void Clear()
    {
        _Cache.Clear();
        _BallInScene.Clear();
        Prefab = null;
    }
    /// <summary>
    /// 实例化物件
    /// </summary>
    /// <returns></returns>
    public GameObject Get()
    {
        if (_Cache.Count > 0)
        {
            GameObject obj = _Cache[0];
            _Cache.RemoveAt(0);
            _BallInScene.Add(obj);
            // Get does not place the ball itself, so it stays at y 1000 until the caller moves it.
            obj.transform.localPosition = new Vector3(0, 1000, 0);
            obj.GetComponent<BasketBall>().SetActive(true);
            return obj;
        }
        return null;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Prefab = Resources.Load("Mode/Basketball/Objs/Ball") as GameObject;

        // With MaxCount at 0 or below no balls are made, and Get returns null from the start.
        for (int i = 0; i < MaxCount; ++i)
        {
            GameObject copy = GameObject.Instantiate(Prefab) as GameObject;
            copy.name += i.ToString();
            copy.GetComponent<BasketBall>().Cache = this;
            copy.GetComponent<BasketBall>().SetActive(false);
            copy.transform.localPosition = new Vector3(0, 1000, 0);
            _Cache.Add(copy);

        }
    }

    /// <summary>
    /// 归还物件
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool Return(GameObject obj)
    {
        // Only balls handed out by Get are accepted. Any other object, including a ball already
        // returned, gives false and is left untouched.
        int index = _BallInScene.IndexOf(obj);
        if (index >= 0)
        {
            obj.GetComponent<BasketBall>().SetActive(false);
            obj.transform.localPosition = new Vector3(0, 1000, 0);
            _BallInScene.RemoveAt(index);
            _Cache.Add(obj);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 彻底删除所有物体
    /// </summary>
    public void Reset()
    {
        while (_BallInScene.Count != 0)
        {
            GameObject obj = _BallInScene[0];
            _BallInScene.RemoveAt(0);
            GameObject.Destroy(obj);
        }

        while (_Cache.Count != 0)
        {
            GameObject obj = _Cache[0];
            _Cache.RemoveAt(0);
            GameObject.Destroy(obj);
        }
        // Clear also drops the prefab reference. After Reset, Get returns null until Init runs
        // again and refills the idle list.
        Clear();
    }
}
