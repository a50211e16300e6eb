/*
 * Mode data for the sling mode, holding its target objects.
 */
using UnityEngine;

public class SlingData : ModeData
{
    public GameObject[] Objs;
}
