using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns rooms at its own position and keeps at most maxObjects spawned objects, destroying the
/// oldest first.
/// </summary>
public class RoomSpawn : MonoBehaviour
{
    int RoomCount;     //get holding the room count
    /// <summary>
    /// Index-based rules below treat entries 5 and 7 to 10 specially, so the order of prefabs
    /// matters.
    /// </summary>
    public GameObject[] StartSet= new GameObject[11];      //paassed in set [rooms]
    public GameObject[] HardSet= new GameObject[11];
    private bool EasyMode = true;

    GameObject[] CurrentSet;
    

    /// <summary>
    /// The first power-up comes at room count 15, then every 10 rooms after: 25, 35 and so on.
    /// </summary>
    float upgrade = 15;
    public GameObject PowerUp;

    List<GameObject> spawnedObjects = new List<GameObject>();
    int maxObjects = 5;

    private bool HardMode;

    void Start()
    {
        RoomCount = 0;

    }

    void Update()
    {

        // CurrentSet is only filled here, so SpawnRoom needs at least one Update to have run.
        if (EasyMode == true)
        {
            CurrentSet = StartSet;

        }
        // Once HardMode is set it is never cleared, so HardSet stays.
        if (HardMode== true)
        {
            CurrentSet = HardSet;
        }
    }

    public void SpawnRoom() //runs when entered
    {
        if (RoomCount == Mathf.Round(upgrade))
        {
            upgrade += 10;
            

            // Counting the power-up as a room keeps the next call out of this branch.
            RoomCount++; //adds a room to the count so it doesn't spawn another powerup in the next frame when a collision is detected

            GameObject newObject = Instantiate(PowerUp, transform.position, Quaternion.identity);
            spawnedObjects.Add(newObject);

            // The power-up uses a room slot, so the next room lands 40 further on.
            transform.position += new Vector3(0, 0, 40);

            // Power-ups count toward the five-object limit and can evict a room.
            if (spawnedObjects.Count > maxObjects)
            {
                DestroyOldestObject();
            }
        } else
        {
            if (CurrentSet.Length > 0)  //finds array index count
            {
                RoomCount++; //adds to the room count
                // From the 30th room onward only HardSet is used.
                if(RoomCount >= 30)
                {
                    EasyMode = false;
                    HardMode = true;
                    CurrentSet = HardSet;
                }

                int RandomNumber = Random.Range(0, CurrentSet.Length); //gets a random room from the current set

                // In easy mode before room 10, index 9 is rerolled. With 11 entries the reroll
                // gives 0 to 8.
                if (RandomNumber == 9)
                {
                    if (RoomCount < 10)
                    {
                        if (EasyMode == true)
                        {
                            RandomNumber = Random.Range(0, CurrentSet.Length - 2);
                        }
                    }
                }

                // In easy mode before room 20, index 10 is rerolled from 0 to 9, so index 9 can
                // still come up here.
                if (RandomNumber == 10)
                {
                    if (RoomCount < 20)
                    {
                        if (EasyMode == true)
                        {
                            RandomNumber = Random.Range(0, CurrentSet.Length - 1);
                        }
                    }
                }


                GameObject newObject = Instantiate(CurrentSet[RandomNumber], transform.position, Quaternion.identity);
                spawnedObjects.Add(newObject);

                if (spawnedObjects.Count > maxObjects)
                {
                    DestroyOldestObject();
                }

                // These rooms move the next spawn point 10 down and 40 ahead, on top of the 40
                // that MoveRoom applies before each call.
                if (RandomNumber == 7 || ((RandomNumber == 8 && EasyMode == true) || (RandomNumber == 9 && HardMode == true))) //findes a random room and spaws it in the next valid room position depending on which rooms are common holes
                {
                    transform.position += new Vector3(0, -10, 40);
                }
                else if ((RandomNumber == 10 && EasyMode == true) || (RandomNumber == 10 && HardMode == true) || (RandomNumber == 5 && HardMode == true))
                {
                    // These rooms add another 40 of spacing. All other rooms rely on MoveRoom's 40
                    // alone.
                    transform.position += new Vector3(0, 0, 40);
                }
            }
            
            else
            {
                Debug.LogError("No prefabs assigned to the array.");
            }
        }
    }

    /// <summary>
    /// Index 0 is always the oldest, because spawns are appended at the end.
    /// </summary>
    void DestroyOldestObject()
    {
        if (spawnedObjects.Count > 0)
        {
            Destroy(spawnedObjects[0]);
            spawnedObjects.RemoveAt(0);
        }
    }
}
