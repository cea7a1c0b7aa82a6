/*
 * Holds sprite arrays set in the Inspector, grouped by gun type 1–3 for guns, bullets and grids,
 * plus one special weapon set.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{

    [Header("Gun")]
    public Sprite[] gunType1;
    public Sprite[] gunType2;
    public Sprite[] gunType3;
    
    [Header("Bullet")]
    public Sprite[] bulletType1;
    public Sprite[] bulletType2;
    public Sprite[] bulletType3;
    
    [Header("Grid")]
    public Sprite[] gridType1;
    public Sprite[] gridType2;
    public Sprite[] gridType3;

    [Header("SpecialWeapon")]
    public Sprite[] specialWeapon;
}
