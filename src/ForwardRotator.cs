using UnityEngine;

public class ForwardRotator : MonoBehaviour
{
    public float turnSpeed = 720.0f;
    public float speedThreshold = 5.0f;

    private Rigidbody2D _rigidBody;

    // Start is called before the first frame update
    void Start()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        var speed = _rigidBody.velocity.magnitude;
        // Near zero speed the direction is meaningless, so rotation stays put.
        if (speed < 0.001f)
        {
            return;
        }

        var rotation = _rigidBody.rotation;
        var velocityNormal = _rigidBody.velocity.normalized;
        // Atan2 counts from +x; adding 270 makes rotation 0 mean facing +y, so heading straight up
        // gives 360.
        var targetRotation = (270f + Mathf.Atan2(velocityNormal.y, velocityNormal.x) * Mathf.Rad2Deg);
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log($"{rotation} {targetRotation}", this);
        }

        // add minus or plus 360 degrees from both to get them closest together
        while (rotation + 180f < targetRotation)
        {
            rotation += 360f;
        }

        while (targetRotation + 180f < rotation)
        {
            targetRotation += 360f;
        }

        // Speed 2.5 with threshold 5 turns at half of turnSpeed.
        var interpolation = Mathf.Min(1f, speed / speedThreshold); // should range between 0 and 1
        // Capped at the remaining gap so a step never overshoots the target.
        var slowTurnThrow = Mathf.Min(Time.deltaTime * interpolation * turnSpeed, Mathf.Abs(targetRotation - rotation));
        float rotationChange;
        if (rotation < targetRotation)
        {
            rotationChange = slowTurnThrow;
        }
        else
        {
            rotationChange = -slowTurnThrow;
        }

        _rigidBody.rotation += rotationChange;
    }
}
