/*
 * Mode data for the run mode, holding one enemy spawn setup.
 */
using UnityEngine;

public class RunData : ModeData
{
    public SpawnPointEnemy Enemy;
}
