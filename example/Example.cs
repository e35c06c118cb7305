/*
 * Builds a fixed scene through the engine API, then drives it from text commands read line by line
 * until input ends or Application.Quit sets Engine.quit, printing the scene's state after each
 * one. Command advances whole frames, and Show and look find objects by the names given in Build.
 * The played-clip list is emptied at the start of each command, so each printout lists only that
 * command's clips.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds the scene in code and runs frames, with the player's mouse given as
/// commands on standard input (wait S, click X Y, look NAME); the screen is printed after each.
/// </summary>
public static class Example
{
	static void Main ()
	{
		Build ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
		{
			Command (line);
			Show ();
		}
	}

	public static void Build () // The scene, with the values Unity's inspector would hold
	{
		// Load empties the static scene and coroutine list, so Build can run again, as each test
		// does, without old objects staying findable.
		Engine.Load ();
		// Frame calls Start, Update and OnGUI in scene order, then component order, so the order
		// of objects and components here is the order scripts run in.
		GameObject player = new GameObject ("Player");
		States states = player.AddComponent<States> ();
		states.cursorFlag = false;				// Free while the menu shows
		states.controllerFlag = false;
		states.mouselookFlag = false;
		states.playerMoney = 12;
		states.pills = 3;
		states.tableMoney = 5;
		player.AddComponent<CharacterController> ();
		player.AddComponent<FPSInputController> ();
		player.AddComponent<CharacterMotor> ();
		player.AddComponent<MouseLook> ();

		GameObject camera = new GameObject ("Main Camera");
		// This parent link is what lets GetComponentsInChildren on the player include the camera's
		// MouseLook; the position below is absolute, not relative to the player.
		camera.transform.parent = player.transform;
		// Rays from 1.6 above the player miss its CharacterController, whose collider is a sphere
		// of radius 0.5 round the player.
		camera.transform.position = new Vector3 (0, 1.6f, 0);
		camera.transform.forward = new Vector3 (-1, 0, -1);	// Away from the sink and the money
		camera.AddComponent<MouseLook> ();
		camera.AddComponent<Interact> ();

		new GameObject ("StartCamera");
		new GameObject ("Title").AddComponent<Text> ();
		GameObject overlay = new GameObject ("Overlay");
		overlay.AddComponent<Text> ();
		overlay.AddComponent<TextOverlay> ();

		GameObject lamp = new GameObject ("Lamp");
		lightFlickering flickering = lamp.AddComponent<lightFlickering> ();
		flickering.flickerLight = lamp.AddComponent<Light> ();
		flickering.lowerstIntensity = 0.5f;
		flickering.highestIntensity = 1;
		flickering.flickerRate = 0.1f;

		GameObject fader = new GameObject ("Fader");
		fader.AddComponent<Image> ();
		SceneFader sceneFader = fader.AddComponent<SceneFader> ();
		sceneFader.state = "Start";
		sceneFader.fadeSpeed = 1.5f;
		sceneFader.letterTime = 0.1f;
		sceneFader.textStyle = new GUIStyle ();
		sceneFader.whomStyle = new GUIStyle ();

		GameObject sink = new GameObject ("Sink");
		sink.transform.position = new Vector3 (0, 1.6f, 2);
		sink.tag = "Interactable";
		SinkRepair sinkRepair = sink.AddComponent<SinkRepair> ();
		sinkRepair.cost = 5;
		sinkRepair.costIncrease = 2;
		sinkRepair.repair = new AudioClip { name = "repair" };
		sink.AddComponent<InteractText> ();
		sink.AddComponent<Collider> ();

		GameObject money = new GameObject ("Money");
		money.transform.position = new Vector3 (2, 1.6f, 0);
		money.AddComponent<TableMoney> ().pickup = new AudioClip { name = "pickup" };
		money.AddComponent<Renderer> ();
		money.AddComponent<Collider> ();
		money.AddComponent<InteractText> ().interactText = "Take the money";
	}

	public static void Command (string line) // wait S, click X Y (that frame and one more), look NAME (and a frame)
	{
		string[] words = line.Split (' ');
		Engine.played.Clear ();
		if (words[0] == "wait")
		{
			// Seconds become whole 1/60 s frames: wait 1.05 runs 63 frames, wait 0.1 runs 6.
			for (int i = 0; i < Math.Round (float.Parse (words[1]) / Time.deltaTime); i++)
				Engine.Frame ();
		}
		else if (words[0] == "click")
		{
			Engine.Click (float.Parse (words[1]), float.Parse (words[2]));
			// The first frame sees the click and then clears it, so the second frame draws the GUI
			// as it stands after the click.
			Engine.Frame ();
			Engine.Frame ();
		}
		else if (words[0] == "look")
		{
			Transform camera = GameObject.Find ("Main Camera").transform;
			// Raycast divides by the direction's length, so this vector needn't be unit: from (0,
			// 1.6, 0) the sink gives (0, 0, 2), 2 away and within Interact's reach of 3.
			camera.forward = GameObject.Find (words[1]).transform.position - camera.position;
			Engine.Frame ();
		}
	}

	static void Show ()
	{
		GameObject player = GameObject.Find ("Player");
		Color c = GameObject.Find ("Fader").GetComponent<Image> ().color;
		Console.WriteLine ("title: " + GameObject.Find ("Title").GetComponent<Text> ().text);
		Console.WriteLine ("fader: {0:0.00} {1:0.00} {2:0.00} {3:0.00}", c.r, c.g, c.b, c.a);
		// One label can be drawn several times a frame, as the outlined credits are, so repeats
		// are dropped.
		Console.WriteLine ("gui: " + string.Join (" | ", Engine.drawn.Select (d => d.text).Distinct ()));
		Console.WriteLine (GameObject.Find ("Overlay").GetComponent<Text> ().text);
		Console.WriteLine ("cursor locked: " + Screen.lockCursor + ", movement: " + player.GetComponent<CharacterMotor> ().enabled + ", mouse look: " + player.GetComponent<MouseLook> ().enabled + ", start camera: " + (GameObject.Find ("StartCamera") != null));
		Console.WriteLine ("lamp: " + GameObject.Find ("Lamp").GetComponent<Light> ().intensity.ToString ("0.00") + ", money shown: " + GameObject.Find ("Money").GetComponent<Renderer> ().enabled + ", clips: " + string.Join (" ", Engine.played));
		Console.WriteLine ();
	}
}
