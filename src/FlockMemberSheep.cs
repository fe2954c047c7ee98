/*
 * Moves a sheep by adding its FlockMember's flocking output to the vector from RunAwayInfo,
 * flattening the sum to XY, capping its length at maxSpeed and applying it as a Rigidbody2D force
 * times movementForce. Both input vectors are also drawn as debug rays each frame.
 */
using UnityEngine;

[RequireComponent(typeof(RunAwayInfo))]
[RequireComponent(typeof(Rigidbody2D))]
public class FlockMemberSheep : MonoBehaviour
{
	public float maxSpeed;
    public float movementForce = 20;

    Transform _transform;
    FlockMember _flockMember;
    Rigidbody2D _rigidBody;
    RunAwayInfo runAwayInfo;

    void Start()
    {
        _transform = transform;
        _flockMember = GetComponent<FlockMember>();
        _rigidBody = GetComponent<Rigidbody2D>();
        runAwayInfo = GetComponent<RunAwayInfo>();
    }
	
	void Update()
    {
        Vector3 runAwayVector = runAwayInfo.RunAwayVector();
		if( _flockMember.flockOutput != Vector3.zero )
		{
			Debug.DrawRay( _transform.position, _flockMember.flockOutput, Color.black );
		}
        if (runAwayVector != Vector3.zero)
        {
            Debug.DrawRay(_transform.position, runAwayVector, Color.magenta);
        }

        Vector3 movementVector = CalculateMovementVector(runAwayVector);
        MoveInDirection(movementVector);
	}

    /// <summary>
    /// The two vectors are summed without weights, so fleeing and flocking compete by their raw
    /// magnitudes.
    /// </summary>
    Vector3 CalculateMovementVector(Vector3 runAwayVector)
    {
        Vector3 outputVector = _flockMember.flockOutput;
        outputVector += runAwayVector;
        outputVector.z = 0;
        return outputVector;
    }

    void MoveInDirection(Vector3 movementVector)
    {
        if (movementVector == Vector3.zero)
        {
            return;
        }
        // Capping happens before multiplying, so the largest force is maxSpeed * movementForce,
        // e.g. 3 * 20 = 60.
        if (movementVector.sqrMagnitude > maxSpeed * maxSpeed)
        {
            movementVector = movementVector.normalized * maxSpeed;
        }
        _rigidBody.AddForce(movementVector * movementForce);
    }
}
