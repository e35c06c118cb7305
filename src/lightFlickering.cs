using UnityEngine;

public class lightFlickering : MonoBehaviour
{
	public Light flickerLight;
	public float highestIntensity;
	public float lowerstIntensity;
	public float flickerRate;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Random.value is in [0, 1], so flickerRate is the per-frame chance of a flicker: 0.1
		// gives about one frame in ten.
		if (Random.value > 1.0f - flickerRate) 
		{
			FlickerLight();
		}

	}

	void FlickerLight()
	{
		// Intensity falls between lowerstIntensity and highestIntensity.
		flickerLight.intensity = Random.value * (highestIntensity - lowerstIntensity) + lowerstIntensity;
	}
}
