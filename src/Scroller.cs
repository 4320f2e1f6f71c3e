/*
 * Turns a UI scrollbar into a spring-return lever that rotates objecttorotate. While dragging, a
 * value above 0.5 sets movement 1 and a value below 0.5 sets movement 2. Update turns movement
 * into steady rotation at speed degrees per second. A body rotates freely about y; any other part
 * rotates about x, clamped to minRotation and maxRotation. On drag end, movement returns to 0, the
 * looping crane sound stops, and Update eases the bar back to the middle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Scroller : MonoBehaviour,IBeginDragHandler, IEventSystemHandler,IDragHandler,IEndDragHandler{

	public int movement;
	public Transform objecttorotate;
	public int maxRotation;
	public int minRotation;
	public float speed;
	/// <summary>
	/// Angles build up in this field rather than being read back from the transform, so x stays
	/// within the signed range that the clamp expects.
	/// </summary>
	public Vector3 currentEular;
	public bool isBody;
	AudioClip cranesounds;
	AudioSource source;
	public bool isUpclicked;
	/// <summary>
	/// Latched true near the ends of the bar and not cleared anywhere in this class.
	/// </summary>
	public bool isDownclicked;
	void Start()
	{
		movement = 0;
		currentEular = objecttorotate.localRotation.eulerAngles;
		cranesounds = Resources.Load("Sounds/Crane", typeof(AudioClip)) as AudioClip;
		source = objecttorotate.transform.GetComponent<AudioSource>();
	}
	
	void Update()
	{

		if(isBody)
		{
			if(movement == 1)
			{
				
				currentEular.y += speed * Time.deltaTime;
				objecttorotate.localRotation = Quaternion.Euler(currentEular.x,currentEular.y,currentEular.z);
			}
			if(movement == 2)
			{
				
				currentEular.y -= speed * Time.deltaTime;
				objecttorotate.localRotation = Quaternion.Euler(currentEular.x,currentEular.y,currentEular.z);
			}
		}
		else
		{
			if(movement == 1)
			{
				
				currentEular.x += speed * Time.deltaTime;
				currentEular.x = Mathf.Clamp(currentEular.x ,minRotation,maxRotation);
				objecttorotate.localRotation = Quaternion.Euler(currentEular.x,currentEular.y,currentEular.z);
			}
			if(movement == 2)
			{
				
				currentEular.x -= speed * Time.deltaTime;
				currentEular.x = Mathf.Clamp(currentEular.x ,minRotation,maxRotation);
				objecttorotate.localRotation = Quaternion.Euler(currentEular.x,currentEular.y,currentEular.z);
			}
		}

		if(movement == 0)
		{
			// Moves a fraction of deltaTime × 5 toward 0.5 each frame; at 60 fps, a value of 1.0
			// becomes about 0.958 after one frame.
			GetComponent<Scrollbar>().value = Mathf.Lerp(GetComponent<Scrollbar>().value,0.5f,Time.deltaTime * 5);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		source.clip = cranesounds;
		source.loop = true;
		source.Play();
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		// A value of exactly 0.5 matches neither test and leaves movement unchanged; a bar that is
		// not interactable is ignored.
		if(GetComponent<Scrollbar>().value >0.5f && GetComponent<Scrollbar>().IsInteractable())
		{
			movement = 1;
			if(GetComponent<Scrollbar>().value >0.95f)
			{
				isDownclicked = true;
			}
		}
		if(GetComponent<Scrollbar>().value < 0.5f && GetComponent<Scrollbar>().IsInteractable())
		{
			movement = 2;
			if(GetComponent<Scrollbar>().value < 0.1f)
			{
				isUpclicked = true;

			}
		}
	}
	
	
	public void OnEndDrag(PointerEventData eventData)
	{
		// Stopping here lets Update start recentering the bar.
		movement = 0;
		source.clip = null;
		source.Stop();
	}

	void StopSound()
	{
		source.Stop();
	}

}
