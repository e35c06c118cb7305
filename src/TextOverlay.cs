/*
 * Each frame, rewrites this object's UI Text with the medicine, water, daily water and money
 * counts held by the Player's States component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextOverlay : MonoBehaviour 
{
	private States states;							// For referencing other scripts

	void Start () 
	{
		states = GameObject.Find ("Player").GetComponent<States>();
	}

	void Update () 
	{
		GetComponent<Text> ().text = "Medicine: " + states.pills + "\nWater: " + states.water + "\nDaily water: " + states.dailyWater + "\nMoney: $" + states.playerMoney;
	}
}
