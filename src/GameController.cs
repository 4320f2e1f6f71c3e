/*
 * Runs one gameplay scene. At start it shows only the car whose name is saved in PlayerPrefs,
 * loads sounds and sprites from Resources, clears the static game-over and pause flags, and starts
 * a Timer with this scene's time limit. Other scripts read IsGameOver and IsGamePaused to stop
 * their updates, and they end the level through GameOverMessage. The buttons pause, resume,
 * restart, go to the next level or return to the menu; each one that loads a scene first sets
 * Time.timeScale back to 1, so the new scene does not start frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour,IEventSystemHandler,IPointerDownHandler {
	public delegate void DisableGuiEvent();
	public DisableGuiEvent disableguiEvent;
	public EventTrigger.TriggerEvent onPointerDown;
	
	public GameObject PauseButton;
	public GameObject PauseDialoge;
	public GameObject GameControls;
	
	public GameObject TimeGameOver;
	public GameObject ScoreGameOver;
	public GameObject GameOverDialoge;
	public GameObject GameOverImage;
	public static bool IsGamePaused;

	public GameObject Nextbutton;
	public static bool IsGameOver;
	public Sprite GameOver;
	public Sprite timeUp;
	Button pausebutton;
	Timer timer;
	public static int[] TimerPerlevel;  //Time in secs
	public static int[] TotalMilageperlevel; //total number of distances or minarals to carry  until level complete
	AudioSource audiosource;
	AudioClip win;
	AudioClip buttonclick;
	AudioClip crashsound;
	//debugging
	public Text text;
	public Button RaceButton;
	Rotation[] rotation;
	public GameObject[] Cars;
	Light[] lights;
	bool toggle;
	
	GameObject environmentlight;
	public Button Lights;
	public void OnPointerDown(PointerEventData eventData)
	{

	}

	void Awake () {
		
		
	}
	void Start () {
		environmentlight = GameObject.Find("Lights");
		ActiveSelectedCar ();
	
		audiosource = transform.gameObject.AddComponent<AudioSource> ();
		audiosource.rolloffMode = AudioRolloffMode.Linear;
		
		win = (AudioClip)Resources.Load ("Sounds/win", typeof(AudioClip));
		buttonclick = Resources.Load ("Sounds/ButtonClick", typeof(AudioClip)) as AudioClip;
		crashsound = Resources.Load ("Sounds/crash", typeof(AudioClip)) as AudioClip;
		timeUp = Resources.Load<Sprite> ("Dialogs/TIMES-UP");
		// These flags are static, so they keep their values across scene loads and are reset here
		// for each new scene.
		IsGameOver = false;
		IsGamePaused = false;
		pausebutton = PauseButton.GetComponent<Button>();
	
		timer = new GameObject("Timer").AddComponent<Timer>();
		// Rotation components are collected once here; any created later are not paused by
		// PauseGame or GameOverMessage.
		rotation = (Rotation[])FindObjectsOfType(typeof(Rotation));
		TimerPerlevel = new int[]{60,60,60,100,100,120,120,60,120,120};
		TotalMilageperlevel = new int[]{4,7,10,13,15};
		// Gameplay scenes start at index 2, so scene 2 reads entry 0 (60 seconds) and scene 11
		// reads entry 9 (120 seconds). With ten entries, only scenes 2 to 11 have a limit.
		createTimer (TimerPerlevel[Application.loadedLevel-2]);
		if (Application.platform == RuntimePlatform.Android) {
			AdsTest.ShowLeadboltAudioAD ();
		}
	}
	public void CrashSoundPlay()
	{
		audio.PlayOneShot (crashsound);
	}
	
	
	void ActiveSelectedCar()
	{
		foreach (GameObject obj in Cars) {
			// Every car is turned off except those whose name matches the saved Carname; lights
			// comes from the match, and if several match, the last one wins.
			if(obj.name == PlayerPrefs.GetString("Carname"))
			{
				obj.SetActive(true);
				lights = obj.GetComponentsInChildren<Light>();
				
			}
			else
			{
				obj.SetActive(false);
				
			}
		}
	}
	public void OnandOffLights()
	{
		// toggle flips between the car's lights on with the scene's Lights object hidden, and the
		// reverse.
		if (!toggle) {
			foreach (Light l in lights) {
				l.enabled = true;
			}
			environmentlight.SetActive (false);
			toggle = true;
		} else {
			foreach (Light l in lights) {
				l.enabled = false;
			}
			environmentlight.SetActive (true);
			toggle = false;
		}
	}
	public void PauseGame()
	{
		if (!IsGameOver) {
			audio.PlayOneShot (buttonclick);
			pausebutton.interactable = false;
			PauseDialoge.SetActive (true);
			GameControls.SetActive (false);
			IsGamePaused = true;
			foreach (Rotation r in rotation) {
				r.Pause (true);
			}
			// A timeScale of 0 freezes physics and time-based updates; ResumeGame sets it back to
			// 1 before Disappear restores the controls.
			Time.timeScale = 0;
		}
	}
	public void ResumeGame()
	{
		audio.PlayOneShot (buttonclick);
		pausebutton.interactable = true;
		Time.timeScale = 1;
		Disappear ();
	}
	void Disappear()
	{
		PauseDialoge.SetActive (false);
		GameControls.SetActive (true);
		foreach (Rotation r in rotation) {
			r.Pause (false);
		}
		IsGamePaused = false;
	}
	public void RestartGame()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		AdsTest.ShowLeadboltIntertestial ();
		}
		audio.PlayOneShot (buttonclick);
		Time.timeScale = 1;
		// Reloading the current index rebuilds the scene, and Start then resets the flags and the
		// timer.
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void NextButton()
	{
		AdsTest.ShowChatboost ();
		audio.PlayOneShot (buttonclick);
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void MainMenuButton()
	{
		audio.PlayOneShot (buttonclick);
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}
	Timer createTimer(int time)
	{
		timer.SetTimeDuration (time);
		timer.Start ();
		
		return timer;
		
	}
	//message=1  win   2 queit   3 time up
	public void GameOverMessage(int messageID)
	{
		
		// Every handled ID sets IsGameOver and pauses the timer and all Rotations. Winning shows
		// the score dialog and plays the win clip, while 2 and 3 show their sprite and remove
		// SmoothFollow so the camera stops following. Any other ID only triggers the Android
		// interstitial below.
		if (messageID == 1) {
			IsGameOver = true;
			timer.pause ();
			Createdialoge(null);
			audio.PlayOneShot (win);
			GameControls.SetActive (false);
			foreach (Rotation r in rotation) {
				r.Pause (true);
				
			}
		}
		if (messageID == 2) {
			IsGameOver = true;
			timer.pause ();
			
			Createdialoge(GameOver);
			GameControls.SetActive (false);
			foreach (Rotation r in rotation) {
				r.Pause (true);
				
			}
			Destroy(transform.GetComponent<SmoothFollow>());
		}
		if (messageID == 3) {
			Debug.Log("here");
			IsGameOver = true;
			timer.pause ();
			Createdialoge(timeUp);
			GameControls.SetActive (false);
			foreach(Rotation r in rotation)
			{
				r.Pause (true);
				
			}
			Destroy(transform.GetComponent<SmoothFollow>());
		}
		if(Application.platform == RuntimePlatform.Android)
		{
		AdmobAd.Instance().LoadInterstitialAd(false);
		}	
	}
	void Createdialoge(Sprite obj)
	{
		if(obj == null )
		{
		GameOverDialoge.SetActive (true);
		TimeGameOver.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Seconds").ToString () + " Sec";
		ScoreGameOver.GetComponent<Text> ().text = ScoreCalculator ().ToString ();
		// levels holds the count of unlocked levels, and finishing scene n raises it to n-1
		// level's successor: scene 2 lifts a value of 1 or less to 2. Scenes below 11 show the
		// Next button.
		if (PlayerPrefs.GetInt ("levels",1) <= (Application.loadedLevel - 1)) {
			PlayerPrefs.SetInt ("levels", (Application.loadedLevel - 1) + 1);
		}
		if (Application.loadedLevel < 11) {
			Nextbutton.SetActive (true);
		} else {
		     Nextbutton.SetActive (false);
		}
		}
		else
		{
		  GameOverDialoge.SetActive (true);
			TimeGameOver.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Seconds").ToString () + " Sec";
		    // Loss dialogs show the saved score as it is, without calling ScoreCalculator.
		    ScoreGameOver.GetComponent<Text> ().text = PlayerPrefs.GetInt("Score").ToString();
		    GameOverImage.GetComponent<Image>().sprite = obj; 
		    Nextbutton.SetActive (false);
		}
	}
	int ScoreCalculator()
	{
		int score;
		if (PlayerPrefs.GetInt ("Score") != 0) {
			// A nonzero saved score adds 1000 * loadedLevel - 1; for example, 1000 in scene 3
			// becomes 1000 + 2999 = 3999. A zero score starts at 1000. The result is saved, so
			// each win adds to a running total.
			score = PlayerPrefs.GetInt ("Score") + (1000 * Application.loadedLevel - 1);
		} else {
			score = 1000;
		}
		PlayerPrefs.SetInt ("Score",score);
		return score;
		
		
	}
}
