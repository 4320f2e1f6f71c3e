using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel. Dragging turns it toward the pointer, up to maxAngle either way, and
/// sets steerAngle in -1..1; letting go brings it back to 0. Engine reads steerAngle.
/// </summary>
public class Rotation : MonoBehaviour, IEventSystemHandler, IDragHandler, IEndDragHandler {
	public float steerAngle;
	public float maxAngle = 90;
	bool isPaused;

	public void OnDrag(PointerEventData eventData)
	{
		if (isPaused) {
			return;
		}
		// Angle of the pointer around the wheel's centre, measured from straight up, clockwise.
		float angle = Mathf.Atan2 (eventData.position.x - transform.position.x, eventData.position.y - transform.position.y) * Mathf.Rad2Deg;
		steerAngle = Mathf.Clamp (angle / maxAngle, -1, 1);
		transform.localRotation = Quaternion.Euler (0, 0, -steerAngle * maxAngle);
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		steerAngle = 0;
		transform.localRotation = Quaternion.Euler (0, 0, 0);
	}
	public void Pause(bool pause)
	{
		isPaused = pause;
	}
}
