/*
 * Shows a tutorial panel by one-based index and nudges this object right and down each time.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public GameObject[] tutorials;

    public void DisplayTutorial(int index) {
        tutorials[index - 1].SetActive(true);
        transform.position += new Vector3(0.75f, -0.25f);
    }
}
