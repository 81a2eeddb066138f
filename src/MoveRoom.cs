using UnityEngine;

public class MoveRoom : MonoBehaviour     //move the room out of the way as the spawner approches
{

    GameObject Spawner; //seting reference
    RoomSpawn roomSpawn;

    GameObject Wall; //seting reference
    Wall wallScript;

    GameObject Player;
    PlayerMovement PlayerMove;

    private bool HasPassed;

    private void Awake()
    {
        // All three objects are found by name in Awake, so they must exist whenever a room is
        // instantiated.
        Spawner = GameObject.Find("Spawner");
        roomSpawn = Spawner.GetComponent<RoomSpawn>();

        Wall = GameObject.Find("Wall");
        wallScript = Wall.GetComponent<Wall>();

        Player = GameObject.Find("Player");
        PlayerMove = Player.GetComponent<PlayerMovement>();
    }

    void Start()
    {
    }
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other) //when a collision is detected
    {
        if (HasPassed == false) //run if the player hasn't passed this point
        {
            if (other.gameObject.name == "Player") //is the player
            {
                // The spawner moves 40 forward before SpawnRoom, because SpawnRoom places the new
                // room at the spawner's position.
                Spawner.transform.position += new Vector3(0, 0, 40); //moves the habitable area forward
                roomSpawn.SpawnRoom(); //increases the number of rooms

                // Wall.FollowPlayer and CountRoom run once per room, on the player's first entry.
                wallScript.FollowPlayer(); //moves the wall as the player passes a point
                PlayerMove.CountRoom(); //adds a room to the distance count to store in a variable

                // Marks this room as counted so re-entering the trigger changes nothing.
                HasPassed = true;
            }
        }
        
    }

}
