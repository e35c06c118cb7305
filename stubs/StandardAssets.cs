// Stand-ins for Unity's Standard Assets (first-person controller and mouse look): outside code that
// can't be had here. States only switches them on and off, so they are empty behaviours.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}

public class FPSInputController : MonoBehaviour
{
}

public class CharacterMotor : MonoBehaviour
{
}
