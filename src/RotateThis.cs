/*
 * Spins the object about its own position along rotateDirection at speed degrees per second.
 */
using UnityEngine;

public class RotateThis : GameClass
{
    public float speed = 10.0f;
    public Vector3 rotateDirection = Vector3.forward;

    void Update()
    {
        transform.RotateAround(transform.position, rotateDirection, Time.deltaTime * speed);
    }
}
