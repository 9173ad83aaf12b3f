// A plain stand-in of the 2D plug-in's sprite-font text renderer: it keeps the text and its two
// colours and draws nothing (the player's show command prints the text).
using UnityEngine;

public class exSpriteFont : MonoBehaviour {
	public string text = "";
	public Color topColor, botColor;
}
