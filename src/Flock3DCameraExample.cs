/*
 * Orbits the camera at radius r around the origin, with vertical input driving elevation fi and
 * horizontal input driving azimuth psi, always facing the origin.
 */
using UnityEngine;

public class Flock3DCameraExample : MonoBehaviour
{
    public float r = 35.0f;
    private float fi = 0.0f;
    private float psi = 0.0f;
    Transform _transform;
	
	void Start ()
	{
		_transform = transform;
	}
	
    void Update()
    {
        fi += 10.0f * Time.smoothDeltaTime * Input.GetAxis("Vertical");
        psi += 10.0f * Time.smoothDeltaTime * Input.GetAxis("Horizontal");
        Vector3 pos = new Vector3();
        // At fi = psi = 0 this gives (0, 0, r).
        pos.z = r * Mathf.Cos(fi) * Mathf.Cos(psi);
        pos.x = r * Mathf.Cos(fi) * Mathf.Sin(psi);
        pos.y = r * Mathf.Sin(fi);
        _transform.localPosition = pos;
        _transform.LookAt(Vector3.zero, Vector3.up);
    }
}
