using UnityEngine;

public class LevelBoxController : MonoBehaviour
{
    public TextMesh textLevel;
    public GameObject[] stars;

    private int level;

    /// <summary>
    /// Shows an unlocked level's number and stars; only such a box plays its level when tapped.
    /// </summary>
    public void DisplayLevel(int level, int star)
    {
        this.level = level;
        textLevel.text = level.ToString();
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < star);
        }
    }

    void OnMouseDown()
    {
        if (level == 0)
        {
            return;
        }
        GameManager.Instance.ChangeNextLevel(level);
        GameManager.Instance.ChangeScene(GameManager.SceneName.Main);
    }
}
