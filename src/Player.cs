/*
 * Player tuning numbers, Animator parameter names and a name table for collider kinds.
 */
using UnityEngine;
public static class PlayerParameter
{
    public static readonly float ROTATE_SPEED = 1f;
    public static readonly float SHOOT_SPEED = 2.5f;
}
public static class AnimatorParameter
{
    /// <summary>
    /// These strings must equal parameter names in the Animator controller exactly, or setting them
    /// has no effect.
    /// </summary>
    public static readonly string KEEP_MOVING = "KeepMoving";
    public static readonly string DEAD = "Dead";
    public static readonly string CATCH_FISH = "CatchFish";
}
public static class ColliderTypeName
{
    /// <summary>
    /// Index 0 is "NULL", so BOX is 1 and CIRCLE is 2.
    /// </summary>
    public static string[] NAMES = { "NULL", "BOX", "CIRCLE" };
}
