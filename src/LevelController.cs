/*
 * Builds the level select grid when the scene starts. Each frame it hides the account box and
 * returns to the title scene when Escape is released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
	
	public GameObject levelBox;

	void Start()
	{
		float xPos, yPos;
		float xLeft = -1.92f, yTop = 1.92f;
		float xBox = 0.62f;
		float yBox = 0.75f;
		float space = 0.2f;
		int current = 0;
		// Five rows of six boxes give levels 1 to 30 in reading order. For example, row 1, column
		// 2 is level 9, at x -1.92+2*0.82=-0.28 and y 1.92-0.95=0.97.
		for (int i = 0; i < 5; i++) {
		    yPos = yTop - i * (yBox + space);

		    for (int j = 0; j < 6; j++) {
		        xPos = xLeft + j * (xBox + space);
                current++;

		        GameObject box = Instantiate(levelBox, new Vector3(xPos, yPos), Quaternion.identity);

                // Boxes for levels with no levelStar entry are still created but get no level
                // display.
                if (GameManager.Instance.levelStar.ContainsKey(current))
                {
                     box.GetComponent<LevelBoxController>().DisplayLevel(current, GameManager.Instance.levelStar[current]);
                }
		    }
		}
	}

	void Update()
	{
        if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameManager.Instance.ChangeScene(GameManager.SceneName.Title);
		}
		HudManager.Instance.DisplayAccountBox(false);
	}
}
