/*
 * MonoBehaviour that carries only an integer id set in the Inspector.
 */
using UnityEngine;

public class FairyView : MonoBehaviour
{
    public int id;
}
