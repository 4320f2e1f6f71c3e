using UnityEngine;

/// <summary>
/// Camera follow: each frame eases the camera toward a point distance behind and height above the
/// target, and looks at the target.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10;
	public float height = 5;
	public float damping = 3;

	public void SetTarget(Transform target)
	{
		this.target = target;
	}
	void LateUpdate () {
		if (!target) {
			return;
		}
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp (transform.position, wanted, Time.deltaTime * damping);
		transform.LookAt (target.position);
	}
}
