/*
 * Drives a rigidbody first-person runner. Update reads input, handles pause and crouch, and
 * recomputes movement tuning from the four upgrade flags every frame. FixedUpdate sends time,
 * speed, distance and room count to TextHandler, then applies forces through Movement.
 * OnCollisionStay sets grounded and onWall from contact normals and schedules StopGrounded to
 * clear them shortly after contact ends. Other scripts call upgrade and EndUpgrade for power-ups,
 * CountRoom when a room is passed and Death for hazards; Death scores the run and saves the high
 * score.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.Mathf;

public class PlayerMovement : MonoBehaviour
{
    public Transform playerCam;
    private float sensitivity = 50f;
    private float sensMultiplier = 1f;
    private int RoomCount;
    public GameObject SaveGame;
    Save save;

    /// <summary>
    /// Overwritten in every Update with 200, 300 or 500, so a value set in the inspector lasts only
    /// until the first frame.
    /// </summary>
    public float moveSpeed = 4500;
    /// <summary>
    /// Caps look-relative input speed in Movement and horizontal speed in CounterMovement; Update
    /// resets it to 20 or 30.
    /// </summary>
    float maxSpeed = 20;
    /// <summary>
    /// Contact normals within 35° of straight up count as floor, and those from 35° through
    /// MaxWallAngle count as wall.
    /// </summary>
    float maxSlopeAngle = 35;
    float MaxWallAngle = 100;
    /// <summary>
    /// When there is no input, any speed below this is snapped to zero.
    /// </summary>
    public float zeroMovement = 0.1f;

    private float counterMovement = 0.5f;
    private float threshold = 0.01f;
    public float WallMomentom = 3;
    float WallSlide = 25;
    
    /// <summary>
    /// A y scale of 0.5 also marks the crouched state that MyInput checks for when standing the
    /// player back up.
    /// </summary>
    Vector3 crouchScale = new Vector3(1, 0.5f, 1);
    public float slideForce = 400;
    private float slideCounterMovement = 0.2f;

    /// <summary>
    /// False from a jump until ResetJump runs jumpCooldown seconds later.
    /// </summary>
    private bool readyToJump = true;
    private float jumpCooldown = 0.25f;
    public float jumpForce = 550;
    private float jumpLimit = 20;

    Vector3 normalVector = Vector3.up;

    public Transform orientation;

    float HighScore;

    public bool paused;

    /// <summary>
    /// Raw axes from -1 to 1, read in Update; Movement may zero an axis for the current step when
    /// speed on it is already over maxSpeed.
    /// </summary>
    float x, y;
    bool jumping, crouching;

    Rigidbody rb;
    public TextHandler Handler;

    private float xRotation;
    public bool grounded;
    public bool onWall;
    public LayerMask whatIsGround;

    Vector3 wallNormalVector;
    Vector3 playerScale;
    /// <summary>
    /// Assigned only by a floor jump; a wall jump reuses the value from the last floor jump.
    /// </summary>
    float jumpVelocity;
    private bool dead;

    float Timer;

    float speed;
    Vector3 SaveSpeed;

    float distance;

    /// <summary>
    /// An object tagged save with a Save component must exist in the scene before this runs.
    /// </summary>
    private void Awake() {
        rb = GetComponent<Rigidbody>();
        Handler= GetComponent<TextHandler>();
        SaveGame = GameObject.FindGameObjectWithTag("save");

        save= SaveGame.GetComponent<Save>();

        
    }
    /// <summary>
    /// The standing scale is stored here so StopCrouch can restore it.
    /// </summary>
    private void Start()
    {
        playerScale = transform.localScale;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        GetData();
    }

    void GetData()
    {
        save.Load();
        HighScore = save.highscore;
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed timestep, so Timer advances by physics steps.
    /// </summary>
    private void FixedUpdate()
    {
        if (!dead && !paused)
        {
            Timer += Time.deltaTime; // Increment timer
            distance = gameObject.transform.position.z;


            // Round the speed and timer to two decimal places and the Z position to a whole number
            if (distance < 0)
            {
                distance = 0;
            }
            // For example, a speed of 12.3456 is shown as 12.35, and a z position of 40.6 is shown
            // as a distance of 41.
            speed = (float)Math.Round(rb.linearVelocity.magnitude, 2);
            Timer = (float)Math.Round(Timer, 2);
            distance = MathF.Round(distance);

            // Update the Handler with the rounded values
            Handler.ConstantText(Timer, speed, distance, RoomCount);
        }
        // This runs even when the player is dead or paused, because Movement checks those flags
        // itself.
        Movement();       
    }

    
    private bool jumpUp;

    /// <summary>
    /// The string must exactly match one of the four names Power sends, or it is ignored; flags
    /// from several pickups stack until EndUpgrade clears them.
    /// </summary>
    public void upgrade(string UpdateType)
    {
        if (UpdateType == "Speed Up")
        {
            SpeedUp = true;
        }
        else if (UpdateType == "Jump Up")
        {
            jumpUp = true;
        }
        else if (UpdateType == "Slide dash")
        {
            SlideDash = true;
        }
        else if (UpdateType == "Rock Boots")
        {
            RockBoots = true;
        }
    }
    /// <summary>
    /// Clears every upgrade at once, so tuning returns to the base values on the next Update.
    /// </summary>
    public void EndUpgrade()
    {
        SpeedUp = false;
        jumpUp = false;
        SlideDash = false;
        RockBoots = false;
    }
    bool SpeedUp;
    bool SlideDash;
    public bool RockBoots;

    /// <summary>
    /// Later blocks override earlier ones. For example, with Rock Boots and Speed Up, moveSpeed is
    /// set to 200 and then 500; with Slide dash alone, maxSpeed is set to 20 and then 30.
    /// </summary>
    private void Update()
    {
        MyInput();
        Look();

        if (SlideDash == true)
        {
            slideForce = 300;
        }
        else
        {
            slideForce = 100;
        }
        if (RockBoots == true)
        {
            moveSpeed = 200;
        }
        else
        {
            moveSpeed = 300;
        }
        if (SpeedUp == true)
        {
            maxSpeed = 30;
            moveSpeed = 500;
        }
        else
        {
            maxSpeed = 20;
        }

        if (SlideDash == true)
        {
            maxSpeed = 30;
        } 
        else if (SpeedUp == false)
        {
            
            maxSpeed = 20;
        }

        if (jumpUp == true)
        {
            jumpForce = 200;
            jumpLimit = 30;
        } else
        {
            jumpForce = 100;
            jumpLimit = 20;
        }
    }
    /// <summary>
    /// The else-if keeps the same Escape press from pausing and unpausing in one frame.
    /// </summary>
    private void MyInput()
    {
        // Toggle pause when ESC key is pressed
        if (Input.GetKeyDown(KeyCode.Escape) && !paused)
        {
            // Pause the game

            paused = true;
            // Velocity is saved before freezing so that unpausing can restore the player's
            // momentum.
            rb.constraints = RigidbodyConstraints.FreezeAll;
            SaveSpeed = rb.linearVelocity;

            Handler.Pause();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && paused)
        {
            // Unpause the game
           

            paused = false;
            rb.constraints = RigidbodyConstraints.None;
            rb.linearVelocity = SaveSpeed;
            Handler.UnPause();
        }

        // Player input handling if not dead or paused
        if (!dead && !paused)
        {
            x = Input.GetAxisRaw("Horizontal");
            y = Input.GetAxisRaw("Vertical");
            jumping = Input.GetButton("Jump");
            crouching = Input.GetKey(KeyCode.LeftShift);

            // Handle crouching on key press
            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                StartCrouch();
            }

            // Handle stopping crouch on key release, also a release missed while paused
            if (Input.GetKeyUp(KeyCode.LeftShift) || (!crouching && transform.localScale.y == crouchScale.y))
            {
                StopCrouch();
            }
        }

        // Restart the scene when "R" is pressed
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Restarting works at any time, even while dead or paused.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }



    /// <summary>
    /// Halving the height and dropping the player 0.5 units keeps the feet near the ground; the
    /// slide push applies only while grounded and moving faster than 0.5.
    /// </summary>
    private void StartCrouch()
    {
        if (!dead && !paused)
        {
            transform.localScale = crouchScale;
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
            if (rb.linearVelocity.magnitude > 0.5f)
            {
                if (grounded)
                {
                    rb.AddForce(orientation.transform.forward * slideForce);
                }
            }
        }
    }

    /// <summary>
    /// This is not gated on dead or paused, so MyInput decides when it runs.
    /// </summary>
    private void StopCrouch()
    {
        transform.localScale = playerScale;
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
    }

    private void Movement()
    {
        if (!dead)
        {
            if (!paused)
            {
                // A small extra downward pull, scaled by the fixed step.
                rb.AddForce(Vector3.down * Time.deltaTime * 10);
                // Wall contacts also set grounded, so this branch drags the player down and along
                // a wall they are touching.
                if (onWall && grounded)
                {
                    Vector3 wallDownWardsVelocity = Vector3.down * WallSlide;


                    // Projecting the look direction onto the wall plane gives a direction along
                    // the wall surface.
                    Vector3 wallStickVelocity = Vector3.ProjectOnPlane(orientation.forward, wallNormalVector).normalized;

                    rb.AddForce(wallDownWardsVelocity, ForceMode.Acceleration);
                    rb.AddForce(wallStickVelocity * WallMomentom, ForceMode.Acceleration);


                }




                var vel = FindVelRelativeToLook();

                var magnitudeX = vel.x;
                var magnitudeY = vel.y;

                // Friction is applied before the input forces, using velocity measured before this
                // step's input.
                CounterMovement(x, y, vel);




                if (readyToJump && jumping)
                {
                    Jump();
                }





                // A grounded crouch gets only a downward push and returns before the input forces,
                // so the player cannot steer while sliding.
                if (crouching && grounded && readyToJump)
                {

                    rb.AddForce(Vector3.down * Time.deltaTime * 3000);
                    return;
                }
                // Input is dropped only on an axis already past maxSpeed in the same direction.
                // For example, forward speed 21 with maxSpeed 20 and y = 1 sets y to 0, but y = -1
                // still applies.
                if (x > 0 && magnitudeX > maxSpeed) x = 0;
                if (x < 0 && magnitudeX < -maxSpeed) x = 0;
                if (y > 0 && magnitudeY > maxSpeed) y = 0;
                if (y < 0 && magnitudeY < -maxSpeed) y = 0;


                // In the air, forward force is scaled by 0.8 × 0.8 = 0.64 and sideways force by
                // 1.3 × 1.3 = 1.69; on the ground, the sideways factor is 1.5 × 1.5 = 2.25.
                float multiplier = 1, multiplierV = 1;


                if (!grounded)
                {
                    multiplier = 0.8f;
                    multiplierV = 0.8f;
                }

                // Reached while crouching on the ground only during the jump cooldown; forward
                // force is then zero and sideways force is scaled by 0.75.
                if (grounded && crouching) multiplierV = 0f;



                rb.AddForce(orientation.transform.forward * y * moveSpeed * Time.deltaTime * multiplier * multiplierV);
                rb.AddForce(orientation.transform.right * x * moveSpeed * Time.deltaTime * (multiplier + .5f) * (multiplierV + .5f));

                if (x == 0 && y == 0)
                {
                    ZeroVelocityIfBelowThreshold();
                }
            }
           
        }
    }

    private void ZeroVelocityIfBelowThreshold()
    {
        if (rb.linearVelocity.magnitude < zeroMovement) rb.linearVelocity = Vector3.zero;
    }

    private void Jump()
    {


        if (!dead)
        {
            if (!paused)
            {
                if (grounded || onWall)
                {
                    if (readyToJump)
                    {
                        readyToJump = false;
                        // Forward speed relative to where the player is looking, used below to
                        // scale the forward push of a floor jump.
                        float magnitude = FindVelRelativeToLook().y;

                        var vel = rb.linearVelocity;

                        // Vertical velocity below 0.5, including falling, is zeroed so the jump
                        // starts from rest; vertical velocity at or above 0.5 is halved.
                        if (rb.linearVelocity.y < .5f)
                        {
                            rb.linearVelocity = new Vector3(vel.x, 0, vel.z);
                        }
                        else if (rb.linearVelocity.y > 0)
                        {
                            rb.linearVelocity = new Vector3(vel.x, vel.y / 2, vel.z);
                        }

                        if (onWall && grounded)
                        {
                            // A wall jump is an instant push: 3 units off the wall along its
                            // normal, 3 forward and 5 up.
                            var wallForce = wallNormalVector * 3 + orientation.forward * 3 + Vector3.up * 5;

                            rb.AddForce(orientation.transform.forward * y * jumpVelocity * Time.deltaTime);
                            rb.AddForce(wallForce, ForceMode.Impulse);

                        }
                        else
                        {
                            // For example, jumpForce 100 and forward speed 15 give 1500, which is
                            // over jumpLimit 20, so it becomes 100 × maxSpeed 20 = 2000.
                            jumpVelocity = jumpForce * magnitude;

                            if (jumpVelocity > jumpLimit)
                            {
                                jumpVelocity = jumpForce * maxSpeed;
                            }
                            // On flat ground the surface normal points up, so the total upward
                            // force is twice jumpForce.
                            rb.AddForce(Vector3.up * jumpForce * 1.5f);
                            rb.AddForce(normalVector * jumpForce * 0.5f);
                            rb.AddForce(orientation.transform.forward * y * jumpVelocity * Time.deltaTime);
                        }


                        

                        Invoke(nameof(ResetJump), jumpCooldown);
                    }
                }

            }
        }
    }

    private void ResetJump()
    {
        readyToJump = true;
    }


    float desiredX;
    private void Look()
    {
        if (!dead)
        {
            if (!paused)
            {
                // Mouse deltas are scaled by the fixed timestep, which is a constant, rather than
                // by frame time.
                float mouseX = Input.GetAxis("Mouse X") * sensitivity * Time.fixedDeltaTime * sensMultiplier;
                float mouseY = Input.GetAxis("Mouse Y") * sensitivity * Time.fixedDeltaTime * sensMultiplier;

                //Find current look rotation
                Vector3 rot = playerCam.transform.localRotation.eulerAngles;
                desiredX = rot.y + mouseX;

                //Rotate, and also make sure we dont over- or under-rotate.
                xRotation -= mouseY;
                // Pitch is clamped so the camera cannot flip past straight up or straight down.
                xRotation = Mathf.Clamp(xRotation, -90f, 90f);

                //Perform the rotations
                playerCam.transform.localRotation = Quaternion.Euler(xRotation, desiredX, 0);
                // The orientation object gets only the yaw, so the forward and right vectors used
                // for forces stay horizontal.
                orientation.transform.localRotation = Quaternion.Euler(0, desiredX, 0);
            }
        }
    }

    bool cancellingGrounded;

    private void CounterMovement(float x, float y, Vector2 mag)
    {
        if (!dead)
        {
            if (!paused)
            {
                // No friction is applied in the air or while jump is held.
                if (!grounded || jumping) return;

                //Slow down sliding
                if (crouching)
                {
                    // Sliding friction works against the whole velocity direction, and the
                    // input-axis friction below is skipped.
                    rb.AddForce(moveSpeed * Time.deltaTime * -rb.linearVelocity.normalized * slideCounterMovement);
                    return;
                }

                // Each axis is slowed when there is no input on it, or when the input opposes the
                // current motion on that axis.
                if ((Abs(mag.x) > threshold && Abs(x) < 0.05f) || (mag.x < -threshold && x > 0) || (mag.x > threshold && x < 0))
                {
                    rb.AddForce(moveSpeed * orientation.transform.right * Time.deltaTime * -mag.x * counterMovement);
                }
                if ((Abs(mag.y) > threshold && Abs(y) < 0.05f) || (mag.y < -threshold && y > 0) || (mag.y > threshold && y < 0))
                {
                    rb.AddForce(moveSpeed * orientation.transform.forward * Time.deltaTime * -mag.y * counterMovement);
                }


                // For example, velocity (18, -5, 12) has a horizontal speed of about 21.6. The
                // full 3D vector is scaled to length 20, giving about (16.2, 10.8) horizontally,
                // and the fall speed of -5 is kept.
                if (Mathf.Sqrt((Mathf.Pow(rb.linearVelocity.x, 2) + Mathf.Pow(rb.linearVelocity.z, 2))) > maxSpeed)
                {
                    float fallspeed = rb.linearVelocity.y;
                    Vector3 n = rb.linearVelocity.normalized * maxSpeed;
                    rb.linearVelocity = new Vector3(n.x, fallspeed, n.z);
                }
            }
        }
    }

    /// <summary>
    /// u is the signed angle from the look yaw to the movement heading. Forward speed is |v|·cos u
    /// and sideways speed is |v|·sin u; vertical velocity is included in |v|. For example, speed 10
    /// heading 90° while looking at 0° gives (10, 0).
    /// </summary>
    public Vector2 FindVelRelativeToLook()
    {
        float lookAngle = orientation.transform.eulerAngles.y;
        float moveAngle = Mathf.Atan2(rb.linearVelocity.x, rb.linearVelocity.z) * Mathf.Rad2Deg;

        float u = Mathf.DeltaAngle(lookAngle, moveAngle);
        float v = 90 - u;

        float magnitude = rb.linearVelocity.magnitude;
        float yMag = magnitude * Mathf.Cos(u * Mathf.Deg2Rad);
        float xMag = magnitude * Mathf.Cos(v * Mathf.Deg2Rad);

        return new Vector2(xMag, yMag);
    }

    private bool IsFloor(Vector3 v)
    {
        float angle = Vector3.Angle(Vector3.up, v);
        return angle < maxSlopeAngle;
    }
    private bool IsWall(Vector3 v)
    {
        float angleWall = Vector3.Angle(Vector3.up, v);
        return angleWall >= maxSlopeAngle && angleWall <= MaxWallAngle;
    }

    private void OnCollisionStay(Collision other)
    {
        //Make sure we are only checking for walkable layers
        int layer = other.gameObject.layer;
        // The mask is unchanged by OR-ing in this layer's bit only when the layer is already in
        // whatIsGround; otherwise the contact is ignored.
        if (whatIsGround != (whatIsGround | (1 << layer))) return;

        //Iterate through every collision in a physics update
        for (int i = 0; i < other.contactCount; i++)
        {
            Vector3 normal = other.contacts[i].normal;
            //FLOOR
            if (IsFloor(normal) || IsWall(normal))
            {
                grounded = true;
                cancellingGrounded = false;
                normalVector = normal;
                CancelInvoke(nameof(StopGrounded));

                // Each contact overwrites onWall, so in a collision with several contacts the last
                // floor or wall contact decides it.
                if (IsWall(normal))
                {
                     wallNormalVector= normal;

                    if (Mathf.Abs(x) > 0.1f || Mathf.Abs(y) > 0.1f)
                    {
                        grounded = true;
                        cancellingGrounded = false;
                        normalVector = normal;
                        CancelInvoke(nameof(StopGrounded));
                    }
                    onWall = true;
                } 
                else
                {
                    onWall = false;
                }               

            }
        }

        //Invoke ground/wall cancel, since we can't check normals with CollisionExit
        float delay = 3f;
        // StopGrounded is scheduled three frame-times ahead; every floor or wall contact cancels
        // it and clears the flag so it is scheduled again. When contacts stop, it fires and clears
        // both grounded and onWall.
        if (!cancellingGrounded)
        {
            cancellingGrounded = true;
            Invoke(nameof(StopGrounded), Time.deltaTime * delay);
        }


    }

    private void StopGrounded()
    {
        grounded = false;
        onWall = false;
    }

    /// <summary>
    /// The score is round(distance × 0.1 × t) with t = distance / Timer / 25, and t is replaced by
    /// 1 when it is zero or negative. For example, 500 units in 40 seconds gives t = 0.5 and a
    /// score of 25. TextHandler.dead receives the high score before this update.
    /// </summary>
    public void Death()
    {

        Handler.dead(distance, Timer, HighScore);

            float t = distance / Timer / 25;

            if (t <= 0)
            {
                t = 1;
            }

            float Score = (float)Math.Round(distance * .1 * t);
             if (HighScore < Score)
        {
            HighScore = Score;
        }
                
        // The stored high score is rewritten even when it is unchanged; setting dead then stops
        // input, movement and HUD updates.
        save.save(HighScore);
        
        dead = true;
    }

    public void CountRoom()
    {
        // The count is shown in the HUD by FixedUpdate.
        RoomCount += 1;
    }
}
