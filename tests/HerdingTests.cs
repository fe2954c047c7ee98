using System;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

// The engine stand-in keeps the world in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HerdingTests
{
	/// <summary>
	/// Runs before every test, since xUnit builds a new instance per test; it undoes the pause a
	/// win leaves behind and releases the mouse button before reloading the scene.
	/// </summary>
	public HerdingTests()
	{
		Time.timeScale = 1;
		Input.mouseButtons[0] = false;
		HerdingScene.Load();
	}

	static GameObject Sheep => HerdingScene.sheep[0];
	static Rigidbody2D DogBody => HerdingScene.dog.GetComponent<Rigidbody2D>();
	static Vector3 Pen => HerdingScene.pen.transform.position;

	// Leaves sheep 0 alone with the dog at that offset from it; the others graze far off.
	static void Isolate(Vector3 dogOffset)
	{
		for (int i = 1; i < 5; i++)
		{
			// Sheep 1 to 4 land at x -30, at heights 10, 20, 30 and 40.
			HerdingScene.sheep[i].transform.position = new Vector3(-30, 10 * i);
		}
		HerdingScene.dog.transform.position = Sheep.transform.position + dogOffset;
	}

	[Fact]
	public void DogRunsTowardThePointerWhileTheButtonIsHeld()
	{
		HerdingScene.PointAt(new Vector3(-10, 8));
		Engine.Frame(30);
		// With the button up the pointer is ignored, and the dog holds its start spot exactly.
		Assert.True(HerdingScene.dog.transform.position == new Vector3(-10, 0));
		Input.mouseButtons[0] = true;
		Engine.Frame(30);
		Vector3 position = HerdingScene.dog.transform.position;
		// The pointer is straight above the dog, so it climbs with x unchanged to within 0.001.
		Assert.True(position.y > 1 && Mathf.Abs(position.x + 10) < 0.001f);
	}

	[Fact]
	public void DogTurnsToFaceWhereItRunsAndSpaceLogsIt()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		DogBody.velocity = new Vector2(10, 0);
		Input.keysDown.Add(KeyCode.Space);
		Engine.Frame(20);
		// Moving right leaves the body at -90, while the log prints the same heading as 270.
		Assert.Equal(-90, DogBody.rotation, 3);
		Assert.Contains("0 270 (Dog)", log.ToString());
	}

	[Fact]
	public void ForwardRotatorTurnsTheShortWayAcrossTheSeamAtASpeedScaledRate()
	{
		// Zero drag keeps the set speed intact for the frame in which the rotator reads it.
		DogBody.drag = 0;
		// Heading up-left is 405 from 350: +6 at half speed, not -305.
		DogBody.rotation = 350;
		DogBody.velocity = new Vector3(-1, 1).normalized * 2.5f;
		Engine.Frame();
		Assert.Equal(356, DogBody.rotation, 3);
		// Heading right is 270, nearest 10 from below: -12 at full speed.
		DogBody.rotation = 10;
		DogBody.velocity = new Vector2(10, 0);
		Engine.Frame();
		Assert.Equal(-2, DogBody.rotation, 3);
	}

	[Fact]
	public void RunningFlagFollowsTheBodysSpeed()
	{
		Engine.Frame();
		Assert.False(HerdingScene.dogAnimator.GetBool("Running"));
		DogBody.velocity = new Vector2(5, 0);
		Engine.Frame();
		Assert.True(HerdingScene.dogAnimator.GetBool("Running"));
	}

	[Fact]
	public void DogBarksOnlyWhileRunningFastEnough()
	{
		DogSoundPlayer barker = HerdingScene.dog.GetComponent<DogSoundPlayer>();
		// The cases are standing with a sure bark chance, running with no chance, and running with
		// a sure chance; only the last should bark.
		foreach ((float speed, float chance, bool barks) in new[] { (0f, 1f, false), (5f, 0f, false), (5f, 1f, true) })
		{
			// Cleared per case so barks from the previous case don't count.
			MasterAudio.played.Clear();
			DogBody.velocity = new Vector2(speed, 0);
			barker.barkChance = chance;
			Engine.Frame(32);
			Assert.Equal(barks, MasterAudio.played.Any(p => p.group == "Bark"));
		}
	}

	[Fact]
	public void SheepFleesTheDog()
	{
		Isolate(new Vector3(-2, 0));
		Engine.Frame(30);
		Assert.True(Vector3.Distance(Sheep.transform.position, HerdingScene.dog.transform.position) > 3);
	}

	[Fact]
	public void SheepPushIsCappedAtMaxSpeed()
	{
		Isolate(new Vector3(-1, 0));
		SheepMaxSpeedController speeds = Sheep.GetComponent<SheepMaxSpeedController>();
		speeds.minSheepMaxSpeed = speeds.maxSheepMaxSpeed = 0.5f;
		Engine.Frame(2);
		// The run-away push of 2 is cut to 0.5, times movementForce 20, for one frame against drag 4.
		float dt = Engine.frameSeconds;
		// For example, with a 0.02 s frame the expected speed is 10 * 0.02 * 0.92 = 0.184.
		Assert.Equal(10 * dt * (1 - 4 * dt), Sheep.GetComponent<Rigidbody2D>().velocity.magnitude, 4);
	}

	// Sheep 0's top speed on a fresh scene, with the dog that far away.
	static float TopSpeedAt(float distance)
	{
		// Reloading first means each distance starts from the scene's own top speed rather than
		// the last call's result.
		HerdingScene.Load();
		Isolate(new Vector3(-distance, 0));
		Engine.Frame();
		return Sheep.GetComponent<FlockMemberSheep>().maxSpeed;
	}

	[Fact]
	public void SheepTopSpeedFollowsTheDogsDistance()
	{
		Assert.Equal(30, TopSpeedAt(1));
		Assert.Equal(15, TopSpeedAt(5.5f));
	}

	[Fact]
	public void TopSpeedIsLerpedBetweenTheBandsAndKeptWithNoDogInRange()
	{
		// 22.5 is halfway between the 30 at close range and the 15 farther out.
		Assert.Equal(22.5f, TopSpeedAt(3.5f), 3);
		HerdingScene.Load();
		Isolate(new Vector3(-8, 0));
		// The scene never sets 7 itself, so finding it unchanged shows that with the dog 8 away
		// the top speed is left alone.
		Sheep.GetComponent<FlockMemberSheep>().maxSpeed = 7;
		Engine.Frame();
		Assert.Equal(7, Sheep.GetComponent<FlockMemberSheep>().maxSpeed);
	}

	static void SetBaaChances(float nearDog, float random)
	{
		foreach (SheepSoundPlayer baa in HerdingScene.sheep.Select(s => s.GetComponent<SheepSoundPlayer>()))
		{
			baa.dogCloseBaaChance = nearDog;
			baa.randomBaaChance = random;
		}
	}

	[Fact]
	public void SheepBaaLoudNearTheDogAndSoftAtRandom()
	{
		Isolate(new Vector3(-1, 0));
		SetBaaChances(1, 0);
		Engine.Frame();
		// Only sheep 0 is near the dog, so exactly one loud baa plays, placed at its position.
		PlayedSound near = Assert.Single(MasterAudio.played);
		Assert.True(near.position == Sheep.transform.position && near.volume == 1);
		MasterAudio.played.Clear();
		SetBaaChances(0, 1);
		Engine.Frame(13);
		// With a sure random chance, 13 frames must give at least four soft baas and no loud ones.
		Assert.True(MasterAudio.played.Count >= 4 && MasterAudio.played.All(p => p.group == "Baa" && p.volume == 0.5f));
	}

	[Fact]
	public void SheepInThePenWinTheGame()
	{
		for (int i = 0; i < 3; i++)
		{
			HerdingScene.sheep[i].transform.position = Pen;
		}
		Engine.Frame();
		FlockMember member = Sheep.GetComponent<FlockMember>();
		// A penned sheep's flee distance drops to 3; the next test shows it goes back to 6 once
		// the sheep leaves.
		Assert.Equal(3, Sheep.GetComponent<RunAwayInfo>().runAwayDistance);
		Assert.Contains(member, HerdingScene.penGroup.members);
		Assert.DoesNotContain(member, HerdingScene.fieldGroup.members);
		Assert.False(HerdingScene.banner.activeSelf);
		HerdingScene.sheep[3].transform.position = Pen;
		Engine.Frame();
		// The fourth penned sheep raises the banner and pauses time.
		Assert.True(HerdingScene.banner.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LeavingThePenCountsDownAndTheDogCountsForNothing()
	{
		HerdingScene.dog.transform.position = Pen;
		for (int i = 0; i < 3; i++)
		{
			HerdingScene.sheep[i].transform.position = Pen;
		}
		Engine.Frame();
		Sheep.transform.position = new Vector3(-20, 0);
		Engine.Frame();
		Assert.Equal(6, Sheep.GetComponent<RunAwayInfo>().runAwayDistance);
		Assert.Contains(Sheep.GetComponent<FlockMember>(), HerdingScene.fieldGroup.members);
		HerdingScene.sheep[3].transform.position = Pen;
		Engine.Frame();
		// Sheep 1 to 3 and the dog are now in the pen, yet the banner stays down, so the dog does
		// not count toward the four.
		Assert.False(HerdingScene.banner.activeSelf);
		HerdingScene.sheep[4].transform.position = Pen;
		Engine.Frame();
		Assert.True(HerdingScene.banner.activeSelf);
	}

	[Fact]
	public void RestartResumesTimeInAFreshScene()
	{
		GameObject pausedDog = HerdingScene.dog;
		for (int i = 0; i < 4; i++)
		{
			HerdingScene.sheep[i].transform.position = Pen;
		}
		Engine.Frame();
		Input.mouseButtons[0] = true;
		HerdingScene.PointAt(new Vector3(-10, 8));
		Engine.Frame(30);
		// Time is paused by the win, so the dog stays put despite the held button.
		Assert.True(pausedDog.transform.position == new Vector3(-10, 0));
		HerdingScene.restarter.RestartGame();
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(pausedDog, HerdingScene.dog);
		Assert.False(HerdingScene.banner.activeSelf);
		Assert.True(HerdingScene.sheep[0].transform.position != Pen);
		Engine.Frame(30);
		// The button is still held, so the new dog runs up toward the pointer once time flows
		// again.
		Assert.True(HerdingScene.dog.transform.position.y > 1);
	}

	[Fact]
	public void SoundCallsClampIndexesDropOverlapsAndIgnoreMissingGroups()
	{
		SoundPlayer player = new GameObject("Speaker").AddComponent<SoundPlayer>();
		player.soundGroup = "Bark";
		// Out-of-range indexes clamp: 7 plays Bark2 and -1 plays Bark1.
		player.PlaySoundForIndex(7);
		player.PlaySoundForIndex(-1);
		player.PlaySoundGroupSound("Baa", 0.3f);
		Assert.Equal(new[] { "Bark2", "Bark1", "Baa" }, MasterAudio.played.Select(p => p.group == "Baa" ? p.group : p.variation));
		MasterAudio.played.Clear();
		player.PlaySoundAlone();
		player.PlaySoundAlone();
		// The second lone call is dropped while the first is still playing.
		Assert.Single(MasterAudio.played);
		Engine.Frame(40);
		player.PlaySoundAlone();
		// This speaker has no soundGroup set, and Moo is not a group, so none of its three calls
		// should record a sound.
		SoundPlayer mute = new GameObject("Mute").AddComponent<SoundPlayer>();
		mute.PlaySound();
		mute.PlaySoundAlone();
		mute.PlaySoundGroupSound("Moo");
		Engine.Frame(2);
		// Scene sheep may baa during these frames, so Baa is left out; the two remaining are the
		// two lone sounds played 40 frames apart.
		Assert.Equal(2, MasterAudio.played.Count(p => p.group != "Baa"));
	}

	[Fact]
	public void RunAwayFleesTheClosestDogInRangeWithABoostOfAtLeastOne()
	{
		Isolate(new Vector3(-4.5f, 0));
		Engine.Frame();
		RunAwayInfo runAway = Sheep.GetComponent<RunAwayInfo>();
		Transform second = new GameObject("Second dog").transform;
		second.position = Sheep.transform.position + new Vector3(0, 7);
		runAway.runAwayFrom = new[] { HerdingScene.dog.transform, second };
		// 4.5 away gives 1/6 of the boost of 2, raised to 1.
		Assert.True(runAway.RunAwayVector() == new Vector3(1, 0));
		second.position = Sheep.transform.position + new Vector3(0, 2);
		// Moved to 2 away, the second dog is now the closest, and the push is the full 2, straight
		// away from it.
		Assert.True(runAway.RunAwayVector() == new Vector3(0, -2));
	}
}
