// The herding scene, set up in code as its scene file would be: camera, dog, the field and pen flocks,
// sheep, the pen with its win banner, a restarter and the Master Audio sound groups.
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// LoadScene clears the engine's objects and runs Build, whose objects these static fields then
/// hold for the program to steer and inspect.
/// </summary>
public static class HerdingScene
{
	public static GameObject dog, pen, banner;
	public static Animator dogAnimator;
	public static List<GameObject> sheep;
	public static FlockGroup fieldGroup, penGroup;
	public static Restarter restarter;

	public static void Load()
	{
		// AddScene replaces any builder already under this name, so Load can run again and simply
		// rebuilds the scene.
		SceneManager.AddScene("Herding", Build);
		SceneManager.LoadScene("Herding");
	}

	// Puts the pointer over a world point, as the player's hand would.
	public static void PointAt(Vector3 world)
	{
		Camera camera = Camera.main;
		// Pixels per world unit are pixelHeight / (2 × orthographicSize). With this scene's camera
		// (size 12, stub height 600) that is 25, so the world point (12, 0) lands at pixel (700,
		// 300). The offset's z is dropped.
		Vector3 offset = (world - camera.transform.position) * (camera.pixelHeight / (2 * camera.orthographicSize));
		Input.mousePosition = new Vector3(offset.x + camera.pixelWidth / 2f, offset.y + camera.pixelHeight / 2f);
	}

	static void Build()
	{
		// played is static and LoadScene does not clear it, so without this, sounds from an
		// earlier run would be counted in this one.
		MasterAudio.played.Clear();
		// GrabGroup finds a group by its GameObject's name, so these names must match the
		// soundGroup strings given to the dog and the sheep below.
		AddSoundGroup("Bark", 2);
		AddSoundGroup("Baa", 3);
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.orthographicSize = 12;
		camera.transform.position = new Vector3(0, 0, -10);

		dog = new GameObject("Dog") { tag = "Player" };
		dog.transform.position = new Vector3(-10, 0);
		dog.AddComponent<Rigidbody2D>().drag = 2;
		dog.AddComponent<Collider2D>();
		dog.AddComponent<DogController>().Force = 1200;
		dog.AddComponent<ForwardRotator>();
		dog.AddComponent<DogSoundPlayer>().soundGroup = "Bark";
		dogAnimator = AddSprite(dog);

		fieldGroup = new GameObject("Field flock").AddComponent<FlockGroup>();
		fieldGroup.alignmentFactor = 0.2f;
		penGroup = new GameObject("Pen flock").AddComponent<FlockGroup>();
		sheep = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			GameObject one = new GameObject("Sheep " + i) { tag = "Sheep" };
			// This gives two columns, at x -1 and 0.5, with one sheep per row from y -2 to 2;
			// sheep 3 starts at (0.5, 1).
			one.transform.position = new Vector3(i % 2 * 1.5f - 1, i - 2);
			one.AddComponent<Rigidbody2D>().drag = 4;
			one.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
			one.AddComponent<FlockMember>().flockGroup = fieldGroup;
			one.AddComponent<FlockMemberSheep>().maxSpeed = 15;
			RunAwayInfo runAway = one.AddComponent<RunAwayInfo>();
			runAway.runAwayFrom = new[] { dog.transform };
			runAway.runAwayDistance = 6;
			one.AddComponent<SheepMaxSpeedController>();
			one.AddComponent<SheepSoundPlayer>().soundGroup = "Baa";
			AddSprite(one);
			sheep.Add(one);
		}

		pen = new GameObject("Pen");
		pen.transform.position = new Vector3(12, 0);
		Collider2D gate = pen.AddComponent<Collider2D>();
		gate.size = new Vector2(8, 8);
		// The 8 × 8 trigger spans x 8 to 16 around (12, 0). A sheep's 0.5 box overlaps it once the
		// sheep's centre is within 4.25 of the pen's centre in both x and y.
		gate.isTrigger = true;
		banner = new GameObject("Win banner");
		// The program runs until this banner is active, so the banner is the host's sign of a win.
		banner.SetActive(false);
		WinZoneController winZone = pen.AddComponent<WinZoneController>();
		winZone.fieldGroup = fieldGroup;
		winZone.penGroup = penGroup;
		winZone.sheepToWin = 4;
		winZone.winBanner = banner;
		restarter = new GameObject("Restarter").AddComponent<Restarter>();
	}

	// The running body's sprite: a child with the Animator that AnimationSwitcher drives.
	static Animator AddSprite(GameObject body)
	{
		GameObject sprite = new GameObject(body.name + " sprite");
		// With a zero localPosition the sprite sits on its body and moves with it.
		sprite.transform.parent = body.transform;
		Animator animator = sprite.AddComponent<Animator>();
		sprite.AddComponent<AnimationSwitcher>();
		return animator;
	}

	static void AddSoundGroup(string name, int variations)
	{
		MasterAudioGroup group = new GameObject(name).AddComponent<MasterAudioGroup>();
		for (int i = 1; i <= variations; i++)
		{
			// Variations are numbered from 1, as in Bark1 and Bark2.
			SoundGroupVariation variation = new GameObject(name + i).AddComponent<SoundGroupVariation>();
			variation.clipLength = 0.5f;
			group.groupVariations.Add(variation);
		}
	}
}
