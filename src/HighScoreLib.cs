using UnityEngine;
using System;

[System.Serializable]
public class HighScoreLib : MonoBehaviour {

	/// <summary>
	/// Returns the 1-based rank of the stored entry that equals the score to two decimals, or 0 if
	/// none matches. Empty places ("99999999") never match.
	/// </summary>
	static public int CheckRankIn(string new_score, int highScoreSize) {
		string nScore = string.Format("{0:0.00}", Convert.ToDouble(new_score));
		var high_scores = new UnityScript.Lang.Array(highScoreSize);
		var rank = 0;

		string note = "HighScores";
		if (PlayerPrefs.HasKey (note)) {	//キーが有ればスコアを文字列から読み込む
			high_scores = PlayerPrefs.GetString (note).Split ('|');
		} else {							//キーが無ければ、"99999999" (String) をセットしておく
			for (var i=0; i<highScoreSize; i++) {
				high_scores[i] = "99999999";
			}
		}
		for (var i=0; i<highScoreSize; i++) {
			var hScore = string.Format("{0:0.00}", Convert.ToDouble(high_scores[i]));
			if (hScore == nScore && !object.Equals(high_scores[i], "99999999")) {
				return rank = i + 1;
			}
		}
		return rank;
	}	
	static public string NewRecordText(string new_score, int highScoreSize) {
		int rank = CheckRankIn (new_score, highScoreSize);
		return (rank == 0) ? "" : (rank == 1) ? rank + "st" : (rank == 2) ? rank + "nd" : (rank == 3) ? rank + "rd" : rank + "th"; 
	}

	static public void SaveHighScore(string new_score, int highScoreSize) {
			// The lost-round marker is never saved.
			if(new_score == "99999999") {
				return ;
			}
            var high_scores = new UnityScript.Lang.Array(highScoreSize);
			
			string note = "HighScores";
			if (PlayerPrefs.HasKey (note)) {	//キーが有ればスコアを文字列から読み込む
				high_scores = PlayerPrefs.GetString (note).Split ('|');
			} else {							//キーが無ければ、"99999999" (String) をセットしておく
				for (var i=0; i<highScoreSize; i++) {
					high_scores[i] = "99999999";
				}
			}
			// Zero-padding to eight integer digits makes the string sort match numeric order. For
			// example, 12.3 becomes 00000012.30, which sorts before 99999999.
			var new_scores = string.Format("{0:00000000.00}", UnityScript.Lang.UnityBuiltins.parseFloat(new_score));//{0:00}のようなフォーマット概要は　覚えるも良し　調べるも良し

			high_scores.Add (new_scores);
			high_scores.sort ();
			// One entry is added and then index highScoreSize is removed, so the list keeps its
			// size and the slowest time drops out.
			high_scores.RemoveAt(highScoreSize);//一番低いスコアを削除
			PlayerPrefs.SetString (note, high_scores.join ("|"));
			PlayerPrefs.Save ();//sets will be written immediately
	}

	virtual public void Main () {}
}
