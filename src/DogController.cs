using UnityEngine;

public class DogController : MonoBehaviour {
	public float Force;

	private Rigidbody2D rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 force = mousePosition - (Vector2)transform.position;
			// Only the direction is used, so the pull doesn't grow with pointer distance; scaling
			// by frame time keeps it steady across frame rates.
			rb.AddForce(Time.deltaTime * Force * force.normalized);
		}
	}
}
