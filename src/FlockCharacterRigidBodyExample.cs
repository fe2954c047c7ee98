/*
 * Pushes a 3D Rigidbody with keyboard force in X and Y each frame; FlockMember output is only
 * drawn as a debug ray.
 */
using UnityEngine;

public class FlockCharacterRigidBodyExample : MonoBehaviour
{
	public float force = 20;
	
	Transform _transform;
	FlockMember _flockMember;
	Rigidbody _rigidBody;
	
	void Start ()
	{
		_transform = transform;
		_flockMember = GetComponent<FlockMember>();
		_rigidBody = GetComponent<Rigidbody>();
	}
	
	void Update ()
	{
		if( _flockMember.flockOutput != Vector3.zero )
		{
			Debug.DrawRay( _transform.position, _flockMember.flockOutput, Color.black );
		}
		
		Vector3 keyboardControl = Vector3.zero;
		keyboardControl.x = force * Time.smoothDeltaTime * Input.GetAxis( "Horizontal" );
		keyboardControl.y = force * Time.smoothDeltaTime * Input.GetAxis( "Vertical" );

		// Force is scaled by smoothDeltaTime, so its size per call follows the frame time.
		_rigidBody.AddForce( keyboardControl );
	}
}
