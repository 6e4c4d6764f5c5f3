/*
 * Declares an empty component that has no fields or behavior of its own.
 */
using UnityEngine;

public class hh : MonoBehaviour
{
}
