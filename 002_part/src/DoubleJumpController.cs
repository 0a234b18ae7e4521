/*
 * Moves a CharacterController from the movement axes, pulls it down with gravity every frame and
 * limits repeated jumps with two counters. A held Jump while grounded and a Space press anywhere
 * each set the upward speed. Each path starts its own coroutine, which counts presses made while
 * Jump is held and, on the second, blocks that path for a fixed time.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class DoubleJumpController : MonoBehaviour
{
	public float rapides;
	public float gravedad;
	public float velocidadSalto;
	public float velocidadSalto2;
	public bool esperarSalto;
	public bool esperarSalto2;
	public int dobleSalto;
	public int dobleSalto2;
	private Vector3 moveDirection;
	public DoubleJumpController()
	{
		rapides = 6f;
		gravedad = 20f;
		velocidadSalto = 8f;
		velocidadSalto2 = 8f;
		moveDirection = Vector3.zero;
	}
	
	public virtual void Update()
	{
		var characterController = (CharacterController)GetComponent(typeof(CharacterController));
		if (characterController.isGrounded)
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= rapides;
			if (Input.GetButton("Jump") && !esperarSalto2)
			{
				moveDirection.y = velocidadSalto;
				Jump2();
			}
		}
		// Space is not tied to being grounded, so this path also gives the extra mid-air jump.
		// It comes after the grounded block, whose reset of moveDirection would undo it.
		if (Input.GetKeyDown(KeyCode.Space) && !esperarSalto)
		{
			Jump();
		}
		// Gravity builds up in y every frame, grounded or not: at 60 fps each frame takes 20/60 ≈
		// 0.33 off the vertical speed.
		moveDirection.y -= gravedad * Time.deltaTime;
		characterController.Move(moveDirection * Time.deltaTime);
	}
	
	public virtual void Jump()
	{
		if (dobleSalto <= 1)
		{
			moveDirection.y = velocidadSalto;
			StartCoroutine("jumpTimer");
		}
	}
	
	public virtual IEnumerator jumpTimer()
	{
		if (Input.GetButton("Jump"))
		{
			dobleSalto++;
		}
		// Counter 1 becomes 2, so it resets to 0 and blocks Space jumps for 1.8 seconds.
		if (dobleSalto > 1)
		{
			dobleSalto = 0;
			esperarSalto = true;
			yield return new WaitForSeconds(1.8f);
			esperarSalto = false;
		}
	}
	
	public virtual void Jump2()
	{
		if (dobleSalto2 <= 1)
		{
			StartCoroutine("jumpTimer2");
		}
	}
	
	public virtual IEnumerator jumpTimer2()
	{
		if (Input.GetButton("Jump"))
		{
			dobleSalto2++;
		}
		// Same lock as jumpTimer, but it blocks the grounded Jump path for 1.5 seconds.
		if (dobleSalto2 > 1)
		{
			dobleSalto2 = 0;
			esperarSalto2 = true;
			yield return new WaitForSeconds(1.5f);
			esperarSalto2 = false;
		}
	}
}
