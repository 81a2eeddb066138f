/*
 * Moves a wall rigidbody along z after the player, kills the player when they enter its trigger,
 * and can freeze and resume it. Start must run before FollowPlayer or StopWall, since it fetches
 * the rigidbody and PlayerMovement they use. FollowPlayer keeps LastSpeed between calls, and
 * StopWall shares SavedSpeed and paused.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public GameObject Player;
    private PlayerMovement PlayerMove;
    public Rigidbody playerRb;
    private Rigidbody rb;
    private bool paused;

    private Vector3 LastSpeed;
    private Vector3 Speed;
    private Vector3 SavedSpeed;
    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        PlayerMove = Player.GetComponent<PlayerMovement>();
        LastSpeed = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void FollowPlayer()
    {
        // A player moving backward gets 75% of the last recorded speed, and LastSpeed stays
        // unchanged.
        if (playerRb.linearVelocity.z < 0)
        {
            rb.linearVelocity = LastSpeed * 0.75f;
        }
        else
        {
            Speed.z = playerRb.linearVelocity.z;
            // LastSpeed records the player's forward speed at each room. Example: LastSpeed.z 10,
            // player 8 gives 7.5 now and stores 8.
            if (LastSpeed.z > Speed.z)
            {
                rb.linearVelocity = LastSpeed * 0.75f;
                LastSpeed = Speed;
            }
            else if (LastSpeed.z < Speed.z)
            {
                // A faster player gives 90% of the new speed: player 12 after 10 gives 10.8. Equal
                // speeds leave the wall as it is.
                rb.linearVelocity = Speed * 0.9f;
                LastSpeed = Speed;
            }
        }
    }
    // OnTriggerEnter is called when the Collider other enters the trigger.
    private void OnTriggerEnter(Collider other)
    {
        // Only an object named exactly "Player" kills.
        if (other.gameObject.name == "Player")
        {
            PlayerMove.Death();
        }
    }
    public void StopWall()
    {
        // Each call toggles: the first stores the velocity and stops the wall, and the next
        // restores that velocity.
        if (!paused)
        {
            paused = true;

            SavedSpeed = rb.linearVelocity;
            rb.linearVelocity = new Vector3(0, 0, 0);
        }
        else if (paused)
        {
            paused = false;
            rb.linearVelocity = SavedSpeed;
        }
    }
}
