using TMPro;
using UnityEngine;

public class Power : MonoBehaviour //run this to get power
{
    private PlayerMovement Movement;
    [SerializeField] private TextMeshProUGUI UpgradeText;
    private string Text;
    void Start()
    {
        // Requires PlayerMovement on the same object.
        Movement = gameObject.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetPower() //Runs this function to get a random power
    {
        // Integer Range excludes the max, so this yields 1 to 4, one per power.
        int RandomNumber = UnityEngine.Random.Range(1, 5);

        if (RandomNumber == 1)
        {
             Text = ("Speed Up"); //Text of power used later
        } else if (RandomNumber == 2)
        {
             Text = ("Jump Up");
        }
        else if (RandomNumber == 3)
        {
            Text = ("Slide dash");
        }
        else if (RandomNumber == 4)
        {
            Text = ("Rock Boots");
        }

        // These strings must match the ones PlayerMovement.upgrade compares against exactly.
        Movement.upgrade(Text); //runs this function from the player movment code with a string perameter

        UpgradeText.text = Text; //set this text to the update power text scrip all in script that runs it
        UpgradeText.gameObject.SetActive(true); //resets the gameobject if it is turned off
    }
}
