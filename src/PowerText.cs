using TMPro;
using UnityEngine;

public class PowerText : MonoBehaviour //when power

{
    private PlayerMovement Movement; 
    private float Timer;
    [SerializeField] private TextMeshProUGUI ThisText;

    void Start()
    {
        Movement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts only while this label is active. The text clears after 3 s, and the upgrades end
        // after 10 s.
        Timer += Time.deltaTime;
        if (Timer > 3)
        {
            ThisText.text = "";
        }

        if (Timer > 10)
        {
            Movement.EndUpgrade();
            // Reset before hiding so the next activation by Power starts from zero.
            Timer = 0;
            gameObject.SetActive(false); //hides the power text after a time frame
        }
    }
}
