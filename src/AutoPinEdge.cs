/*
 * Pins the object to a screen viewport point, once at Start or every frame when liveUpdate is set.
 */
using UnityEngine;

public class AutoPinEdge : MonoBehaviour {
	public bool liveUpdate;
	public Vector2 cornerVector = new Vector2 (0f, 1f);
	public Vector2 offsetVector = new Vector2 (0f, 0f);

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
		// Viewport (0,1) is the top-left corner, z 10 sits ten units in front of the camera, and
		// offset is added in world units.
		this.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(cornerVector.x, cornerVector.y, 10)) + new Vector3(offsetVector.x, offsetVector.y, 0);
	}
}
