/*
 * Runs one play scene. It publishes itself as the static Instance, toggles pause with Escape and
 * shows the win or lose result once GameManager reports game over. Pause and Resume keep
 * GameManager's pause flag, the backdrop, the menus and the time bar in step. Restart resets the
 * game and the time bar and then resumes. isCheckGameDone makes the result show once per round,
 * and Restart clears it. NextLevel loads the final scene after level 30; otherwise it advances the
 * level and reloads the main scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject pauseMenu;

    public GameObject resultMenu;

    public GameObject timeBar;

    public GameObject backdrop;

    public static GameController Instance { get; private set; }

    bool isCheckGameDone;

    // Use this for initialization
    void Start()
    {
        Instance = this;

        GameManager.Instance.InitGame(false);

        backdrop.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);

        backdrop.SetActive(false);

        pauseMenu.SetActive(true);
        resultMenu.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameManager.Instance.isPauseGame) Resume();
            else Pause();
        }

        if (HudManager.Instance.isAvatarLoadDone) {
            HudManager.Instance.DisplayAccountBox(true);
        }

        if (GameManager.Instance.isGameOver == false || isCheckGameDone) return;

        isCheckGameDone = true;

        backdrop.SetActive(true);

        // If the game ended while paused, both menus are told to hide before the result is shown.
        if (GameManager.Instance.isPauseGame) {
            pauseMenu.GetComponent<PauseMenuController>().DisplayMenu(false);
            resultMenu.GetComponent<ResultMenuController>().DisplayMenu(false);
        }

        if (GameManager.Instance.isWin)
        {
            // The star count and score come from the time bar, and the star count is also stored
            // for the current level.
            Dictionary<string, int> r = timeBar.GetComponent<TimeBarController>().GetResult();

			resultMenu.GetComponent<ResultMenuController>().Win(r["star"], r["score"]);

            GameManager.Instance.UpdateScore(GameManager.Instance.level, r["star"]);
        }
        else resultMenu.GetComponent<ResultMenuController>().Lose();
    }

    public void Pause() {
        GameManager.Instance.PauseGame(true);

        backdrop.SetActive(true);
        pauseMenu.GetComponent<PauseMenuController>().DisplayMenu(true);
        timeBar.GetComponent<TimeBarController>().Pause(true);
    }

    public void Resume() {
        GameManager.Instance.PauseGame(false);

        backdrop.SetActive(false);
        pauseMenu.GetComponent<PauseMenuController>().DisplayMenu(false);
        resultMenu.GetComponent<ResultMenuController>().DisplayMenu(false);

        timeBar.GetComponent<TimeBarController>().Pause(false);
    }

    public void Restart() {
        isCheckGameDone = false;

        GameManager.Instance.RestartGame();

        timeBar.GetComponent<TimeBarController>().Restart();

        GameController.Instance.Resume();
    }

    public void NextLevel() {
        if (GameManager.Instance.level == 30) // Last Level
            SceneManager.LoadScene("Final", LoadSceneMode.Single);
        else
        {
            GameManager.Instance.ChangeNextLevel(0);
            SceneManager.LoadScene("Main", LoadSceneMode.Single);
        }
    }
}
