using UnityEngine;

public class TitleController : MonoBehaviour
{  
    // Use this for initialization
    void Start()
    {
	}

    // Update is called once per frame
    void Update()
    {
        // Shows the account box every frame once the avatar is loaded.
        if (HudManager.Instance.isAvatarLoadDone)
        {
            HudManager.Instance.DisplayAccountBox(true);
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
			// Escape quits from the title screen.
			Application.Quit();
        }
	}
}
