/*
 * Mode data for the talk mode, adding only a scene type.
 */
using UnityEngine;

public class TalkData : ModeData
{
    public E_SceneType SceneType;
}
