/*
 * Fills the labels ScoreNum1 to ScoreNum5 from the pipe-separated "HighScores" preference, which
 * HighScoreLib.SaveHighScore keeps sorted. When no key is saved, all five places start as the
 * "99999999" empty marker.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HighScore : MonoBehaviour {
	
	void Start() {
		int nCount = 5;
		var high_scores = new UnityScript.Lang.Array(nCount);
		string note = "HighScores";
		GameObject go = null;
		if (PlayerPrefs.HasKey (note)) {	//キーが有ればスコアを文字列から読み込む
			high_scores = PlayerPrefs.GetString (note).Split ('|');
		} else {							//キーが無ければ、"99999999" (String) をセットしておく
			for (var i=0; i<nCount; i++) {
				high_scores[i] = "99999999";
			}
		}
		for (var i = 1; i <= nCount; ++i) {
			go = GameObject.Find("ScoreNum"+i);
			// Empty places show "---". Saved scores are zero-padded, for example "00000012.30",
			// and display as "12.30秒".
			if(!object.Equals(high_scores[i-1], "99999999")) {
				((exSpriteFont)go.GetComponent(typeof(exSpriteFont))).text = String.Format("{0:0.00}秒", Convert.ToDouble(high_scores [i - 1]));
			} else {
				((exSpriteFont)go.GetComponent(typeof(exSpriteFont))).text = "---";
			}
		}
	}
	
	virtual public void Main () {}
	
	void Update () {
	}
}
