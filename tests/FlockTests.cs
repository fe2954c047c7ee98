/*
 * Checks the flock library in the flock example scene under xUnit. The constructor reloads the
 * scene before each test, and each test adds its own groups and members through FlockScene's
 * helpers, runs a few Engine frames and asserts on flockOutput, positions or velocities. A member
 * joins its group in Start and computes flockOutput in Update, so results exist only after at
 * least one Frame.
 */
using UnityEngine;
using Xunit;

public class FlockTests
{
	public FlockTests()
	{
		// Time and Input are static and outlive a test. A leftover timeScale would change every
		// deltaTime and so every distance checked here.
		Time.timeScale = 1;
		Input.axes.Clear();
		FlockScene.Load();
	}

	static FlockGroup NewGroup() => new GameObject("Test flock").AddComponent<FlockGroup>();

	static FlockMember Mover(FlockGroup group, Vector3 position)
	{
		GameObject member = FlockScene.AddMember("Mover", group, position);
		member.AddComponent<FlockMemberMoveExample>().maxSpeed = 3;
		return member.GetComponent<FlockMember>();
	}

	[Fact]
	public void MembersSteerApartWhenCrowdedAndTogetherWhenSpread()
	{
		FlockGroup group = NewGroup();
		FlockMember member = Mover(group, Vector3.zero);
		FlockMember other = Mover(group, new Vector3(0.5f, 0));
		Engine.Frame();
		// At 0.5 apart the linear weight is 1 - 0.5/5 = 0.9. Separation gives -0.9, and cohesion
		// adds 0.9 × 0.5 with both velocities still zero, for a total of -0.45.
		Assert.True(member.flockOutput.x < 0);
		other.transform.position = new Vector3(3, 0);
		Engine.Frame();
		Assert.True(member.flockOutput.x > 0);
	}

	[Fact]
	public void LinearAndCurveWeighNeighboursEachTheirOwnWay()
	{
		FlockGroup linear = NewGroup(), curved = NewGroup();
		curved.algorithm = FlockAlgorithm.ByCurve;
		curved.weightCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.5f));
		FlockMember byLine = Mover(linear, Vector3.zero), byCurve = Mover(curved, new Vector3(0, 5));
		foreach (float x in new[] { 1f, 4f })
		{
			Mover(linear, new Vector3(x, 0));
			Mover(curved, new Vector3(x, 5));
		}
		Engine.Frame();
		// Weights 0.8 and 0.2, then 0.9 and 0.6, on offsets 1 and 4, over two neighbours.
		Assert.Equal(0.8f, byLine.flockOutput.x, 4);
		// The first neighbour is exactly 1 away, which is not nearer than separationDistance, so
		// only cohesion counts: (0.9 × 1 + 0.6 × 4) / 2 = 1.65.
		Assert.Equal(1.65f, byCurve.flockOutput.x, 4);
	}

	[Fact]
	public void AMemberMovedToAnotherGroupFlocksWithThatGroupOnly()
	{
		FlockGroup first = NewGroup(), second = NewGroup();
		FlockMember member = Mover(first, Vector3.zero);
		Mover(first, new Vector3(-3, 0));
		Mover(second, new Vector3(3, 0));
		Engine.Frame();
		Assert.True(member.flockOutput.x < 0);
		// The switch takes effect in the member's next Update, which leaves the first group's list
		// and joins the second before computing flockOutput.
		member.flockGroup = second;
		Engine.Frame();
		Assert.DoesNotContain(member, first.members);
		Assert.Contains(member, second.members);
		Assert.True(member.flockOutput.x > 0);
	}

	[Fact]
	public void MoverFollowsItsFlockOutputInTheFlatCappedAtMaxSpeed()
	{
		FlockGroup group = NewGroup();
		FlockMember member = Mover(group, Vector3.zero);
		member.GetComponent<FlockMemberMoveExample>().maxSpeed = 0.1f;
		// The neighbour sits 2 off in z, yet the expected position has no z and moves only
		// maxSpeed × one frame in x.
		Mover(group, new Vector3(4, 0, 2));
		Engine.Frame();
		Assert.True(member.transform.position == new Vector3(0.1f * Engine.frameSeconds, 0));
	}

	[Fact]
	public void PushedMemberGetsForceTimesFlockOutputInTheFlat()
	{
		FlockGroup group = NewGroup();
		GameObject pushed = FlockScene.AddMember("Pushed", group, Vector3.zero, true);
		pushed.AddComponent<FlockMemberRigidBodyExample>();
		Mover(group, new Vector3(3, 0, 2));
		Engine.Frame();
		float push = 20 * pushed.GetComponent<FlockMember>().flockOutput.x;
		Engine.Frame();
		float dt = Engine.frameSeconds;
		Vector3 velocity = pushed.GetComponent<Rigidbody>().velocity;
		// The stub steps bodies before Update, so force added during the first frame moves the
		// body in the second: speed = push × dt / mass 1 × (1 - drag 1 × dt).
		Assert.True(velocity == new Vector3(push * dt * (1 - dt), 0));
	}

	[Fact]
	public void CharacterIsSteeredByTheAxesItsSpeedCappedAndDecaying()
	{
		Transform character = FlockScene.character.transform;
		FlockScene.character.GetComponent<FlockCharacterExample>().maxSpeed = 2;
		Input.axes["Horizontal"] = 1;
		Engine.Frame(120);
		Vector3 before = character.position;
		Engine.Frame();
		Assert.Equal(2 * Engine.frameSeconds, (character.position - before).x, 4);
		Input.axes["Horizontal"] = 0;
		Engine.Frame(60);
		before = character.position;
		Engine.Frame();
		Assert.True((character.position - before).magnitude < 0.0001f);
	}

	[Fact]
	public void RigidCharacterIsPushedByTheAxes()
	{
		Input.axes["Vertical"] = 1;
		Engine.Frame(2);
		Vector3 velocity = FlockScene.rigidCharacter.GetComponent<Rigidbody>().velocity;
		Assert.True(velocity.y > 0 && velocity.x == 0);
	}

	[Fact]
	public void PredatorChasesTheNearestVictimAndEatsThoseWithinReach()
	{
		FlockGroup victims = NewGroup();
		FlockMember bitten = Mover(victims, new Vector3(0.9f, 0));
		FlockMember near = Mover(victims, new Vector3(4, 0));
		Mover(victims, new Vector3(-8, 0));
		Transform predator = FlockScene.AddPredator(victims, Vector3.zero).transform;
		Engine.Frame(2);
		Assert.False(bitten.gameObject.activeSelf);
		// Bitten is inactive and so skipped, and the third mover is 12 away, beyond radius 5. That
		// leaves near with no neighbours and a zero output.
		Assert.True(near.gameObject.activeSelf && near.flockOutput == Vector3.zero);
		Assert.True(predator.position.x > 0);
	}

	[Fact]
	public void ExampleMoversStayWithinRadius15()
	{
		GameObject[] movers = { Mover(NewGroup(), Vector3.zero).gameObject, FlockScene.character, FlockScene.AddPredator(null, Vector3.zero) };
		foreach (GameObject mover in movers)
		{
			mover.transform.position = new Vector3(0, 20);
		}
		Engine.Frame();
		foreach (GameObject mover in movers)
		{
			Assert.True(mover.transform.position == new Vector3(0, 15));
		}
	}

	[Fact]
	public void CameraOrbitsTheOriginLookingAtIt()
	{
		Input.axes["Horizontal"] = 1;
		Engine.Frame(6);
		Transform camera = FlockScene.camera.transform;
		Assert.Equal(35, camera.position.magnitude, 3);
		Assert.True(camera.position.x > 1);
		// The stub's LookAt only stores the normalized direction to its target, so this shows the
		// camera looked at the origin.
		Assert.True(camera.forward == -camera.position.normalized);
	}
}
