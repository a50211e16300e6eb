/*
 * Looks up Unity layer indices by name once and turns each into a single-bit layer mask.
 * ObjectLayerMask's static constructor reads ObjectLayer's fields, which forces ObjectLayer to
 * initialize first, so each mask always matches its resolved index.
 */
using UnityEngine;

internal static class ObjectLayer
{
    public static readonly int Default;
    public static readonly int IgnoreRayCast;
    public static readonly int Player;
    public static readonly int Enemy;
    public static readonly int Floor;
    public static readonly int Use;
    public static readonly int EnemyCollider;
    public static readonly int ShadowReceiver;
    public static readonly int PlayerWall;

    /// <summary>
    /// Runs once, on first access to any field; NameToLayer returns -1 for a layer name not defined
    /// in the project.
    /// </summary>
    static ObjectLayer()
    {
        Default = LayerMask.NameToLayer("Default");
        IgnoreRayCast = LayerMask.NameToLayer("Ignore Raycast");
        Player = LayerMask.NameToLayer("Player");
        Enemy = LayerMask.NameToLayer("Enemy");
        Floor = LayerMask.NameToLayer("Floor");
        Use = LayerMask.NameToLayer("Use");
        EnemyCollider = LayerMask.NameToLayer("EnemyCollider");
        ShadowReceiver = LayerMask.NameToLayer("ShadowReceiver");
        PlayerWall = LayerMask.NameToLayer("PlayerWall");
    }
}

internal static class ObjectLayerMask
{
    public static readonly int Default;
    public static readonly int IgnoreRayCast;
    public static readonly int Player;
    public static readonly int Enemy;
    public static readonly int Floor;
    public static readonly int Use;
    public static readonly int EnemyCollider;
    public static readonly int ShadowReceiver;
    public static readonly int PlayerWall;

    static ObjectLayerMask()
    {
        // Each mask sets one bit at its layer's index, e.g. layer 8 gives 256; a -1 index sets bit
        // 31, since C# uses only the count's low five bits.
        Default = 1 << ObjectLayer.Default;
        IgnoreRayCast = 1 << ObjectLayer.IgnoreRayCast;
        Player = 1 << ObjectLayer.Player;
        Enemy = 1 << ObjectLayer.Enemy;
        Floor = 1 << ObjectLayer.Floor;
        Use = 1 << ObjectLayer.Use;
        EnemyCollider = 1 << ObjectLayer.EnemyCollider;
        ShadowReceiver = 1 << ObjectLayer.ShadowReceiver;
        PlayerWall = 1 << ObjectLayer.PlayerWall;
    }
}
