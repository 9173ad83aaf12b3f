/*
 * Shows the round's result. The 99999999 time that Garbage sets for a lost round shows "---". Any
 * other time is saved into the five-entry high-score list and shown with two decimals.
 */
using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour {
	
	void Start()
	{
		var time = GameController.time;
		var gob = GameObject.Find("Score");
		
		Debug.Log(time);
		if(time == 99999999) {
			((exSpriteFont)gob.GetComponent(typeof(exSpriteFont))).text = "---";
		} else {
			HighScoreLib.SaveHighScore(GameController.time+"", 5);
			((exSpriteFont)gob.GetComponent(typeof(exSpriteFont))).text = string.Format("{0:0.00}秒", time);
			Debug.Log(UnityScript.Lang.UnityBuiltins.parseInt(time*100));
		}
	}
	void Update() {
	}
	
	virtual public void Main () {}
}
