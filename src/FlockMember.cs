using UnityEngine;

/// <summary>
/// A member of a flock: flockOutput is the steering that the neighbours in its flockGroup give it now.
/// Setting flockGroup moves it to that group, which it joins on its next frame.
/// </summary>
public class FlockMember : MonoBehaviour
{
	public FlockGroup flockGroup;
	public Vector3 flockOutput;
	// How far it moved per second over the last frame; neighbours match it.
	public Vector3 velocity;

	FlockGroup _joinedGroup;
	Vector3 _lastPosition;

	void Start()
	{
		_lastPosition = transform.position;
		JoinGroup();
	}

	void Update()
	{
		JoinGroup();
		if (Time.deltaTime > 0)
		{
			velocity = (transform.position - _lastPosition) / Time.deltaTime;
		}
		_lastPosition = transform.position;
		flockOutput = flockGroup == null ? Vector3.zero : flockGroup.FlockOutput(this);
	}

	void JoinGroup()
	{
		if (_joinedGroup == flockGroup)
		{
			return;
		}
		if (_joinedGroup != null)
		{
			_joinedGroup.members.Remove(this);
		}
		if (flockGroup != null)
		{
			flockGroup.members.Add(this);
		}
		_joinedGroup = flockGroup;
	}
}
