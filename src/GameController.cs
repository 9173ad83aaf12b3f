/*
 * Runs a timed sorting round. Awake resets the shared static state, restores the saved sound
 * setting and lays out twelve pieces labelled 1–12 in shuffled order. Start runs a 3-2-1 countdown
 * that unpauses play and starts the timer. Update handles pause, resume and home clicks, drags
 * pieces tagged Garbage within fixed bounds, and shows elapsed seconds. Garbage reads nextNumber
 * and writes time and pause. GameOver reads time after the round.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController : MonoBehaviour {
	/// <summary>
	/// These statics are shared with Button, Garbage and GameOver, and they survive scene loads,
	/// which is why Awake sets them again.
	/// </summary>
	[System.NonSerialized]
	public static GameObject button_sound_onGameObject;
	[System.NonSerialized]
	public static GameObject button_sound_offGameObject;
	public GameObject numberGameObject;
	private GameObject bgGameObject;
	[System.NonSerialized]
	public static GameObject scoreGameObject;
	[System.NonSerialized]
	public static int score;
	[System.NonSerialized]
	public static bool sound_on;
	/// <summary>
	/// Pause stays true from Awake until the countdown ends. While it is true, no drag can start
	/// and the timer does not advance.
	/// </summary>
	[System.NonSerialized]
	public static bool pause;
	[System.NonSerialized]
	public static int sound;
	[System.NonSerialized]
	public static float speed;
	private bool selected;
	private GameObject selectedGameObject;
	/// <summary>
	/// Holds the elapsed seconds of the round. Garbage overwrites it with 99999999 when the round
	/// is lost, and GameOver checks for that value.
	/// </summary>
	[System.NonSerialized]
	public static float time;
	private float start_time;
	private bool timer_start;
	private GameObject countdown1GameObject;
	private GameObject countdown2GameObject;
	private GameObject countdown3GameObject;
	private GameObject BackgroundCountdownGameObject;
	/// <summary>
	/// The label that may go into the trash next, from 1 to 12; Garbage sets it to 13 once all
	/// twelve are placed.
	/// </summary>
	[System.NonSerialized]
	public static int nextNumber;
	
	void Awake() {
		GameController.button_sound_onGameObject = GameObject.Find("button_sound_on");
		GameController.button_sound_offGameObject = GameObject.Find("button_sound_off");
		GameController.scoreGameObject = GameObject.Find("Score");
		GameController.score = 0;
		GameController.sound_on = true;
		GameController.pause = true;
		selected = false;
		GameController.nextNumber = 1;
		bgGameObject = GameObject.Find("Background");
		
		// The setting defaults to 1 (on) if it was never saved. A stored 0 swaps the buttons the
		// same way Button does.
		GameController.sound = PlayerPrefs.GetInt("Sound", 1);
		if(GameController.sound == 0) {
			var offPosition = GameController.button_sound_offGameObject.transform.position;
			offPosition.x = GameController.button_sound_onGameObject.transform.position.x;
			GameController.button_sound_offGameObject.transform.position = offPosition;
			var onPosition = GameController.button_sound_onGameObject.transform.position;
			onPosition.x = 400;
			GameController.button_sound_onGameObject.transform.position = onPosition;
		}
		
		// The grid is 4 columns by 3 rows: x = -350, -120, 110, 340 and y = -250, 0, 250. Each
		// piece gets the same shuffled number as its label and its name, and Garbage parses that
		// name to check the order.
		var count = 0;
		string[] number = new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12"};
		RandomizeBuiltinArray(number);
		for (var i = 0; i < 4; i++) { 
			for (var j = 0; j < 3; j++) { 
				var go = (GameObject)Instantiate(numberGameObject, new Vector3((i * 230) - 350, (j * 250) - 250, -0.5f), Quaternion.identity);
				((exSpriteFont)go.transform.Find("Number").gameObject.GetComponent(typeof(exSpriteFont))).text = number[count];
				go.name = number[count];
				count++;
			}
		}
	}
	
	/// <summary>
	/// In-place Fisher–Yates shuffle. Random.Range with int bounds excludes the upper bound, so r
	/// lies in 0..i. For i = 11, r is one of 0..11, and that element is swapped into the last slot.
	/// Arrays of length 0 or 1 are left unchanged.
	/// </summary>
	virtual public void RandomizeBuiltinArray(object[] arr)
	{
		for(var i = arr.Length-1; i > 0; i--)
		{
			var r = Random.Range(0, i+1);
			var tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
		Debug.Log(arr);
	}
	
	/// <summary>
	/// If the scene has no BackgroundCountdown object, the countdown never runs, so pause stays
	/// true and the timer never starts.
	/// </summary>
	void Start () {
		countdown1GameObject = GameObject.Find("Countdown1");
		countdown2GameObject = GameObject.Find("Countdown2");
		countdown3GameObject = GameObject.Find("Countdown3");
		BackgroundCountdownGameObject = GameObject.Find("BackgroundCountdown");
		if(BackgroundCountdownGameObject) {
			StartCoroutine(Countdown());
		}
	}
	
	/// <summary>
	/// Moves the countdown backdrop on screen and hides digits 1 and 2, leaving 3 as the scene set
	/// it. Then it shows 2 after 1.5 s and 1 a second later. After one more second it moves the
	/// backdrop to x = 10000, records the start time and unpauses, for 3.5 s in all.
	/// </summary>
	virtual public IEnumerator Countdown() {
		var onScreen = BackgroundCountdownGameObject.transform.position;
		onScreen.x = 0;
		BackgroundCountdownGameObject.transform.position = onScreen;
		
		countdown1GameObject.active = false;
		countdown2GameObject.active = false;
		yield return new WaitForSeconds(1.5f);
		countdown2GameObject.active = true;
		countdown3GameObject.active = false;
		yield return new WaitForSeconds(1);
		countdown1GameObject.active = true;
		countdown2GameObject.active = false;
		yield return new WaitForSeconds(1);
		var offScreen = BackgroundCountdownGameObject.transform.position;
		offScreen.x = 10000;
		BackgroundCountdownGameObject.transform.position = offScreen;
		time = 0;
		start_time = Time.time;
		timer_start = true;
		GameController.pause = false;
	}
	
	/// <summary>
	/// Button clicks are checked first. A click on any other collider is recorded as the selection,
	/// and the drag only starts when that object is tagged Garbage and play is running.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if(Physics.Raycast(ray, out hitInfo, 10000)) {
				if("button_pause" == hitInfo.collider.gameObject.name) {
				// Pause only works while play is running. It brings the pause backdrop to x = 0
				// and sets timeScale to 0.
				if(GameController.pause == false) {
					GameController.pause = true;
					var onScreen = bgGameObject.transform.position;
					onScreen.x = 0;
					bgGameObject.transform.position = onScreen;
					Time.timeScale = 0;
					}
				}
				// Resume returns early, so the resume button is not recorded as the selected
				// object.
				if("button_resume" == hitInfo.collider.gameObject.name) {
					GameController.pause = false;
					var offScreen = bgGameObject.transform.position;
					offScreen.x = 10000;
					bgGameObject.transform.position = offScreen;
					Time.timeScale = 1f;
					return ;
				}
				if("button_home" == hitInfo.collider.gameObject.name) {
					var offScreen = bgGameObject.transform.position;
					offScreen.x = 10000;
					bgGameObject.transform.position = offScreen;
					Time.timeScale = 1f;
					Application.LoadLevel("Home");
				}
				selectedGameObject = hitInfo.collider.gameObject;
				if(hitInfo.collider.gameObject.tag == "Garbage") {
					if(GameController.pause == false) {
						selected = true;
					}
				}
				Debug.Log(selectedGameObject.name);
			}
			// On a paused press frame, dragging and the timer update are skipped. Later frames
			// still check pause themselves.
			if(GameController.pause == true) {
				return ;
			}
		}
		if(Input.GetMouseButton(0)) {
			if(selected == true) {
				if(GameController.pause == false) {
					if(selectedGameObject != null) {
						var pos = Input.mousePosition;
						pos = Camera.main.ScreenToWorldPoint(pos);
						// Each axis follows the pointer only while the pointer is inside its
						// range. With the pointer at x = 500, the piece keeps its last x but can
						// still follow y.
						if(pos.x > -391 && pos.x < 391) {
							var piecePosition = selectedGameObject.transform.position;
							piecePosition.x = pos.x;
							selectedGameObject.transform.position = piecePosition;
						}
						
						if(pos.y > -583 && pos.y < 286) {
								var piecePosition = selectedGameObject.transform.position;
								piecePosition.y = pos.y;
								selectedGameObject.transform.position = piecePosition;
						}
					}
				}	
			}
		}
		// Releasing the button ends the drag; a new press on a Garbage piece is needed to drag
		// again.
		if(Input.GetMouseButtonUp(0)) {
			selected = false;
		}
		if(timer_start == true) {
			if(GameController.pause == false) {
				// Time.time is scaled, so it does not advance while timeScale is 0, and paused
				// time is not counted. For example, 12.3 s shows as "12.30秒".
				time = Time.time - start_time;
				((exSpriteFont)scoreGameObject.GetComponent(typeof(exSpriteFont))).text = string.Format("{0:0.00}秒", time);
			}
		}
	}
	
	virtual public void Main () {}
}
