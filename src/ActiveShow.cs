/*
 * Deactivates its own GameObject when SetActive is called; its other members are empty.
 */
using UnityEngine;

public class ActiveShow : MonoBehaviour {

	public ActiveShow(){

	}

	public void OnEnable(){
	}

	public void SetActive(){
		gameObject.SetActive (false);
	}
}
