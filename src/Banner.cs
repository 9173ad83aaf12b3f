/*
 * Start, ShowBanner and Main all have empty bodies here, so the component does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Banner : MonoBehaviour {
	void Start () {
	}
	
	virtual public void ShowBanner()
	{
	}
	
	virtual public void Main () {}
}
