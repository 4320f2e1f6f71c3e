/*
 * Shows the main menu and dispatches its taps. On the first load, Start fades a splash image in
 * and out and invokes SetMainMenu after 2 seconds. On later loads, the static IsgameStarted is
 * already true, so the menu is built at once. SetRefrences clones the menu prefab and finds its
 * buttons by name. Update raycasts from ControllerCamera on each mouse-down and calls the handler
 * for the object hit. While the exit dialog is open, isActive is true, which blocks Play, Exit and
 * MoreApps but not Yes and No.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour {

	public GameObject Play;
	public GameObject Exit;
	public Camera ControllerCamera;

	RaycastHit hit;
	public AudioClip click;
	public GameObject ExitDialoge;
	public GameObject Yes;
	public GameObject No;
	/// <summary>
	/// Set by Exitbutton and cleared by On_noClick; it keeps clicks behind the open exit dialog
	/// from firing.
	/// </summary>
	bool isActive;
	public Image spriterenderer;
	public Color mainColor;
	public Color secondcolor;
	/// <summary>
	/// Static, so it keeps its value across scene loads and the splash runs only until SetMainMenu
	/// first sets it.
	/// </summary>
	public static bool IsgameStarted = false;
	public GameObject Mainmenu;
	public GameObject MoreApps;
	GameObject Garagebutton;
	AndroidJavaObject jo;
	AndroidJavaClass jc;

	void Start () 
	{
		// Must run before any scene reads the "Carname" preference; when it is missing or empty it
		// becomes "Bus1".
		Initializebus ();

		if (Application.platform == RuntimePlatform.Android)
		{
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SMART_BANNER,AdmobAd.AdLayout.BOTTOM_CENTER);
			AdmobAd.Instance().ShowBannerAd();
			AdmobAd.Instance().ShowInterstitialAd();
			AdsTest.InitializeUnityAds(false);
			AdsTest.InitializeAdsColony();
			AdsTest.InitializeChartboost();
			AdsTest.ResetToggles();
		}


		mainColor = new Color (1, 1, 1); 
		// Same white with alpha 0.6, so the splash pulses between fully opaque and 60 percent.
		secondcolor = new Color (1, 1, 1, 0.6f);
		if (!IsgameStarted)
		{
			Invoke("SetMainMenu",2);
		}

		if (IsgameStarted)
		{
			spriterenderer.gameObject.SetActive(false);
			SetRefrences();
		}
	}

	void Initializebus()
	{
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("Carname")))
		{
			PlayerPrefs.SetString("Carname","Bus"+1);
		}
	}

	void Update () 
	{
		if (!IsgameStarted)
		{
			// PingPong(Time.time * 0.5, 1) rises from 0 to 1 over 2 seconds and falls back over 2
			// more; at Time.time 1 it gives 0.5 and alpha 0.8.
			spriterenderer.material.color = Color.Lerp(mainColor, secondcolor, Mathf.PingPong(Time.time * 0.5f, 1));
		}

		if (IsgameStarted)
		{
			Ray ray = ControllerCamera.ScreenPointToRay (Input.mousePosition);
			// The ray is cast every frame, but only a frame with the button pressed down acts on
			// the hit.
			if (Physics.Raycast (ray, out hit))
			{
				if (Input.GetMouseButtonDown (0))
				{
					if (hit.collider.gameObject == Play && !isActive)
					{
						Playbutton ();
					}
					
					if(hit.collider.gameObject == Exit && !isActive)
					{
						Exitbutton();
					}
					
					if (hit.collider.gameObject == Yes)
					{
						Onyesclick();
					}
					
					if (hit.collider.gameObject == No)
					{
						On_noClick ();
					}

					if (hit.collider.gameObject == MoreApps && !isActive)
					{
						MoreAppsLink();
					}
			
				}
			}
		}
	}

	public void MoreAppsLink()
	{
		GetComponent<AudioSource> ().PlayOneShot (click);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}
	
	public void Playbutton()
	{
		// Loads by build index, so reordering scenes in the build settings changes the target.
		Application.LoadLevel (1);
	}

	public void Gotgarage()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		Application.LoadLevel(12);
	}
	
	void Exitbutton()
	{
		ExitDialoge.SetActive (true);
		isActive = true;
		GetComponent<AudioSource>().PlayOneShot(click);
	}
	
	public void Onyesclick()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		Application.Quit ();
	}

		public void Button_Rateus(){
		GetComponent<AudioSource>().PlayOneShot(click);
		// Opens the store page through a market URI rather than a web link.
		Application.OpenURL ("market://details?id=com.example.construction.crane");
	}
	
	public void Click_tutorial(){
		GetComponent<AudioSource>().PlayOneShot(click);
		Application.LoadLevel (12);
	}
	
	void On_noClick()
	{
		isActive = false;
		GetComponent<AudioSource>().PlayOneShot(click);
		ExitDialoge.SetActive (false);
	}
	

	void SetRefrences()
	{
		GameObject MainMenuItem;
		// The clone is placed where the prefab sits and is activated before the lookups, because
		// GameObject.Find returns only active objects.
		MainMenuItem = (GameObject)Instantiate (Mainmenu, Mainmenu.transform.position, Mainmenu.transform.rotation);
		MainMenuItem.SetActive (true);

		Play = GameObject.Find ("Play");
		Exit = GameObject.Find ("exit");
		Yes = GameObject.Find ("Yes");
		No = GameObject.Find ("No");
		MoreApps = GameObject.Find ("MoreApps");
		Garagebutton = GameObject.Find ("Garage");

		
		// A missing key reads as 0, so the first menu shows a Unity Ads video, and each later menu
		// build alternates with AdColony.
		if (PlayerPrefs.GetInt ("ads_vid") == 0) 
		{
			StartCoroutine (AdsTest.displayunityads ());
			PlayerPrefs.SetInt("ads_vid",1);
		}
		else
		{
			StartCoroutine(AdsTest.DisplayColonyAds());
			PlayerPrefs.SetInt("ads_vid",0);
		}
	}

	void SetMainMenu()
	{
		IsgameStarted = true;
		// Restores full opacity before hiding the splash image.
		spriterenderer.material.color = new Color (1, 1, 1, 1);
		spriterenderer.gameObject.SetActive (false);
		SetRefrences ();
	}
	
}
