/*
 * Drives a vehicle from a UI scrollbar used as a throttle. Dragging the handle chooses forward,
 * reverse or neutral, and Update turns that state into motor torque on wheels 2 and 3 and into
 * engine pitch. Steering comes from a Rotation component, and tyre meshes spin from wheel 0's rpm.
 * Nothing updates while GameController reports game over or pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Engine : MonoBehaviour , IBeginDragHandler ,IDragHandler,IEndDragHandler{
	public Transform[] tyres;
	public WheelCollider[] Wheels;
	public Transform[] wheeldisks;
	public Scrollbar scrollerbar;
	CarStates carstates;
	public float enginepower;
	public AudioSource audiosource;
	public bool isUpclicked;
	public bool isDownclicked;
	public Rotation rotation;
	public enum CarStates
	{
		Neutral,Forward,Reverse
		
	};


	// Use this for initialization
	void Start () {
		carstates = CarStates.Neutral;
		
	}
	
	// Update is called once per frame
    void Update ()
	{
		if (!GameController.IsGameOver && !GameController.IsGamePaused) {
			if (rotation) {
				// steerAngle is scaled by 30, so a value of 1 gives 30 degrees on both front
				// wheels.
				Wheels [0].steerAngle = rotation.steerAngle * 30;
				Wheels [1].steerAngle = rotation.steerAngle * 30;
			}
			if (rotation && wheeldisks.Length > 0) {
				wheeldisks [0].localRotation = Quaternion.Euler (0, rotation.steerAngle * 30, 0);
				wheeldisks [1].localRotation = Quaternion.Euler (0, rotation.steerAngle * 30, 0);
			}
			if (tyres.Length > 0) {
				foreach (Transform obj in tyres) {
					// rpm times 6 gives degrees per second (360 degrees per turn divided by 60
					// seconds), so the mesh turns at the wheel's rate.
					obj.transform.Rotate (Wheels [0].rpm * 6 * Time.deltaTime, 0, 0); 
				}
			}
			if (carstates == CarStates.Neutral) {
				// Once released, the handle eases back to 0.5. That lies inside the band from 0.4
				// to 0.6, where OnDrag changes no state.
				scrollerbar.value = Mathf.Lerp (scrollerbar.value, 0.5f, Time.deltaTime * 4);
				Wheels [2].motorTorque = 0;
				Wheels [3].motorTorque = 0;
				if (audiosource.pitch >= 1) {
					audiosource.pitch = audiosource.pitch - 0.01f;
				}
			}
			if (carstates == CarStates.Forward) {
			
				Wheels [2].motorTorque = enginepower;
				Wheels [3].motorTorque = enginepower;
				if (audiosource.pitch <= 1.5f) {
					audiosource.pitch = audiosource.pitch + 0.01f;
				}
			}
			if (carstates == CarStates.Reverse) {
				Wheels [2].motorTorque = -enginepower;
				Wheels [3].motorTorque = -enginepower;
				if (audiosource.pitch <= 1.5f) {
					audiosource.pitch = audiosource.pitch + 0.01f;
				}
			}
			
		}
	}
	public void OnBeginDrag(PointerEventData eventData)
	{

	}
	public void OnDrag(PointerEventData eventData)
	{
		// Low values mean forward and high values mean reverse; between 0.4 and 0.6 the state is
		// left as it was. isUpclicked and isDownclicked latch once the handle nears each end, and
		// Help waits for both.
		if (scrollerbar.value < 0.4f) {
			carstates = CarStates.Forward;
			if(scrollerbar.value < 0.1f)
			{
				isUpclicked = true;
			}
		}
		if (scrollerbar.value > 0.6f) {
			carstates = CarStates.Reverse;
			if(scrollerbar.value > 0.95f)
			{
				isDownclicked = true;
			}
		}

	}
	public void OnEndDrag(PointerEventData eventData)
	{

		carstates = CarStates.Neutral;
	}
	public void StopSound()
	{
		audiosource.audio.Stop();
	}
	
}
