/*
 * Makes a background layer follow the main camera with a scaled, smoothed offset on each physics
 * step. Awake caches the camera transform and Start records its first position. FixedUpdate then
 * compares the camera against that position and updates it.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour {
	public float parallaxScale;
	public float parallaxReductionFactor;
	public float smoothing;

	private Transform cam;
	private Vector3 previousCamPos;

	void Awake()
	{
		cam = Camera.main.transform;
	}

	void Start()
	{
		previousCamPos = cam.position;
	}

	void FixedUpdate () 
	{
		float parallaxX = (cam.position.x - previousCamPos.x) * parallaxScale;
		float parallaxY = (cam.position.y - previousCamPos.y) * parallaxScale;

		// Example: the camera moves 2 units, parallaxScale is 0.5 and parallaxReductionFactor is
		// 1, so the target offset is 2 × 0.5 × 2 = 2.
		float backgroundTargetPosX = transform.position.x + parallaxX * (parallaxReductionFactor + 1);
		float backgroundTargetPosY = transform.position.y + parallaxY * (parallaxReductionFactor + 1);

		Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgroundTargetPosY, transform.position.z);

		// Lerp covers only part of the offset. Smoothing 5 with a 0.02 step gives t = 0.1, so the
		// layer moves 10%. The rest is not carried over because previousCamPos is reset below.
		transform.position = Vector3.Lerp(transform.position, backgroundTargetPos, smoothing * Time.deltaTime);

		previousCamPos = cam.position;
	}
}
