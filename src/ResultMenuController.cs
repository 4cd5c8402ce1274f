/*
 * Shows an end-of-level panel that slides down from 10 units above its starting position, using
 * the same easing as the pause panel. Win and Lose fill in the title, the win or lose icon, the
 * stars, the score or try-again text and the button icons, then call DisplayMenu to start the
 * slide. Start must run first so the display and hide positions exist before DisplayMenu targets
 * them.
 */
using UnityEngine;

public class ResultMenuController : MonoBehaviour
{

    public GameObject[] stars;
    public TextMesh textMesh;
    public GameObject scoreGameObject; 
    public GameObject tryagainGameObject; 

    public GameObject buttonCenter;
    public GameObject buttonRight;

    public GameObject winIcon;
    public GameObject loseIcon;
    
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

        // The score and try-again texts get the panel's layer and order so they draw at the same
        // depth as the panel instead of behind it.
        scoreGameObject.GetComponent<MeshRenderer>().sortingLayerName = "GUI-3";
        scoreGameObject.GetComponent<MeshRenderer>().sortingOrder = 10;

        tryagainGameObject.GetComponent<MeshRenderer>().sortingLayerName = "GUI-3";
        tryagainGameObject.GetComponent<MeshRenderer>().sortingOrder = 10;

        displayPosition = transform.position;
        hidePosition = displayPosition + new Vector3(0,10,0);

        transform.position = hidePosition;
    }
	
	// Update is called once per frame
	void Update () {
        if(isActive == false) return;

        float step = Time.deltaTime * speed;

        // Eases by a fraction of the remaining distance each frame, so the panel slows as it nears
        // the target; Unity's Vector3 equality is approximate, so the check below can still match.
        transform.position = Vector3.Lerp(transform.position, nextPosition, step); 

        if(transform.position == nextPosition)
        {
            isActive = true;
        }
	}

    public void DisplayMenu(bool isShow)
    {
        gameObject.SetActive(true);
        // Showing moves five times faster than hiding: at 0.02 s per frame, step is 0.2 versus
        // 0.04.
        speed = isShow ? 10 : 2;
        nextPosition = isShow ? displayPosition : hidePosition;

        isActive = true;
    }

    public void Win(int star, int score)
    {
        // Only the first three stars can light up; a count of zero or less lights none, the rest
        // are hidden so none carry over from an earlier victory, and stars must hold three entries.
        for(int i = 0 ; i < 3 ; i++)
        {
            if(i < star)
            {
                stars[i].SetActive(true);
                stars[i].GetComponent<Animator>().SetInteger("status", 2);
            }
            else stars[i].SetActive(false);
        }

        // The newlines pad the score text above and below.
        scoreGameObject.GetComponent<TextMesh>().text = "\n" + score + "\n";

        textMesh.text = "Victory\n\n";

        winIcon.SetActive(true);
        loseIcon.SetActive(false);

        scoreGameObject.SetActive(true);
        tryagainGameObject.SetActive(false);

        // The center button becomes a restart button on victory, and the right one becomes next.
        buttonCenter.GetComponent<CommonButtonController>().ReloadIcon(CommonButtonController.ButtonState.Restart);
        buttonCenter.SetActive(true);

        buttonRight.GetComponent<CommonButtonController>().ReloadIcon(CommonButtonController.ButtonState.Next);
        DisplayMenu(true);
    }

    public void Lose()
    {
         textMesh.text = "OOPS\n\n";

        winIcon.SetActive(false);
        loseIcon.SetActive(true);

        scoreGameObject.SetActive(false);
        tryagainGameObject.SetActive(true);

        // Every star is hidden here, so a defeat never shows stars left over from an earlier
        // victory.
        foreach(GameObject star in stars)
        {
            star.SetActive(false);
        }

        // The center button's icon is switched to the star state even though the button is hidden
        // right after.
        buttonCenter.GetComponent<CommonButtonController>().ReloadIcon(CommonButtonController.ButtonState.Star);
         buttonCenter.SetActive(false);

        buttonRight.GetComponent<CommonButtonController>().ReloadIcon(CommonButtonController.ButtonState.Restart);
        DisplayMenu(true);
    }
    
}
