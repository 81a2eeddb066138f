using UnityEngine;

public class Spin : MonoBehaviour
{
    /// <summary>
    /// Degrees per second around the object's own Z axis, independent of frame rate.
    /// </summary>
    public float rotationSpeed = 10f; // Speed of rotation

    void Update()
    {
        // Rotate the object clockwise by applying a rotation
        transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
    }
}
