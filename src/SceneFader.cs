using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Drives the black/white screen fader, the typed title and the start menu and credits drawn with
/// the immediate-mode GUI.
/// </summary>
public class SceneFader : MonoBehaviour {

	public float fadeSpeed = 1.5f;          // Speed that the screen fades to and from black.
	/// <summary>
	/// Only "Start", "Whom" and "Done" are handled in OnGUI; any other value is reset to "Start" on
	/// the next GUI pass.
	/// </summary>
	public string state = "Done";			// initial state of the game
	public GUIStyle textStyle;				// GUIStyle for in-game text
	public GUIStyle whomStyle;				// Different GUIStyle for the text box
	private States states;					// for referencing other scripts
	public Texture2D white;					// Texture for the mouse cursor
	public Font font;						// The font for the game (use a pixel font)
	public float letterTime;				// Time between letters for in game text

	private Text title;						// This for for the test box
	private Image fader;					// This is for the image that fades out in black
	private bool fadeCheck;					// This is a check if we have started the fade (to prevent rapid fading)

	void Start () 
	{
		fadeCheck = true;
		
		// Needs a scene object named "Player" carrying States, and one named "Title" with a Text;
		// Find returns null otherwise and the lookups throw.
		states = GameObject.Find ("Player").GetComponent<States>();

		GUI.depth = -100;

		fader = GetComponent<Image> ();

		title = GameObject.Find ("Title").GetComponent<Text> ();
		
		// Starts fully black so FadeToClear has something to fade from.
		fader.color = Color.black;
		StartCoroutine( "FadeToClear" );
		// Only Intro2 is started here; Intro types the same line after a 5 second wait instead of
		// 1.
		StartCoroutine("Intro2");

	}
	
	public IEnumerator Intro() // Title: day 1 - details
	{
		yield return new WaitForSeconds( 5f );
		
		title.text += "G";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "o";
		yield return new WaitForSeconds( letterTime );
		
		title.text += " t";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "o";
		yield return new WaitForSeconds( letterTime );
		
		title.text += " s";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "l";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "e";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "e";
		yield return new WaitForSeconds( letterTime );
		
		title.text += "p";
		yield return new WaitForSeconds( letterTime );
		
		title.text += ".";
		// The final pause is twice the letter gap so the full line stays readable before it is
		// cleared.
		yield return new WaitForSeconds( letterTime * 2 );
	
		// Clearing only works because the text was appended to; anything already in the Text
		// before the typing is wiped too.
		title.text = string.Empty; // Clear the text box

		yield return null;
	}

	/// <summary>
	/// With letterTime at 0.1, the ten steps take about 1 + 9 * 0.1 + 0.2 = 2.1 seconds before the
	/// text clears.
	/// </summary>
	public IEnumerator Intro2() // Title: day 1 - details
	{
		yield return new WaitForSeconds(1f);
		
		title.text += "G";
		yield return new WaitForSeconds( letterTime );

		title.text += "o";
		yield return new WaitForSeconds( letterTime );

		title.text += " t";
		yield return new WaitForSeconds( letterTime );

		title.text += "o";
		yield return new WaitForSeconds( letterTime );

		title.text += " s";
		yield return new WaitForSeconds( letterTime );

		title.text += "l";
		yield return new WaitForSeconds( letterTime );

		title.text += "e";
		yield return new WaitForSeconds( letterTime );

		title.text += "e";
		yield return new WaitForSeconds( letterTime );

		title.text += "p";
		yield return new WaitForSeconds( letterTime );

		title.text += ".";
		yield return new WaitForSeconds( letterTime * 2 );

		title.text = string.Empty; // Clear the text box

		yield return null;
	}
	
	public IEnumerator FadeToClear () // Fade from black
	{
		// Lerp by fadeSpeed * deltaTime moves a fraction of the remaining gap each frame, so alpha
		// only approaches zero; the 0.1 cutoff ends the loop and the colour is then snapped to
		// clear.
		while( fader.color.a > 0.1f && fadeCheck ) // While the opacity is greater than 10%
		{
			fader.color = Color.Lerp (fader.color, Color.clear, fadeSpeed * Time.deltaTime);
			yield return null;
		}
		
		fader.color = Color.clear; // Set the color to clear
		yield return null;
	}
	
	public IEnumerator FadeToBlack () // Fade to black
	{
		fadeCheck = false; // Start the check
		yield return null; // Give a running FadeToClear a frame to see the check and stop
		fadeCheck = true; // End the check to prevent a loop
		
		while( fader.color.a < 0.9f && fadeCheck ) // While the opacity is less than 90%
		{
			fader.color = Color.Lerp (fader.color, Color.black, fadeSpeed * Time.deltaTime);
			yield return null;
		}
		
		fader.color = Color.black; // Fade to black
		yield return null;
	}

	public IEnumerator FadeToWhite () // Fade out to white, used when the character falls asleep
	{
		fader.color = Color.clear; // Start fade-in clear
		
		// The 0.03 rate makes this far slower than the other fades; at 60 fps each frame closes
		// about 0.05% of the gap, so reaching 97% takes minutes.
		while( fader.color.a < 0.97f ) // While the opacity below 97%
		{
			fader.color = Color.Lerp (fader.color, Color.white, 0.03f * Time.deltaTime); // Slower fade-out to white scren
			yield return null;
		}
		
		fader.color = Color.white; // Since the player is about to sleep, set the screen to white
		yield return null;
	}

	void OnGUI ()
	{

		// GUI.skin is only valid inside OnGUI, so the font is set here every pass.
		GUI.skin.font = font;

		if(state == "Start") // Main menu
		{

			if (GUI.Button(new Rect(50, 50, 150, 50), "Enter", textStyle)) 
			{
				state = "Done"; // Mark that the game has started
				// Find only returns active objects; if "StartCamera" is already inactive this
				// returns null and throws.
				GameObject.Find("StartCamera").SetActive(false); // Deactivate the start camera and continue with the game
				states.cursorFlag = true;
				states.controllerFlag = true;
				states.mouselookFlag = true;
			}
			if (GUI.Button(new Rect(50, 125, 150, 50), "Exit", textStyle))
			{
				Application.Quit(); // Quit the game
			}
			if (GUI.Button(new Rect(50, 200, 150, 50), "Whom", textStyle))
			{
				state = "Whom"; // Goes to the I made this state
			}
		}
		else if(state == "Whom") // Credits, mark whom made this game
		{
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 80, 200, 20), "Tech", whomStyle, Color.black, Color.white); // Text shadowing
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 60, 200, 20), "@techcredit", whomStyle, Color.black, Color.white); // Text shadowing
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 20, 200, 20), "Art", whomStyle, Color.black, Color.white); // Text shadowing
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 0, 200, 20), "@artcredit", whomStyle, Color.black, Color.white); // Text shadowing
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 40, 200, 20), "Poetry", whomStyle, Color.black, Color.white); // Text shadowing
			DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 60, 200, 20), "@poetrycredit", whomStyle, Color.black, Color.white); // Text shadowing

			if (GUI.Button(new Rect(Screen.width / 2 - 25, Screen.height / 2 + 100, 50, 25), "Back")) { // Goes back to the main menu
				state = "Start";
			}
		}
		else if(state == "Done") // Once "Enter" is pressed, we are done
		{
			// Do nothing
		}
		else // A fall back state, in case we created a typo above and accidentally used a state that doesn't have a proper menu
		{
			state = "Start";
		}

	}

	/// <summary>
	/// Draws the text four times in the outline colour offset by one pixel left, right, up and
	/// down, then once in the fill colour at the original spot.
	/// </summary>
	void DrawOutline(Rect location, string text, GUIStyle style, Color outColour, Color inColour) // For the credits, text shadowing
	{
		// GUIStyle is a class, so the colour changes stay on the caller's style after return.
		style.normal.textColor = outColour; // Create the outline
		
		location.x -= 1; // 1 to the left
		GUI.Label(location, text, style);
		location.x += 2; // 1 to the right
		GUI.Label(location, text, style);
		location.x -= 1; // go back to the centre
		location.y -= 1; // 1 above
		GUI.Label(location, text, style);
		location.y += 2; // 1 below
		GUI.Label(location, text, style);
		
		location.y -= 1; // centre the text again
		style.normal.textColor = inColour; // Draw everything else
		GUI.Label(location, text, style);
	}

}
