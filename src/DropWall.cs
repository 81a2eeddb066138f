using UnityEngine;

public class DropWall : MonoBehaviour
{

    /// <summary>
    /// Set on the first player entry so the wall drops only once per trigger.
    /// </summary>
    private bool HasPassed; //holds weter the player has passed through the collider
    private GameObject wall; //reference for the wall

    void Start()
    {
        // Looks up the object by name, so an object named "Wall" must exist at Start.
        wall = GameObject.Find("Wall");
    }

    void Update()
    {
        
    }


    private void OnTriggerEnter(Collider other) //runs when enterd a trigger
    {
        if(HasPassed == false)
        {
            // Other colliders are ignored and do not use up the single drop.
            if (other.gameObject.name == "Player") //checks if the players is the one that triggerd it
            {
                wall.transform.position += new Vector3(0, -10, 0); //moves the wall down by 10 units
                HasPassed = true; //stop repeated actions of dropping the wall
            }
        }
        
    }
}
