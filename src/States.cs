using UnityEngine;

/// <summary>
/// Shared player state; other scripts find it on the "Player" object and set these flags instead of
/// touching the components directly.
/// </summary>
public class States : MonoBehaviour 
{
	public bool pauseFlag;					// Not in use
	public bool cursorFlag = true;			// For toggling the cursor
	public bool controllerFlag = true;		// For toggling character control
	public bool mouselookFlag = true;		// For toggling mouse look
	public bool selling;					// Notes that the player is selling an item
	public int tableMoney;					// How much money is on the table, set by the selling function
		
	public int playerMoney;					// Player's money
	public bool medicated;					// Whether the player has taken their medication that day, currently not in use
	public int water = 1;					// Amount of water the player has
	public int pills;						// Amount of medicine the player has
	public int missedPills;					// How many pills were missed
	public int dailyWater;					// For refilling the player's water daily
	public int tankWater;					// For refilling the tank's water daily
	public int sleepCount;					// For checking if this is day one or two
	public int plantWaterCount;				// For checking if the plant was watered that day

	private Component[] mouseLook;     		// To allow enabling/disabling mouse-look and associated scripts from other scripts
	private CharacterController characterController; // To allow enabling/disabling the player movement from other scripts
	private FPSInputController inputController; // To allow enabling/disabling the player movement from other scripts
	private CharacterMotor characterMotor;		// To allow enabling/disabling the player movement from other scripts

	void Start () 
	{
		// Get all the mouse-look scripts attached to the player
		mouseLook = gameObject.GetComponentsInChildren<MouseLook>();
		// Get all the movement scripts attached to the player
		characterController = gameObject.GetComponent<CharacterController>();
		inputController = gameObject.GetComponent<FPSInputController>();
		characterMotor = gameObject.GetComponent<CharacterMotor>();
	}

	void Update()
	{
		// All three are reapplied every frame, so the flags win over anything that enables these
		// components elsewhere.
		CursorLock ();
		ControllerLock ();
		MouselookLock ();
	}

	void CursorLock()
	{
		// pauseFlag overrides every other flag: when true, cursor, movement and mouse look are all
		// released.
		if (cursorFlag == true && pauseFlag == false) 
		{
			Screen.lockCursor = true;
		} 
		else 
		{
			Screen.lockCursor = false;
		}
	}

	void ControllerLock()
	{
		if (controllerFlag == true && pauseFlag == false)
		{
			// All three movement components must be on the Player object; a missing one makes this
			// throw every frame.
			characterController.enabled = true;
			inputController.enabled = true;
			characterMotor.enabled = true;
		}
		else
		{
			characterController.enabled = false;
			inputController.enabled = false;
			characterMotor.enabled = false;
		}
	}
	void MouselookLock()
	{
		if (mouselookFlag == true && pauseFlag == false) 
		{
			foreach(MouseLook ml in mouseLook) // There are two mouse-look scripts in the player object, so we'll toggle both at the same time
				ml.enabled = true;
		} 
		else 
		{
			foreach(MouseLook ml in mouseLook) // There are two mouse-look scripts in the player object, so we'll toggle both at the same time
				ml.enabled = false;
		}
	}
}
