/*
 * Shows a round button's Restart or Pause icon, swaps to a pressed icon while held and runs the
 * matching GameController action on release. The state value indexes both icon arrays: 0 is
 * Restart and 1 is Pause. Presses and releases are ignored while the game is paused.
 */
using UnityEngine;

public class CircleButtonController : MonoBehaviour
{
    public GameObject[] normalObjects;
    public GameObject[] activeObjects;

    public CircleButtonState state;

    public enum CircleButtonState
    {
        Restart,
        Pause
    }

    // Use this for initialization
    void Start()
    {
        ReloadIcon();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every icon in both arrays is hidden first, so only one stays visible; e.g. state Pause with
    /// isActive true shows only activeObjects[1].
    /// </summary>
    void ReloadIcon(bool isActive = false)
    {
        foreach (GameObject e in normalObjects) e.SetActive(false);
        foreach (GameObject e in activeObjects) e.SetActive(false);

        if (isActive)
            activeObjects[(int)state].SetActive(true);
        else normalObjects[(int)state].SetActive(true);
    }

    void OnMouseDown()
    {
        if (GameManager.Instance.isPauseGame) return;

        ReloadIcon(true);
    }

    void OnMouseUp()
    {
        if (GameManager.Instance.isPauseGame) return;

        switch (state)
        {
            case CircleButtonState.Restart:
                GameController.Instance.Restart();
                break;
            case CircleButtonState.Pause:
                GameController.Instance.Pause();
                break;
            default:
                break;
        }

        ReloadIcon(false);
    }

    public void doitnow() {
        Debug.Log("abc do it now");
    }
}

/// <summary>
/// Collider checks return this: result marks a match, and callers cast resultObject to GameObject
/// and extraObject to an int collider type.
/// </summary>
[System.Serializable]
public class ReturnSet
{
    public bool result;

    public object resultObject;
	public object extraObject;
}
