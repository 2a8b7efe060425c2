/*
 * Spins the object one degree per frame about its local up axis.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    void Update()
    {
        Rotate();
    }

    void Rotate()
    {
        transform.Rotate(-Vector3.up);
    }
}
