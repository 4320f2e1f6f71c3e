/*
 * Each call to UpdateAngles moves a camera rig to the next of five views. The first steps turn the
 * pivot about Y in 90-degree steps, and the last two switch which of the first two cameras is
 * enabled. click counts the calls, and Help reads it to know when the view button has been pressed
 * five times.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public Transform pivot;
	public Camera[] totalcameras;
	cameraangles angles;
	public int click;
	public enum cameraangles
	{
		left, right, front, inside,standard
		
	};
	void Start () {
		angles = cameraangles.left;
		click = 0;
	}
	
	public void UpdateAngles () {
		switch(angles)
		{
				case cameraangles.left: 
					pivot.localRotation = Quaternion.Euler(0,90,0);
					angles = cameraangles.front;
					click = click+1;
					break;
				case cameraangles.front:
					pivot.localRotation = Quaternion.Euler(0,180,0);
					angles = cameraangles.right;
					click = click+1;
					break;
				case cameraangles.right:
					pivot.localRotation = Quaternion.Euler(0,270,0);
					angles = cameraangles.inside;
					click = click+1;
					break;
				// From inside, the pivot returns to zero and camera 0 takes over. The next call,
				// standard, hands back to camera 1 without turning the pivot, and the cycle starts
				// again at left.
				case cameraangles.inside:
					pivot.localRotation = Quaternion.Euler(0,0,0);
					totalcameras[0].enabled = true;
					totalcameras[1].enabled = false;
					angles = cameraangles.standard;
					click = click+1;
					break;
				case cameraangles.standard:
					totalcameras[0].enabled = false;
					totalcameras[1].enabled = true;
					angles = cameraangles.left;
					click = click+1;
					break;
				default:break;
		}
	}
}
