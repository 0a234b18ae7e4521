// Stand-in for CharacterMotor, the engine's standard character script: just the two fields that
// FPSInputController.cs sets.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	public bool inputJump;
}
