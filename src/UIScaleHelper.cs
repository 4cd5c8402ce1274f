using UnityEngine;

public class UIScaleHelper : MonoBehaviour {
	public bool liveUpdate;
	public float scale = 0.5f;

	// Use this for initialization
	void Start () {
		UpdatePosition ();
	}
	
	// Update is called once per frame
	void Update () {
		if (liveUpdate) {
			UpdatePosition ();
		}
	}

	private void UpdatePosition() {
		// Z scale becomes zero; liveUpdate lets inspector changes apply while running.
		this.gameObject.transform.localScale = new Vector3 (scale, scale);
	}
}
