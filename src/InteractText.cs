using UnityEngine;

/// <summary>
/// The text shown while the player looks at an interactable object.
/// </summary>
public class InteractText : MonoBehaviour 
{
	public string interactText;			// Shown on hover, set by the object's own script or the scene
}
