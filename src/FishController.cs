using DG.Tweening;
using Unicorn;
using UnityEngine;

public class FishController : MonoBehaviour
{
}
