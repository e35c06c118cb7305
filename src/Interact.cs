using UnityEngine;

/// <summary>
/// On the player's camera: shows the hover text of the "Interactable" object in front of it, and sends
/// it "Use" on a left click.
/// </summary>
public class Interact : MonoBehaviour 
{
	public float reach = 3;					// How far the player can reach

	private InteractText target;			// The interactable object looked at, if any

	void Update () 
	{
		RaycastHit hit;
		target = null;
		if (Physics.Raycast (transform.position, transform.forward, out hit, reach) && hit.transform.tag == "Interactable")
		{
			target = hit.transform.GetComponent<InteractText> ();
			if (Input.GetMouseButtonDown (0))
			{
				hit.transform.gameObject.SendMessage ("Use"); // Use the object, e.g. repair the sink
			}
		}
	}

	void OnGUI ()
	{
		if (target != null)
		{
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 20), target.interactText); // Just below the centre
		}
	}
}
