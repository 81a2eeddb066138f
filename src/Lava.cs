/*
 * Kills the player on contact unless Rock Boots is active: Start caches PlayerMovement from the
 * object named Player, and collisions with that object call Death.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{

    GameObject Player;
    PlayerMovement PlayerMove;

    void Start()
    {
        Player = GameObject.Find("Player");
        PlayerMove = Player.GetComponent<PlayerMovement>();
    }

    private void OnCollisionEnter(Collision collision) //on a collision
    {
        if (collision.gameObject.name == "Player")
        {
            if (PlayerMove.RockBoots == false)
            {
                PlayerMove.Death(); //run player death function
            }

        }
    }
}
