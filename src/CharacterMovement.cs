/*
 * Moves the player with a CharacterController using the Horizontal and Vertical axes, jumps and
 * applies gravity, and turns the player around the vertical axis with Mouse X. Both stop whenever
 * CanMove is false.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
	public float MovementSpeed;
	public float JumpSpeed;
	public float RotationSpeed;
	
	private Transform myTransform;
	private CharacterController characterController;
	private Animator anim;
	
	private float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	
	public bool CanMove {get;set;}

	void Awake()
	{
		myTransform = this.transform;
		characterController = this.GetComponent<CharacterController>();
		anim = GetComponentInChildren<Animator>();
	}
	
	void Update ()
	{
		if (CanMove)
		{
			if (characterController.isGrounded)
			{
				// Input is read only while grounded. In the air, the horizontal velocity from the
				// last grounded frame is kept and only y changes.
				moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
				moveDirection = myTransform.TransformDirection(moveDirection);
				moveDirection *= MovementSpeed;
				if (Input.GetButton("Jump")) 
				{
					moveDirection.y = JumpSpeed;
				}
				
				// A jump alone also counts as walking, because it makes the vector non-zero.
				anim.SetBool("isWalking", moveDirection != Vector3.zero);
			}
			else
			{
				// With gravity at 20, a JumpSpeed of 8 reaches its peak after 0.4 seconds.
				moveDirection.y -= gravity * Time.deltaTime;
			}
			
			characterController.Move(moveDirection * Time.deltaTime);
		}
	}
	
	void LateUpdate()
	{
		if (CanMove)
		{
			float turnPlayer = Input.GetAxis("Mouse X");
			// Mouse X is scaled by RotationSpeed times 10, with smoothDeltaTime so that frame-time
			// spikes do not jerk the turn.
			myTransform.Rotate(Vector3.up, turnPlayer * Time.smoothDeltaTime * RotationSpeed * 10);
		}
	}
}
