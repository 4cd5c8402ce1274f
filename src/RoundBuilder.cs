/*
 * Builds one round from level data and tears it down again. SetupScene parses the level's JSON,
 * instantiates a matching prefab for each entry at its converted position, applies setup for each
 * kind, and returns how many entries are enemies. Clear destroys characters and tagged scenery
 * before a restart.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundBuilder : MonoBehaviour
{
    public GameObject[] gameObjects;

    // Use this for initialization
    void Start()
    {

    }

    public int SetupScene(int level)
    {
        int total = 0;
        Dictionary<string, object> data_level = (Dictionary<string, object>)MiniJSON.Json.Deserialize(Common.GetLevelData());
        // Levels are keyed by their number as a string, so level 3 reads the "3" entry.
        List<object> gameobjs_data = (List<object>)data_level[level + string.Empty];
        foreach (Dictionary<string, object> gameobj_data in gameobjs_data)
        {
            // The suffixes 5_1 and 5_2 map to one prefab, so Ally5_2 spawns Ally5 and then gets
            // Transform() below.
            string name = gameobj_data["id"].ToString().Replace("5_1", "5").Replace("5_2", "5");
            float x = float.Parse(gameobj_data["x"].ToString());
            float y = float.Parse(gameobj_data["y"].ToString());
            bool isFlipped = false;
            // Only the key's presence matters; its value is never read.
            if (gameobj_data.ContainsKey("d"))
            {
                isFlipped = true;
            }
            // Enemies are counted from the id, so an enemy entry is counted even if no prefab
            // matches it.
            if (name.Contains("Enemy"))
            {
                total++;
            }
            foreach (GameObject obj in gameObjects)
            {
                if (obj.name == name)
                {
                    GameObject gameObject = Instantiate(obj, Common.GetUnityPos(x, y), Quaternion.identity);
                    // Clones are named after the prefab plus (Clone), so StartsWith still matches.
                    // A flipped tutorial or platform is not flipped; the platform receives the
                    // flag instead.
                    if(gameObject.name.StartsWith("Tutorial"))
                    {
                        int tutorialIndex = int.Parse(gameobj_data["t"].ToString());
                        gameObject.GetComponent<TutorialController>().DisplayTutorial(tutorialIndex);
                        GameManager.Instance.Tutorial(tutorialIndex);                       
                    }
                    else if(gameObject.name.StartsWith("MovingPlatform"))
                    {
                        gameObject.GetComponent<MovingPlatformController>().StartMove(x, float.Parse(gameobj_data["sx"].ToString()), isFlipped);
                    }
                    else if(isFlipped)
                    {
                        gameObject.GetComponent<CommonCharacter>().Flip();
                    }
                    if (name == "Ally5" && gameobj_data["id"].ToString().Contains("_2"))
                    {
                        gameObject.GetComponent<Ally5Controller>().Transform();
                    }
                    break;
                }
            }
        }
        return total;
    }

    public void Clear()
    {
        foreach (CommonCharacter autoChar in FindObjectsOfType<CommonCharacter>())
        {
            Destroy(autoChar.gameObject);
        }
        string[] clearTags = new string[] { "Box", "Ground", "TeleportGate", "Tutorial"};
        foreach (string clearTag in clearTags)
        {
            foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag(clearTag))
            {
                Destroy(gameObject);
            }
        }
    }
}
