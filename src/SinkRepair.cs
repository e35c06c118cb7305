using UnityEngine;

public class SinkRepair : MonoBehaviour 
{
	public int cost;						// The cost to repair the sink
	public int costIncrease;				// To increase the sink repair cost by this amount

	public AudioClip repair;				// Repairing sound

	private States states;					// For referencing other scripts

	void Start()
	{
		states = GameObject.Find ("Player").GetComponent<States> ();
	}

	void Update()
	{
		// Rebuilt every frame so the hover text follows cost after each repair.
		GetComponent<InteractText> ().interactText = "Repair sink : $" + cost; // To allow the player to hover over the sink and see how much it costs to repair
	}

	void Use () // Since the sink can be repaired by the player
	{
		if(states.playerMoney >= cost)
		{
			states.playerMoney -= cost; // Pay for the repairs
			states.dailyWater = states.dailyWater + 1; // Replenish the water each time the sink is repaired
			cost = cost + costIncrease; // Increase the sink cost
			AudioSource.PlayClipAtPoint(repair, transform.position); // Play the repair sound
		}
	}
}
