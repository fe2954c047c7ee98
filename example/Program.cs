// The start: does the Unity host's part. It builds a scene from the game's own classes, runs its frames,
// feeds the pointer, keys and axes as a player would and prints what happens about once a second.
// No argument plays the herding scene to a win and its restart; "flock" runs the flock library's scene.
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "flock")
		{
			RunFlock();
		}
		else
		{
			RunHerding();
		}
	}

	static void RunHerding()
	{
		HerdingScene.Load();
		Input.mouseButtons[0] = true;
		for (int second = 1; second <= 90 && !HerdingScene.banner.activeSelf; second++)
		{
			if (second == 2)
			{
				Input.keysDown.Add(KeyCode.Space);
			}
			for (int tenth = 0; tenth < 10 && !HerdingScene.banner.activeSelf; tenth++)
			{
				HerdingScene.PointAt(BehindFlock());
				Engine.Frame(6);
			}
			PrintHerding();
		}
		Console.WriteLine("-- two seconds later, still holding the pointer:");
		Engine.Frame(120);
		PrintHerding();
		Console.WriteLine("-- RestartGame");
		HerdingScene.restarter.RestartGame();
		Input.mouseButtons[0] = true;
		HerdingScene.PointAt(new Vector3(-10, 8));
		for (int second = 0; second < 2; second++)
		{
			Engine.Frame(60);
			PrintHerding();
		}
	}

	// Where a player aims: just behind the sheep still in the field, on the side away from the pen.
	static Vector3 BehindFlock()
	{
		GameObject[] field = HerdingScene.sheep.Where(s => s.GetComponent<FlockMember>().flockGroup == HerdingScene.fieldGroup).ToArray();
		if (field.Length == 0)
		{
			return HerdingScene.pen.transform.position;
		}
		Vector3 centre = field.Aggregate(Vector3.zero, (sum, s) => sum + s.transform.position) / field.Length;
		return centre - 2 * (HerdingScene.pen.transform.position - centre).normalized;
	}

	static void PrintHerding()
	{
		Rigidbody2D dog = HerdingScene.dog.GetComponent<Rigidbody2D>();
		Console.WriteLine($"t={Time.time:F1}s timeScale={Time.timeScale} dog at {HerdingScene.dog.transform.position} rotation {dog.rotation:F0}"
			+ $" speed {dog.velocity.magnitude:F1} Running={HerdingScene.dogAnimator.GetBool("Running")}");
		Console.WriteLine("  sheep: " + string.Join(" ", HerdingScene.sheep.Select(s => $"{s.transform.position} top {s.GetComponent<FlockMemberSheep>().maxSpeed:F1}")));
		Console.WriteLine($"  penned {HerdingScene.penGroup.members.Count}, banner shown: {HerdingScene.banner.activeSelf}, sounds: "
			+ string.Join(" ", MasterAudio.played.Select(p => $"{p.variation}@{p.volume}")));
		MasterAudio.played.Clear();
	}

	static void RunFlock()
	{
		FlockScene.Load();
		Input.axes["Horizontal"] = 0.2f;
		Input.axes["Vertical"] = 0.1f;
		for (int second = 1; second <= 10; second++)
		{
			Engine.Frame(60);
			Console.WriteLine($"t={Time.time:F1}s eaten {FlockScene.flock.members.Count(m => !m.gameObject.activeSelf)} of {FlockScene.flock.members.Count}"
				+ $", predator at {FlockScene.predator.transform.position}, camera at {FlockScene.camera.transform.position} looking {FlockScene.camera.transform.forward}");
			Console.WriteLine("  " + string.Join(" ", FlockScene.flock.members.Select(m => $"{m.name} {m.transform.position}")));
		}
	}
}
