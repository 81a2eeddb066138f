using UnityEngine;

public class HideOnStart : MonoBehaviour
{

    private void Awake()
    {
        // Runs in Awake, so the object stays hidden until something calls SetActive(true).
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
