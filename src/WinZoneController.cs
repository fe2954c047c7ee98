/*
 * Tracks objects tagged "Sheep" inside a 2D trigger zone. On entry a sheep moves to penGroup and
 * its flee distance drops to 3; on exit it returns to fieldGroup with a flee distance of 6. The
 * running count wins the game once it reaches sheepToWin.
 */
using UnityEngine;

public class WinZoneController : MonoBehaviour {
	public FlockGroup fieldGroup;
	public FlockGroup penGroup;
	public int sheepToWin;
	public GameObject winBanner;

	private int _sheepCount;

	void OnTriggerEnter2D(Collider2D other) {
		if (!IsSheep(other)) return;

		ChangeGroup(other, penGroup);
		_sheepCount++;
		RunAwayInfo sheepRunAway = other.GetComponent<RunAwayInfo>();
		sheepRunAway.runAwayDistance = 3f;

		// The win is checked only on entry, since exits only lower the count.
		if (_sheepCount >= sheepToWin) {
			WinGame();
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (!IsSheep(other)) return;

		ChangeGroup(other, fieldGroup);
		_sheepCount--;
		RunAwayInfo sheepRunAway = other.GetComponent<RunAwayInfo>();
		sheepRunAway.runAwayDistance = 6f;
	}

	bool IsSheep(Collider2D other) {
		return other.tag == "Sheep";
	}

	void ChangeGroup(Collider2D sheep, FlockGroup target) {
		FlockMember member = sheep.GetComponent<FlockMember>();
		member.flockGroup = target;
	}

	void WinGame() {
		Time.timeScale = 0;
		winBanner.SetActive(true);
	}
}
