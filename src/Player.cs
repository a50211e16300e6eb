/*
 * Static slot for the player component that enemies read for positions.
 */
using UnityEngine;

public static class Player
{
    public static ComponentPlayer Instance
    {
        get;
        set;
    }
}
