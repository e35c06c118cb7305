using UnityEngine;

/// <summary>
/// Money object that is only visible and usable while States.tableMoney is positive.
/// </summary>
public class TableMoney : MonoBehaviour 
{
	private States states;					// For referencing other scripts

	public AudioClip pickup;				// Sound to play when picking up the money from the table
	
	void Start () 
	{
		states = GameObject.Find ("Player").GetComponent<States> ();
	}

	// When the player sells something, set the "tableMoney" variable and thus enable the object to be seen and interacted with
	void Update () 
	{
		if(states.tableMoney > 0)
		{
			renderer.enabled = true;
			// The tag is switched along with visibility so the hidden object cannot be interacted
			// with.
			transform.tag = "Interactable";
		}
		else
		{
			renderer.enabled = false;
			transform.tag = "Untagged";
		}
	}

	void Use () // If the interactive object is used
	{
		AudioSource.PlayClipAtPoint(pickup, transform.position);
		states.playerMoney = states.playerMoney + states.tableMoney;
		// Zeroing here hides the object and drops its tag on the next Update.
		states.tableMoney = 0;
	}
}
