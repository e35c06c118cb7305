/*
 * Checks the scene frame by frame through Example's Build and Command, reading results from
 * Engine's static lists and from objects found by name. xUnit builds a new instance for each test,
 * so the constructor's Build gives each test a fresh scene with the player's flags off, 12 money
 * and the menu showing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/jobs.md, then the rules they rest on, all through the example's scene
/// and commands. The engine stand-in is static, so they run one after another in this one class.
/// </summary>
public class JobTests
{
	SceneFader fader;
	States states;

	public JobTests ()
	{
		Example.Build ();
		fader = GameObject.Find ("Fader").GetComponent<SceneFader> ();
		states = GameObject.Find ("Player").GetComponent<States> ();
	}

	static string Title => GameObject.Find ("Title").GetComponent<Text> ().text;
	static Color FaderColour => GameObject.Find ("Fader").GetComponent<Image> ().color;
	/// <summary>
	/// Unlike Show, this keeps duplicates, so asserts on it check exact draw order and count.
	/// </summary>
	static string[] Drawn => Engine.drawn.Select (d => d.text).ToArray ();

	[Fact]
	public void TitleFadesInAndTypesItself ()
	{
		// At 63 frames the title is expected to have its first letter while the fader is still
		// partly opaque, to reach all 12 characters of the full text with the fader clear by 2 s,
		// and to be empty 0.2 s later.
		Example.Command ("wait 1.05");
		Assert.Equal ("G", Title);
		Assert.True (FaderColour.a > 0.1f);
		Example.Command ("wait 0.45");
		Assert.Equal ("Go to s", Title);
		Example.Command ("wait 0.5");
		Assert.Equal ("Go to sleep.", Title);
		Assert.Equal (Color.clear, FaderColour);
		Example.Command ("wait 0.2");
		Assert.Equal ("", Title);
	}

	[Fact]
	public void EnterStartsTheGame ()
	{
		Example.Command ("wait 0.1");
		Assert.Equal (new[] { "Enter", "Exit", "Whom" }, Drawn);
		// The cursor is still unlocked, so Click keeps (100, 75) instead of moving it to the
		// screen centre, and the point falls on Enter.
		Example.Command ("click 100 75");
		Assert.Equal ("Done", fader.state);
		// Find returns null for inactive objects as well as missing ones.
		Assert.Null (GameObject.Find ("StartCamera"));
		Assert.True (states.cursorFlag && states.controllerFlag && states.mouselookFlag);
		Assert.Empty (Drawn);
	}

	[Fact]
	public void ExitEndsTheRun ()
	{
		Example.Command ("click 100 150");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CreditsAreOutlinedAndBackReturnsToTheMenu ()
	{
		Example.Command ("click 100 225");
		Assert.Equal ("Whom", fader.state);
		Assert.Equal (new[] { "Tech", "@techcredit", "Art", "@artcredit", "Poetry", "@poetrycredit", "Back" }, Drawn.Distinct ());
		var tech = Engine.drawn.Where (d => d.text == "Tech").ToArray ();
		// Each credit is outlined: four black copies offset by one pixel left, right, up and down
		// from (412, 304), then the white text on top.
		Assert.Equal (new[] { 411f, 413, 412, 412, 412 }, tech.Select (d => d.rect.x));
		Assert.Equal (new[] { 304f, 304, 303, 305, 304 }, tech.Select (d => d.rect.y));
		Assert.Equal (new[] { Color.black, Color.black, Color.black, Color.black, Color.white }, tech.Select (d => d.colour));
		Example.Command ("click 512 496");
		Assert.Equal ("Start", fader.state);
		Assert.Contains ("Enter", Drawn);
	}

	[Fact]
	public void UnknownStateTurnsIntoStart ()
	{
		fader.state = "Credits";
		Engine.Frame ();
		Assert.Equal ("Start", fader.state);
	}

	[Fact]
	public void FadesAndIntroStartedByName ()
	{
		Example.Command ("wait 0.5");
		// StartCoroutine runs the method to its first yield at once and queues the rest, so both
		// fades run in the same frames.
		fader.StartCoroutine ("FadeToBlack");	// While FadeToClear still runs
		Example.Command ("wait 2");
		Assert.Equal (Color.black, FaderColour);
		fader.StartCoroutine ("FadeToWhite");
		fader.StartCoroutine ("Intro");
		// Intro's first letter is expected after frame 294 (4.9 s) and by frame 303 (5.05 s) from
		// its start.
		Example.Command ("wait 4.9");
		Assert.Equal ("", Title);
		Example.Command ("wait 0.15");
		Assert.Equal ("G", Title);
		Example.Command ("wait 100");
		Assert.NotEqual (Color.white, FaderColour);
		Example.Command ("wait 20");
		Assert.Equal (Color.white, FaderColour);
	}

	static bool[] Locks ()
	{
		GameObject player = GameObject.Find ("Player");
		// Six entries: the cursor lock, the player's three movement components, then the MouseLook
		// on the player and, through the camera's parent link, on the camera, in scene order.
		return new[] { Screen.lockCursor, player.GetComponent<CharacterController> ().enabled, player.GetComponent<FPSInputController> ().enabled, player.GetComponent<CharacterMotor> ().enabled }
			.Concat (player.GetComponentsInChildren<MouseLook> ().Select (m => m.enabled)).ToArray ();
	}

	[Fact]
	public void LocksFollowTheFlags ()
	{
		Engine.Frame ();
		// Components start enabled, so all false after one frame shows the flags from Build being
		// applied; each later change shows in the next frame.
		Assert.Equal (new[] { false, false, false, false, false, false }, Locks ());
		states.cursorFlag = true;
		Engine.Frame ();
		Assert.Equal (new[] { true, false, false, false, false, false }, Locks ());
		states.controllerFlag = true;
		Engine.Frame ();
		Assert.Equal (new[] { true, true, true, true, false, false }, Locks ());
		states.mouselookFlag = true;
		Engine.Frame ();
		Assert.Equal (new[] { true, true, true, true, true, true }, Locks ());
	}

	[Fact]
	public void PauseReleasesEveryLock ()
	{
		Example.Command ("click 100 75");
		states.pauseFlag = true;
		Engine.Frame ();
		Assert.Equal (new[] { false, false, false, false, false, false }, Locks ());
	}

	[Fact]
	public void SinkIsRepairedWhileTheMoneyLasts ()
	{
		Example.Command ("click 100 75");
		Example.Command ("look Sink");
		Assert.Equal (new[] { "Repair sink : $5" }, Drawn);
		Example.Command ("click 512 384");
		Assert.Equal (new[] { "repair" }, Engine.played);
		// Money 12 pays cost 5, leaving 7; the next repair costs 7 (5 plus costIncrease 2),
		// leaving 0; the third would cost 9, so nothing is paid or played.
		Assert.Equal (new[] { 7, 1 }, new[] { states.playerMoney, states.dailyWater });
		Example.Command ("click 512 384");
		Assert.Equal (new[] { 0, 2 }, new[] { states.playerMoney, states.dailyWater });
		Assert.Equal (new[] { "Repair sink : $9" }, Drawn);
		Example.Command ("click 512 384");
		Assert.Equal (new[] { 0, 2 }, new[] { states.playerMoney, states.dailyWater });
		Assert.Equal (new[] { "Repair sink : $9" }, Drawn);
		Assert.Empty (Engine.played);
	}

	[Fact]
	public void MoneyIsTakenOnceFromTheTable ()
	{
		Example.Command ("click 100 75");
		// The camera still faces (-1, 0, -1), away from both objects, so this click hits nothing
		// and money stays 12.
		Example.Command ("click 512 384");
		Assert.Equal (12, states.playerMoney);
		Example.Command ("look Money");
		Assert.Equal (new[] { "Take the money" }, Drawn);
		Example.Command ("click 512 384");
		Assert.Equal (new[] { "pickup" }, Engine.played);
		Assert.Equal (new[] { 17, 0 }, new[] { states.playerMoney, states.tableMoney });
		Renderer money = GameObject.Find ("Money").GetComponent<Renderer> ();
		Assert.False (money.enabled);
		Assert.Equal ("Untagged", money.tag);
		Example.Command ("click 512 384");
		// Interact ignores untagged objects, so once the tag is cleared looking at the money draws
		// no label.
		Assert.Empty (Drawn);
		Assert.Empty (Engine.played);
		Assert.Equal (17, states.playerMoney);
	}

	[Fact]
	public void OverlayStaysCurrent ()
	{
		Engine.Frame ();
		Assert.Equal ("Medicine: 3\nWater: 1\nDaily water: 0\nMoney: $12", GameObject.Find ("Overlay").GetComponent<Text> ().text);
		states.playerMoney = 20;
		Engine.Frame ();
		Assert.EndsWith ("Money: $20", GameObject.Find ("Overlay").GetComponent<Text> ().text);
	}

	[Fact]
	public void LampFlickersWithinItsRange ()
	{
		Light light = GameObject.Find ("Lamp").GetComponent<Light> ();
		int changes = 0;
		for (int i = 0; i < 1000; i++)
		{
			float before = light.intensity;
			Engine.Frame ();
			Assert.InRange (light.intensity, 0.5f, 1);
			// Random.value comes from an unseeded shared generator, so only ranges are asserted,
			// not exact values.
			changes += light.intensity == before ? 0 : 1;
		}
		Assert.InRange (changes, 50, 150);
	}
}
