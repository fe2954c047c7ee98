/*
 * Moves a predator by its FlockMember's flocking output plus a pull toward the nearest member of
 * victimsFlock, deactivating any victim within distanceToEat. The sum is flattened to XY, capped
 * at maxSpeed and applied by Translate, then clamped inside a radius-15 sphere.
 */
using UnityEngine;

public class FlockPredatorMoveExample : MonoBehaviour
{
	public float maxSpeed;
	public FlockGroup victimsFlock;
	public float predatorFactor = 1;
	public float distanceToEat = 1;
	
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
		
		Vector3 predatorOutput = Vector3.zero;
		
		if( victimsFlock != null )
		{
			float minVictimDistance = Mathf.Infinity;
			Vector3 closestVictim = Vector3.zero;
			
			foreach( FlockMember victim in victimsFlock.members )
			{
				float victimDistance = Vector3.Distance( _transform.position, victim.transform.position );
				
				// A victim in eating range is deactivated and skipped, so it never becomes the
				// chase target.
				if( victimDistance <= distanceToEat )
				{
					victim.gameObject.SetActive(false);
					continue;
				}
				
				if( victimDistance < minVictimDistance )
				{
					minVictimDistance = victimDistance;
					closestVictim = victim.transform.position;
				}
			}
			
			// Infinity remains only when no victim lies beyond eating range, and then no pull is
			// added.
			if( minVictimDistance < Mathf.Infinity )
			{
				// Normalizing first makes the pull's length predatorFactor at any distance, e.g. 1
				// for a victim 10 units away.
				predatorOutput = ( closestVictim - _transform.position ).normalized * predatorFactor;
			}
		}

		if( predatorOutput != Vector3.zero )
		{
			Debug.DrawRay( _transform.position, predatorOutput, Color.red );
		}
		
		Vector3 flockOutput = _flockMember.flockOutput;
		flockOutput += predatorOutput;
		flockOutput.z = 0;
		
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
