/*
 * Each frame, keeps this object at the assigned Player's position raised 0.53 units on the y axis.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] private GameObject Player;
    private Vector3 offset = new Vector3(0, 0.53f, 0);

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Player.transform.position + offset;
    }
}
