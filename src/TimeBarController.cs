/*
 * Counts down level time by shrinking and sliding a bar. It removes one of three stars at each
 * third and ends the game when the bar is empty. It waits until GameManager reports that the game
 * has started, then advances only while the game is not paused and not over. timeState holds the
 * stars left and feeds GetResult. Restart puts the bar, the stars and the state back, then waits
 * for the next start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeBarController : MonoBehaviour
{
    public GameObject[] stars;

    public GameObject timecore;

    public AudioClip audioClock;

    bool isTimePause;

    bool isTimeStart;

    Vector3 originalPosition;

    Vector3 originalScale;

    float speed = 0.045f;
    float scaleSpeed = 1f;
    float moveSpeed = 1.2f;
    int timeState = 3;

    // Use this for initialization
    void Start()
    {
        originalScale = timecore.transform.localScale;
        originalPosition = timecore.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTimeStart)
        {
            isTimeStart = GameManager.Instance.isGameStarted;
            if (!isTimeStart) return;
        }
        else {
            if (isTimePause || GameManager.Instance.isGameOver) return;
        
            // Scale x shrinks by 0.045 per second, so starting from x 1 the bar empties in about
            // 22 seconds. The position moves toward x -2.3 at 1.2 × 0.045 per second.
            timecore.transform.localScale = Vector3.MoveTowards(timecore.transform.localScale, new Vector3(0, 1), scaleSpeed * Time.deltaTime * speed);

            timecore.transform.position = Vector3.MoveTowards(timecore.transform.position, new Vector3(-2.3f, timecore.transform.position.y), moveSpeed * Time.deltaTime * speed);
            
            // The checks are chained, so at most one star goes per frame, and each threshold fires
            // only when timeState matches it.
            if (timecore.transform.localScale.x <= 0.66f && timeState == 3)
            {
                SoundManager.Instance.PlaySingle(audioClock);

                stars[0].SetActive(false);
                Debug.Log("Time out 1");
                timeState--;
            }
            else if (timecore.transform.localScale.x <= 0.33f && timeState == 2)
            {
                SoundManager.Instance.PlaySingle(audioClock);

                stars[1].SetActive(false);
                Debug.Log("Time out 2");
                timeState--;
            }
            else if (timecore.transform.localScale == new Vector3(0, 1) && timeState == 1)
            {
                SoundManager.Instance.PlaySingle(audioClock);

                stars[2].SetActive(false);
                Debug.Log("Time out 3");
                timeState--;

                StartCoroutine(goingToTimeout());
            }
        }
    }

    public void Pause(bool isPause = true)
    {
        isTimePause = isPause;
    }

    public void Restart() {
        timeState = 3;
        isTimeStart = false;
        isTimePause = false;

        timecore.transform.position = originalPosition;
        timecore.transform.localScale = originalScale;

        foreach (GameObject s in stars) s.SetActive(true);
    }

    IEnumerator goingToTimeout() {
        yield return new WaitForSeconds(0.5f);

        GameManager.Instance.GameOver();
    }

    public Dictionary<string, int> GetResult() {
        Dictionary<string, int> r = new Dictionary<string, int>();
        r.Add("star", timeState);
        // For example, two stars left with scale x 0.5 gives 2 × 200 + 250 = 650.
        r.Add("score", timeState * 200 + (int) (timecore.transform.localScale.x * 500));

        return r;
    }
}
