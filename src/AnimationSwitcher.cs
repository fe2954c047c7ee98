using UnityEngine;

public class AnimationSwitcher : MonoBehaviour {
    public float speedThreshold = 1f;
    Rigidbody2D _rigidBody;
    Animator _anim;

	// Use this for initialization
	void Start () {
        // Reads the parent's Rigidbody2D, so this must sit on a child of the moving body.
        _rigidBody = transform.parent.GetComponent<Rigidbody2D>();
        _anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        bool moving = _rigidBody.velocity.magnitude > speedThreshold;
        _anim.SetBool("Running", moving);
	}
}
