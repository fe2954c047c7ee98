/*
 * Applies the FlockMember's flocking output, scaled by force and flattened to XY, as a force on a
 * 3D Rigidbody each frame, leaving movement to the physics engine.
 */
using UnityEngine;

public class FlockMemberRigidBodyExample : MonoBehaviour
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
		
		Vector3 flockOutput = force * _flockMember.flockOutput;
		flockOutput.z = 0;

		_rigidBody.AddForce( flockOutput );
	}
}
