/*
 * Passes Unity's renderer visibility callbacks on to two delegates that other code can replace or
 * add to. Both start as empty lambdas, so invoking them needs no null check.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class InvisibleCheckerScript : MonoBehaviour 
{
    public delegate void InvisibleHandler();
    public InvisibleHandler OnInvisible = () => { };
    public InvisibleHandler OnVisible   = () => { };

    void OnBecameInvisible()
    {
        OnInvisible();
    }

    void OnBecameVisible()
    {
        OnVisible();
    }
}
