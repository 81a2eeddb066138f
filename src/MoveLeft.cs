using UnityEngine;

public class MoveLeft : MonoBehaviour
{
    public float moveDistance = 7f;  // Distance to move left and right
    public float moveSpeed = 2f;     // Speed of movement
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool movingLeft = true;

    void Start()
    {
        startPos = transform.position; // Store the initial position
        // The first target is moveDistance to the left of the start.
        targetPos = startPos + Vector3.left * moveDistance;
    }

    void Update()
    {
        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);

        // Check if the object has reached the target position
        if (Vector3.Distance(transform.position, targetPos) < 0.01f)
        {
            // Switch direction when the target is reached
            movingLeft = !movingLeft;
            // On first arrival the flag flips to false, which picks the same left point. The next
            // frame flips it to right, so the swing runs from 7 left to 7 right of the start.
            targetPos = startPos + (movingLeft ? Vector3.right : Vector3.left) * moveDistance;
        }
    }
}
