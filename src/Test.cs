using UnityEngine;

public class Test : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Fires only if this object has a collider.
	/// </summary>
	void OnMouseDown(){
		Debug.Log ("clicked");
	}

	/// <summary>
	/// Public so a UI button can call it.
	/// </summary>
	public void dofunction(){
		Debug.Log ("clicked");
	}
}
