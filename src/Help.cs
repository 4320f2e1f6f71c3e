/*
 * Walks the player through the controls one at a time. Each step marks one entry in Buttons with a
 * pulsing arrow and a picture, then waits for that control to be used. The camera step waits for
 * five presses of the view button, and the throttle and Scroller steps wait for the handle to
 * reach both ends. After the last step, scene 0 loads one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour {
	public enum ButtonsType
	{
	/// <summary>
	/// currentHelp indexes Buttons, arrows and Images together and goes up by one per step, so all
	/// three follow this order from camera to scoob.
	/// </summary>
	camera, enginethrottle,bodyrotater,elevator,armbend,scoob,wait
	};
	ButtonsType buttontype;
	public GameObject[] Buttons;
	public Sprite[] Images;
	public Image renderImage;
	public GameObject[] arrows;
	int currentHelp;
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			AdmobAd.Instance ().LoadInterstitialAd (false);
		}
		SetItweenObject (arrows [currentHelp]);
		buttontype = ButtonsType.camera;

	}
	
	// Update is called once per frame
	void Update () {
	switch (buttontype)
		{
		case ButtonsType.camera:
			// Five presses take CameraScript through its whole cycle once, back to the left view.
			if(Buttons[currentHelp].GetComponent<CameraScript>().click == 5)
			{
				Buttons[currentHelp].GetComponent<Button>().interactable = false;
				arrows[currentHelp].SetActive(false);
				currentHelp++;
				arrows [currentHelp].SetActive (true);
				renderImage.sprite = Images[currentHelp];
				SetItweenObject (arrows [currentHelp]);
				buttontype = ButtonsType.enginethrottle ;
			}
			break;
		case ButtonsType.enginethrottle:
			// Each step enables its scrollbar every frame until the step is done, then disables
			// it, so a finished control can no longer be moved.
			Buttons[currentHelp].GetComponent<Scrollbar>().interactable = true;
			if(Buttons[currentHelp].GetComponent<Engine>().isUpclicked && Buttons[currentHelp].GetComponent<Engine>().isDownclicked)

			{
				Buttons[currentHelp].GetComponent<Scrollbar>().interactable = false;
				arrows[currentHelp].SetActive(false);
				currentHelp++;
				arrows [currentHelp].SetActive (true);
				renderImage.sprite = Images[currentHelp];
				SetItweenObject (arrows [currentHelp]);
				buttontype = ButtonsType.bodyrotater ;
			}
			break;
		case ButtonsType.bodyrotater:
			Buttons[currentHelp].GetComponent<Scrollbar>().interactable = true;
			if(Buttons[currentHelp].GetComponent<Scroller>().isUpclicked && Buttons[currentHelp].GetComponent<Scroller>().isDownclicked)
			{
				Buttons[currentHelp].GetComponent<Scrollbar>().interactable = false;
				arrows[currentHelp].SetActive(false);
				currentHelp++;
				arrows [currentHelp].SetActive (true);
				renderImage.sprite = Images[currentHelp];
				SetItweenObject (arrows [currentHelp]);
				buttontype = ButtonsType.elevator ;
			}
			break;
		case ButtonsType.elevator:
			Buttons[currentHelp].GetComponent<Scrollbar>().interactable = true;
			if(Buttons[currentHelp].GetComponent<Scroller>().isUpclicked && Buttons[currentHelp].GetComponent<Scroller>().isDownclicked)
			{
				Buttons[currentHelp].GetComponent<Scrollbar>().interactable = false;
				arrows[currentHelp].SetActive(false);
				currentHelp++;
				arrows [currentHelp].SetActive (true);
				renderImage.sprite = Images[currentHelp];
				SetItweenObject (arrows [currentHelp]);
				buttontype = ButtonsType.armbend ;
			}
			break;
		case ButtonsType.armbend:
			Buttons[currentHelp].GetComponent<Scrollbar>().interactable = true;
			if(Buttons[currentHelp].GetComponent<Scroller>().isUpclicked && Buttons[currentHelp].GetComponent<Scroller>().isDownclicked)
			{
				Buttons[currentHelp].GetComponent<Scrollbar>().interactable = false;
				arrows[currentHelp].SetActive(false);
				currentHelp++;
				arrows [currentHelp].SetActive (true);
				renderImage.sprite = Images[currentHelp];
				SetItweenObject (arrows [currentHelp]);
				buttontype = ButtonsType.scoob ;
			}
			break;
		case ButtonsType.scoob:

			Buttons[currentHelp].GetComponent<Scrollbar>().interactable = true;
			if(Buttons[currentHelp].GetComponent<Scroller>().isUpclicked && Buttons[currentHelp].GetComponent<Scroller>().isDownclicked)
			{
				Buttons[currentHelp].GetComponent<Scrollbar>().interactable = false;
				arrows[currentHelp].SetActive(false);
				// The wait state matches no case, so from here Update does nothing while Invoke
				// counts down.
				Invoke("LoadLevel", 1f);
				buttontype = ButtonsType.wait ;
			}
			break;
	
		}
	}
	void SetItweenObject(GameObject obj)
	{
	
		// The arrow scales linearly to 0.7 and back, taking 0.6 seconds each way, and a z scale of
		// 0 flattens it.
		iTween.ScaleTo (obj, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear
		                                  , "time", 0.6f));

	}
	void LoadLevel()
	{
		Application.LoadLevel (0);
	}
}
