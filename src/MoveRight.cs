using UnityEngine;

public class MoveRight : MonoBehaviour
{
    public float moveDistance = 7f;  // Distance to move left and right
    public float moveSpeed = 2f;     // Speed of movement
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool movingRight = true;

    void Start()
    {
        startPos = transform.position; // Store the initial position
        // The first target is moveDistance to the right of the start.
        targetPos = startPos + Vector3.right * moveDistance;
    }

    void Update()
    {
        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);

        // Check if the object has reached the target position
        if (Vector3.Distance(transform.position, targetPos) < 0.01f)
        {
            
            // Switch direction when the target is reached
            movingRight = !movingRight;
            // Flipping straight to left makes it alternate between 7 right and 7 left of the
            // start.
            targetPos = startPos + (movingRight ? Vector3.right : Vector3.left) * moveDistance;
        }
    }
}
