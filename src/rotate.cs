using UnityEngine;

public class rotate : MonoBehaviour
{

	public Vector3 rotation;

	// Update is called once per frame
	void Update ()
	{
		// rotation is in degrees per second about world axes. For example, (0,90,0) turns a
		// quarter turn each second.
		transform.Rotate (rotation * Time.deltaTime, Space.World);
	}
}
