/*
 * Belongs to each numbered piece and decides the round when the piece enters a trigger. If the
 * piece touches another Garbage piece, or reaches Trash out of order, the round is lost:
 * GameController.time gets the 99999999 marker, a help panel appears, and the piece blinks before
 * the GameOver scene loads. If the correct number reaches Trash, the piece is removed and the
 * expected number advances.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Garbage : MonoBehaviour {
	public AudioClip audioEffect;
	private bool selected;
	private GameObject selectedGameObject;
	private GameObject help1GameObject;
	private GameObject help2GameObject;
	
	void Start () {
		selected = false;
		help1GameObject = GameObject.Find("Help1");
		help2GameObject = GameObject.Find("Help2");
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
		} 
		if(Input.GetMouseButton(0)) {
        }
		if(Input.GetMouseButtonUp(0)) {
		}
	}
	
	/// <summary>
	/// Hitting another Garbage piece is a loss that shows help panel 2.
	/// </summary>
	virtual public void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Garbage") {
			GameController.time = 99999999;
			StartCoroutine(Help(2));
			StartCoroutine(GameOver(col.gameObject));
		} else if(col.gameObject.name == "Trash") {
			// The piece's name is its number from GameController.Awake. It only counts when that
			// number equals nextNumber; for example, piece "3" is accepted only after 1 and 2.
			if(GameController.nextNumber == UnityScript.Lang.UnityBuiltins.parseInt(this.gameObject.name)) {
				AudioSource.PlayClipAtPoint(audioEffect, transform.position);
				Destroy(this.gameObject);
				GameController.nextNumber = GameController.nextNumber + 1;
				// Reaching 13 means all twelve pieces are in the trash. The real elapsed time is
				// kept, so GameOver saves it.
				if(GameController.nextNumber == 13) {
					Application.LoadLevel("GameOver");
				}
			} else {
				GameController.time = 99999999;
				StartCoroutine(Help(1));
				StartCoroutine(GameOver(col.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Moves the chosen help panel to x = 0 for 2 s, then to x = 5000. Values other than 1 and 2 do
	/// nothing.
	/// </summary>
	virtual public IEnumerator Help(int num) {
		if(num == 1) {
			var onScreen = help1GameObject.transform.position;
			onScreen.x = 0;
			help1GameObject.transform.position = onScreen;
			yield return new WaitForSeconds(2);
			var offScreen = help1GameObject.transform.position;
			offScreen.x = 5000;
			help1GameObject.transform.position = offScreen;
		}
		if(num == 2) {
			var onScreen = help2GameObject.transform.position;
			onScreen.x = 0;
			help2GameObject.transform.position = onScreen;
			yield return new WaitForSeconds(2);
			var offScreen = help2GameObject.transform.position;
			offScreen.x = 5000;
			help2GameObject.transform.position = offScreen;
		}	
	}
	
	/// <summary>
	/// Pauses play and queues six 0.2 s scale tweens, starting every 0.2 s, so the piece shrinks
	/// and regrows three times over 1.2 s. After 2 s the GameOver scene loads.
	/// </summary>
	virtual public IEnumerator GameOver(GameObject go) {
		GameController.pause = true;
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(0, 0, 0)},
				{"time", 0.2f},
				{"delay", 0f}
		});
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(1, 1, 1)},
				{"time", 0.2f},
				{"delay", 0.2f}
		});
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(0, 0, 0)},
				{"time", 0.2f},
				{"delay", 0.4f}
		});
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(1, 1, 1)},
				{"time", 0.2f},
				{"delay", 0.6f}
		});
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(0, 0, 0)},
				{"time", 0.2f},
				{"delay", 0.8f}
		});
		
		iTween.ScaleTo(go, new Hashtable(){
				{"scale", new Vector3(1, 1, 1)},
				{"time", 0.2f},
				{"delay", 1f}
		});
		
		yield return new WaitForSeconds(2);
		Application.LoadLevel("GameOver");
	}
	
	virtual public void Main () {}
}
