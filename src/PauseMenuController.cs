/*
 * Slides a pause panel between its starting position and a hidden spot 10 units above it, drawn on
 * a GUI sorting layer and titled with the current level. Start records both spots and parks the
 * panel hidden. DisplayMenu then picks the target and speed, and Update eases the panel toward
 * that target each frame.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{

    public TextMesh textMesh;

    private bool isActive;

    Vector3 hidePosition;
    Vector3 displayPosition;
    Vector3 nextPosition;

    private float speed =  10f;
    // Use this for initialization
    void Start ()
    {

        // set sorting layer of the menu as GUI
        GetComponent<MeshRenderer>().sortingLayerName = "GUI-3";
        GetComponent<MeshRenderer>().sortingOrder = 10;


        textMesh.text = "PAUSE - LEVEL " + GameManager.Instance.level + "\n\n";
        displayPosition = transform.position;
        hidePosition = displayPosition + new Vector3(0,10,0);
        transform.position = hidePosition;
    }
	
	// Update is called once per frame
	void Update () {
        if(isActive == false) return;

        // With speed 10 and a 0.02 s frame, step is 0.2, so each frame covers a fifth of the
        // remaining distance; Lerp clamps step at 1.
        float step = Time.deltaTime * speed;

        transform.position = Vector3.Lerp(transform.position, nextPosition, step); 

        if(transform.position == nextPosition)
        {
            isActive = true;
        }
	}

    public void DisplayMenu(bool isShow)
    {
        gameObject.SetActive(true);
        speed = isShow ? 10 : 2;
        nextPosition = isShow ? displayPosition : hidePosition;

        isActive = true;
    }
}
