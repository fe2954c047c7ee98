/*
 * Moves a keyboard-driven character in the XY plane with damped, capped speed, kept inside a
 * radius-15 sphere; the FlockMember output is only drawn, not applied.
 */
using UnityEngine;

public class FlockCharacterExample : MonoBehaviour
{
	public float maxSpeed = 5;
	
	Transform _transform;
	FlockMember _flockMember;
	Vector3 speed;
	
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
		
		speed.x += 20f * Time.smoothDeltaTime * Input.GetAxis ("Horizontal");
		speed.y += 20f * Time.smoothDeltaTime * Input.GetAxis ("Vertical");
		// Damping: for a smoothDeltaTime near 0 the factor is about 0.9, so speed shrinks by
		// roughly 10% per frame.
		speed *= 1f - .1f * Mathf.Exp( Time.smoothDeltaTime );
		if( speed != Vector3.zero && speed.sqrMagnitude > maxSpeed * maxSpeed )
		{
			speed = speed.normalized * maxSpeed;
		}		
		
		_transform.Translate( Time.deltaTime * speed );
		
		// Keep it inside bound sphere
		if( _transform.position.magnitude > 15 )
		{
			_transform.position = 15 * _transform.position.normalized;
		}
		
	}
}
