/*
 * Starts a waving animation chosen by the object's name: BlueFlag or RedFlag; an object with any
 * other name plays nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuFlags : MonoBehaviour {
	
	void Start () {
		Debug.Log ("Flag start function");
		if (gameObject.transform.name == "BlueFlag") {
			gameObject.GetComponent<Animator> ().Play ("BlueFlagWave");
		} else if (gameObject.transform.name == "RedFlag") {
			gameObject.GetComponent<Animator> ().Play ("RedFlagWave");
		}
	}
	
	void Update () {

	}
}
