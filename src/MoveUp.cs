using UnityEngine;

public class MoveUp : MonoBehaviour
{
    public float moveDistance = 7f;  // Distance to move up and down
    public float moveSpeed = 2f;     // Speed of movement
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool movingUp = true;

    void Start()
    {
        startPos = transform.position; // Store the initial position
        // The first target is moveDistance above the start.
        targetPos = startPos + Vector3.up * moveDistance;
    }

    void Update()
    {
        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);

        // Check if the object has reached the target position
        if (Vector3.Distance(transform.position, targetPos) < 0.01f)
        {
            // Switch direction when the target is reached
            movingUp = !movingUp;
            // Alternates directly between 7 above and 7 below the start.
            targetPos = startPos + (movingUp ? Vector3.up : Vector3.down) * moveDistance;
        }
    }
}
