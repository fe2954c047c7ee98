using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flock: each member steers by its neighbours in this group within radius, keeping apart from
/// those nearer than separationDistance, moving toward their centre and matching their velocity.
/// </summary>
public class FlockGroup : MonoBehaviour
{
	// Kept by FlockMember, which joins the group its flockGroup names.
	public List<FlockMember> members = new List<FlockMember>();
	public FlockAlgorithm algorithm = FlockAlgorithm.Linear;
	// Neighbour weight by distance / radius (0 to 1), used when algorithm is ByCurve.
	public AnimationCurve weightCurve;
	public float radius = 5;
	public float separationDistance = 1;
	public float separationFactor = 1;
	public float cohesionFactor = 1;
	public float alignmentFactor = 1;

	// Linear falls from 1 at the member to 0 at radius.
	public float NeighbourWeight(float distance)
	{
		if (algorithm == FlockAlgorithm.ByCurve)
		{
			return weightCurve.Evaluate(distance / radius);
		}
		return 1 - distance / radius;
	}

	public Vector3 FlockOutput(FlockMember member)
	{
		Vector3 separation = Vector3.zero;
		Vector3 cohesion = Vector3.zero;
		Vector3 alignment = Vector3.zero;
		int neighbours = 0;
		foreach (FlockMember other in members)
		{
			Vector3 offset = other.transform.position - member.transform.position;
			float distance = offset.magnitude;
			// An inactive member (an eaten one, say) pulls no one.
			if (other == member || !other.gameObject.activeInHierarchy || distance >= radius)
			{
				continue;
			}
			float weight = NeighbourWeight(distance);
			if (distance < separationDistance)
			{
				separation -= weight * offset.normalized;
			}
			cohesion += weight * offset;
			alignment += weight * (other.velocity - member.velocity);
			neighbours++;
		}
		if (neighbours == 0)
		{
			return Vector3.zero;
		}
		return separationFactor * separation + (cohesionFactor * cohesion + alignmentFactor * alignment) / neighbours;
	}
}
