/*
 * Hides its own GameObject when the object is clicked, which needs a collider to receive the
 * click.
 */
using UnityEngine;

public class Ss : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        this.gameObject.SetActive(false);
    }
}
