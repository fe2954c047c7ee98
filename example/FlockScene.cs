// The flock library's example scene, set up in code: one flock of movers, some pushed by rigid bodies,
// two characters steered by the axes, a predator hunting the flock and an orbiting camera.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class FlockScene
{
	public static FlockGroup flock;
	public static GameObject character, rigidCharacter, predator, camera;

	public static void Load()
	{
		SceneManager.AddScene("Flock", Build);
		SceneManager.LoadScene("Flock");
	}

	static void Build()
	{
		flock = new GameObject("Flock").AddComponent<FlockGroup>();
		for (int i = 0; i < 12; i++)
		{
			Vector3 position = new Vector3(4 * Mathf.Cos(i), 4 * Mathf.Sin(i), i % 3 - 1);
			if (i < 9)
			{
				AddMember("Mover " + i, flock, position).AddComponent<FlockMemberMoveExample>().maxSpeed = 3;
			}
			else
			{
				AddMember("Pushed " + i, flock, position, true).AddComponent<FlockMemberRigidBodyExample>();
			}
		}
		character = AddMember("Character", flock, new Vector3(0, -12));
		character.AddComponent<FlockCharacterExample>();
		rigidCharacter = AddMember("Rigid character", flock, new Vector3(0, 12), true);
		rigidCharacter.AddComponent<FlockCharacterRigidBodyExample>();
		predator = AddPredator(flock, new Vector3(-14, 0));
		camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Flock3DCameraExample>();
	}

	// A GameObject with a FlockMember in group, and a Rigidbody with drag when pushed.
	public static GameObject AddMember(string name, FlockGroup group, Vector3 position, bool pushed = false)
	{
		GameObject member = new GameObject(name);
		member.transform.position = position;
		member.AddComponent<FlockMember>().flockGroup = group;
		if (pushed)
		{
			member.AddComponent<Rigidbody>().drag = 1;
		}
		return member;
	}

	public static GameObject AddPredator(FlockGroup victims, Vector3 position)
	{
		GameObject hunter = AddMember("Predator", null, position);
		FlockPredatorMoveExample hunt = hunter.AddComponent<FlockPredatorMoveExample>();
		hunt.maxSpeed = 4;
		hunt.predatorFactor = 3;
		hunt.victimsFlock = victims;
		return hunter;
	}
}
