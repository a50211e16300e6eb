/*
 * This builder keeps the base's empty Run, so triggering it creates nothing.
 */
using UnityEngine;

public class BuildBasketballData : BuildDataBase
{
}
