using UnityEngine;

public class MoveDown : MonoBehaviour
{
    public float moveDistance = 7f;  // Distance to move up and down
    public float moveSpeed = 2f;     // Speed of movement
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool movingDown = true;

    void Start()
    {
        startPos = transform.position; // Store the initial position
        // The first target is moveDistance below the start.
        targetPos = startPos + Vector3.down * moveDistance;
    }

    void Update()
    {
        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);

        // Check if the object has reached the target position
        if (Vector3.Distance(transform.position, targetPos) < 0.01f)
        {
            // Switch direction when the target is reached
            movingDown = !movingDown;
            // On first arrival the flag flips to false, which picks the same low point. The next
            // frame flips it back to up, so the object swings between 7 below and 7 above the
            // start, 14 units in all.
            targetPos = startPos + (movingDown ? Vector3.up : Vector3.down) * moveDistance;
        }
    }
}
