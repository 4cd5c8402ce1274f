/*
 * Applies the configured sorting layer and order to the attached MeshRenderer once, at Start;
 * later field changes are not reapplied.
 */
using UnityEngine;

public class TextMeshLayer : MonoBehaviour {
	public int sortingOrder;
	public string sortingLayerName = "GUI-1";

	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer> ().sortingLayerName = this.sortingLayerName;
		GetComponent<MeshRenderer> ().sortingOrder = this.sortingOrder;
	}
}
