/*
 * Eases the camera toward a target. Vector2.Lerp drops z, so z is set back to -10 each frame.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	public Transform CameraTarget;

	public const float CAMERA_LERP_SPEED = 2;

	void Start()
	{
		
	}

	void Update()
	{
		if (CameraTarget != null)
		{
			// At 60 fps, each frame closes about 3% of the remaining gap.
			Vector3 targetPosition = Vector2.Lerp(transform.position, CameraTarget.transform.position, CAMERA_LERP_SPEED * Time.deltaTime);
			targetPosition.z = -10;
			transform.position = targetPosition;
		}
	}
}
