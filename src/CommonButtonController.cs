/*
 * A menu or in-game button whose state picks both its visible icon and what a click does. Start
 * shows the icon and, for a Play button with animation on, sets up a pulse that Update runs every
 * frame between 1.4 and 1.5 times the starting scale. Clicks load scenes, call the game controller
 * or toggle background music, after which the icon is refreshed from SoundManager's flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonButtonController : MonoBehaviour
{
    public enum ButtonState
    {
        Play,
        Game,
        SoundOn,
        SoundOff,
        Exit,
        Star,
        Restart,
        Next,
        User
    }

    public enum ExitToScene
    {
        Title,
        Level
    }

    public GameObject[] icons;
    public ButtonState state;
    public ExitToScene exitToScene;
    public bool isPlayResume;
    public bool isPlayAnimationOn = true;
    public GameObject bg;

    /// <summary>
    /// Pulse bounds are multiples of the starting scale; speed is in scale units per second, passed
    /// to MoveTowards.
    /// </summary>
    private float maxZoomScale = 1.5f;
    private float minZoomScale = 1.4f;
    private float speed = 0.5f;
    private Vector3 oriScale;
    private Vector3 maxScale;
    private Vector3 nextScale;

    private bool isUpdateAvatar;

    // Use this for initialization
    void Start()
    {
        ReloadIcon();
        if (state == ButtonState.Play && isPlayAnimationOn)
        {
            oriScale = transform.localScale * minZoomScale;
            maxScale = transform.localScale * maxZoomScale;
            transform.localScale = oriScale;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (state == ButtonState.Play && isPlayAnimationOn)
        {
            float move_step = Time.deltaTime * speed;
            // nextScale starts at zero, so the first frame aims at maxScale, and Unity's
            // approximate Vector3 equality flips the target on arrival. With a starting scale of
            // (1,1,1), the button goes from 1.4 to 1.5 in about 0.35 s, since the gap vector's
            // length is about 0.17.
            if (transform.localScale == nextScale || nextScale == Vector3.zero)
            {
                nextScale = transform.localScale == oriScale ? maxScale : oriScale;
            }
            transform.localScale = Vector3.MoveTowards(transform.localScale, nextScale, move_step);
        }
    }

    public void ReloadIcon(ButtonState _state)
    {
        state = _state;
        ReloadIcon();
    }

    private void ReloadIcon()
    {
        // Icons are indexed by ButtonState's integer value, so icons must hold an entry at each
        // used state's position, in enum order.
        foreach (GameObject icon in icons)
        {
            icon.SetActive(false);
        }
        if (state == ButtonState.SoundOn || state == ButtonState.SoundOff)
        {
            // The SoundOn or SoundOff icon shows, whichever sound state was set, so the icon
            // follows the real playback flag.
            icons[(int)(SoundManager.Instance.isBgSoundPlaying ? ButtonState.SoundOn : ButtonState.SoundOff)].SetActive(true);
        }
        else
        {
            icons[(int)state].SetActive(true);
        }
    }

    private void OnMouseDown()
    {
        switch (state)
        {
            case ButtonState.Play:
                // isPlayResume makes Play continue the paused game in place instead of loading the
                // "Level" scene.
                if (isPlayResume)
                {
                    GameController.Instance.Resume();
                }
                else
                {
                    SceneManager.LoadScene("Level");
                }
                break;
            case ButtonState.Game:
                Debug.Log("Game Clicked");
                break;
            case ButtonState.SoundOn:
            case ButtonState.SoundOff:
                SoundManager.Instance.ToggleBGSound();
                ReloadIcon();
                break;
            case ButtonState.Exit:
                switch (exitToScene)
                {
                    case ExitToScene.Level:
                        SceneManager.LoadScene("Level");
                        break;
                    case ExitToScene.Title:
                        SceneManager.LoadScene("Title");
                        break;
                }
                break;
            case ButtonState.Star:
                Debug.Log("Star Clicked");
                break;
            case ButtonState.Restart:
                GameController.Instance.Restart();
                break;
            case ButtonState.Next:
                GameController.Instance.NextLevel();
                break;
            case ButtonState.User:
                HudManager.Log("User click");
                SDKManager.Instance.zenvovio_login(true);
                break;
        }
    }
}
