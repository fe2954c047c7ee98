/*
 * Moves the object directly by its FlockMember's flocking output, flattened to the XY plane and
 * capped at maxSpeed, then clamps it inside a radius-15 sphere about the origin.
 */
using UnityEngine;

public class FlockMemberMoveExample : MonoBehaviour
{
	public float maxSpeed;
	
	Transform _transform;
	FlockMember _flockMember;
	
	void Start ()
	{
		_transform = transform;
		_flockMember = GetComponent<FlockMember>();
	}
	
	void Update ()
	{
		if( _flockMember.flockOutput != Vector3.zero )
		{
			Debug.DrawRay( _transform.position, _flockMember.flockOutput, Color.black );
		}
		
		Vector3 flockOutput = _flockMember.flockOutput;
		flockOutput.z = 0;
		
		// With maxSpeed 2, an output of (3, 4, 0), length 5, becomes (1.2, 1.6, 0).
		if( flockOutput != Vector3.zero && flockOutput.sqrMagnitude > maxSpeed * maxSpeed )
		{
			flockOutput = flockOutput.normalized * maxSpeed;
		}
		
		_transform.Translate( Time.deltaTime * flockOutput );
		
		// Keep it inside bound sphere
		if( _transform.position.magnitude > 15 )
		{
			_transform.position = 15 * _transform.position.normalized;
		}
	}
}
