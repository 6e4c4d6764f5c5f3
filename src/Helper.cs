/*
 * Extension methods: an in-place Fisher–Yates shuffle for any list, and a counterclockwise
 * rotation of a 2D vector by degrees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Helper
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        System.Random rnd = new System.Random();
        while (n > 1)
        {
            int k = rnd.Next(0, n) % n;
            n--;
            T temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }

    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        float tx = v.x;
        float ty = v.y;
        // Applies the standard rotation matrix, so rotating (1, 0) by 90 gives about (0, 1).
        // Vector2 is a struct, so the caller's vector is unchanged and the return value must be
        // used.
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}
