/*
 * Empty marker component that PatrolRoute uses to find and order its route points.
 */
using UnityEngine;

public class PatrolPoint : MonoBehaviour
{
}
