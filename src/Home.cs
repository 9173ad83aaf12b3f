/*
 * Start, Update and Main all have empty bodies here.
 */
using UnityEngine;

[System.Serializable]
public class Home : MonoBehaviour {	
	void Start () {
	}
	
	void Update () {
	}

	virtual public void Main () {}
}
