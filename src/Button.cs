/*
 * Handles left-clicks on menu objects. A ray from the main camera finds the collider under the
 * pointer, and that object's name picks the action: load a scene, open a store search, show an
 * Android ad wall, or toggle sound. Sound toggling goes through GameController's static button
 * references and sound flag, so GameController.Awake must already have run in the same scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Button : MonoBehaviour {
	private GameObject button_sound_onGameObject;
	private GameObject button_sound_offGameObject;
	
	void Start () {
		button_sound_onGameObject = GameObject.Find("button_sound_on");
		button_sound_offGameObject = GameObject.Find("button_sound_off");
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			// The ray reaches 10000 world units, and a click that hits no collider does nothing.
			if(Physics.Raycast(ray, out hitInfo, 10000)) {
				var clickedName = hitInfo.collider.gameObject.name;
				if(clickedName == "button_start") {
					StartCoroutine(buttonDown("button_start"));
					Application.LoadLevel("Game");
				} else if(clickedName == "button_highscore") {
					StartCoroutine(buttonDown("button_highscore"));
					Application.LoadLevel("HighScore");
				} else if (clickedName == "button_home") {
					StartCoroutine(buttonDown("button_home"));
					Application.LoadLevel("Home");
				} else if (clickedName == "button_retry") {
					StartCoroutine(buttonDown("button_retry"));
					Application.LoadLevel("Game");
				} else if (clickedName == "button_help") {
					StartCoroutine(buttonDown("button_help"));
					Application.LoadLevel("Help");
				} else if (clickedName == "button_moregames") {
					Application.OpenURL("market://search?q=pub:Selnodor");
				} else if (clickedName == "button_worldranking") {
					return ;
				} else if (clickedName == "button_moregames_ad") {
					moregameAD();
				} else if (clickedName == "button_sound_on") {
					// Turning sound off swaps the two buttons: the off button takes the on
					// button's x, and the on button is moved aside to x = 400.
					var offPosition = GameController.button_sound_offGameObject.transform.position;
					offPosition.x = GameController.button_sound_onGameObject.transform.position.x;
					GameController.button_sound_offGameObject.transform.position = offPosition;
					var onPosition = GameController.button_sound_onGameObject.transform.position;
					onPosition.x = 400;
					GameController.button_sound_onGameObject.transform.position = onPosition;
					// Storing 0 under "Sound" lets GameController.Awake rebuild the same button
					// layout the next time a scene loads.
					GameController.sound = 0;
					PlayerPrefs.SetInt("Sound", GameController.sound);
				} else if (clickedName == "button_sound_off") {
					// This mirrors the sound-off case: the on button takes the off button's x, the
					// off button goes to x = 400, and 1 is saved under "Sound".
					var onPosition = GameController.button_sound_onGameObject.transform.position;
					onPosition.x = GameController.button_sound_offGameObject.transform.position.x;
					GameController.button_sound_onGameObject.transform.position = onPosition;
					var offPosition = GameController.button_sound_offGameObject.transform.position;
					offPosition.x = 400;
					GameController.button_sound_offGameObject.transform.position = offPosition;
					GameController.sound = 1;
					PlayerPrefs.SetInt("Sound", GameController.sound);
				}
			}
		}
	}
	
	/// <summary>
	/// Creates the ad controller through the Android Java bridge and calls its show method with
	/// Unity's current activity. This needs an Android player, because the bridge classes are only
	/// backed there.
	/// </summary>
	virtual public void moregameAD() {
		var gof = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController", new object[0]);

		var cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		gof.Call("show", new object[] {activity});
	}
	
	/// <summary>
	/// Press feedback: greys the label's top and bottom colours, then sets them to black after 0.1
	/// s. If the named object has no exSpriteFont, the coroutine stops at once.
	/// </summary>
	virtual public IEnumerator buttonDown(string name) {
		if(!GameObject.Find(name).GetComponent(typeof(exSpriteFont))) {
			yield break;
		}
		((exSpriteFont)GameObject.Find(name).GetComponent(typeof(exSpriteFont))).topColor = Color.gray;
		((exSpriteFont)GameObject.Find(name).GetComponent(typeof(exSpriteFont))).botColor = Color.gray;
		yield return new WaitForSeconds(0.1f);
		((exSpriteFont)GameObject.Find(name).GetComponent(typeof(exSpriteFont))).topColor = Color.black;
		((exSpriteFont)GameObject.Find(name).GetComponent(typeof(exSpriteFont))).botColor = Color.black;
	}
	
	virtual public void Main () {}
}
