using UnityEngine;

public class GivePower : MonoBehaviour
{

    GameObject Player;
    Power power;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        power = Player.GetComponent<Power>();

        }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires on any collider entering, with no name or tag check. Deactivating afterwards stops it
    /// firing twice.
    /// </summary>
    private void OnTriggerEnter(Collider other) //when a collision is detected
    {
        power.GetPower(); //runs the getpower script on the power script
        gameObject.SetActive(false); //removes itself of the game view

    }
}
