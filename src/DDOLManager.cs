/*
 * Holds the managers that span scenes: a camera reference, game state, saved progress and the
 * account and log HUD. GameManager and HudManager survive scene loads and destroy any later copy.
 * GameManager reads progress from GameSettings on wake, builds each round through RoundBuilder,
 * and counts drop-outs reported by characters to decide win or loss. It writes stars back through
 * GameSettings, which stores them as JSON in the persistent data folder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour
{
    public Camera cameraObject;

    public static CameraController Instance { get; private set; }

    private void Awake()
    {
        // Each new CameraController replaces the static reference; nothing keeps it across scenes.
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }
}

public class GameManager : MonoBehaviour
{
    public enum SceneName
    {
        Title,
        Level,
        Main
    }

    public static GameManager Instance { get; private set; }
    public int level { get; private set; }
    public bool isGameOver { get; private set; }
    public bool isWin { get; private set; }
    public bool isPauseGame { get; private set; }
    public bool isTutorial { get; private set; }
    public bool isGameStarted { get; private set; }
    public GameSettings gameSettings { get; private set; }
    public Dictionary<int, int> levelStar { get; private set; }

    /// <summary>
    /// totalEnemy comes from SetupScene each round, and dieEnemy counts non-player drop-outs toward
    /// it.
    /// </summary>
    private RoundBuilder roundBuilder;
    private int totalEnemy;
    private int dieEnemy;
    private int tutorialAllyIndex;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            roundBuilder = GetComponent<RoundBuilder>();
            gameSettings = new GameSettings();
            levelStar = gameSettings.LevelStar;
            // The start level is the number of saved entries, which includes the next unlocked
            // level: a fresh save yields {1:0}, so level 1; after clearing level 1 it is {1:s,
            // 2:0}, so level 2.
            level = levelStar.Count;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    public void InitGame(bool isRestart = false)
    {
        isWin = false;
        isGameOver = false;
        dieEnemy = 0;
        isPauseGame = false;
        isGameStarted = false;
        isTutorial = false;
        tutorialAllyIndex = 0;
        // Only a restart clears the current round's objects before building again.
        if (isRestart)
        {
            roundBuilder.Clear();
        }
        totalEnemy = roundBuilder.SetupScene(level);
    }

    public void RestartGame()
    {
        InitGame(true);
    }

    public void GameOver()
    {
        isPauseGame = true;
        isGameOver = true;
    }

    public void GameObjectDropOut(GameObject obj)
    {
        // check number of enemy
        if (obj.tag == "Player")
        {
            GameOver();
        }
        else
        {
            dieEnemy++;
            if(dieEnemy == totalEnemy)
            {
                isWin = true;
                GameOver();
            }
        }


    }

    public void ChangeNextLevel(int _level = 0)
    {
        // Zero means advance by one: level 4 with no argument becomes 5, while ChangeNextLevel(7)
        // jumps to 7.
        level = _level == 0 ? level + 1 : _level;
    }

    public void PauseGame(bool isPause = true)
    {
        this.isPauseGame = isPause;
    }

    public void Tutorial(int tutorialIndex)
    {
        isTutorial = true;
        // Maps a tutorial index to the ally number whose click ends the tutorial: index 2 expects
        // Ally3 and index 3 expects Ally2.
        int[] tutorialIndexs = new int[] { 0, 1, 3, 2, 4, 5, 6 };
        tutorialAllyIndex = tutorialIndexs[tutorialIndex];
    }

    public bool IsClickable(GameObject obj)
    {
        if (isPauseGame)
        {
            return false;
        }
        if (isTutorial)
        {
            // Contains is used rather than equality because instantiated objects carry a (Clone)
            // suffix. The matching click both ends the tutorial and starts the game; any other
            // click is refused.
            if (obj.name.Contains("Ally" + tutorialAllyIndex))
            {
                isTutorial = false;
                isGameStarted = true;
                return true;
            }
            return false;
        }
        else
        {
            isGameStarted = true;
            return true;
        }
    }

    public void UpdateScore(int level, int star)
    {
        if (levelStar.ContainsKey(level))
        {
            levelStar[level] = star;
        }
        else
        {
            levelStar.Add(level, star);
        }
        // Clearing a level below 30 unlocks the next one with zero stars, and existing entries
        // keep their stars.
        if (level < 30)
        {
            if (!levelStar.ContainsKey(level + 1))
            {
                levelStar.Add(level + 1, 0);
            }
        }
        gameSettings.LevelStar = levelStar;
        gameSettings.Save();
    }

    public void UnlockAllLevel()
    {
        // This fills levels Count+1 through 30 with zero stars in memory only, and the file is
        // written on the next UpdateScore. Dictionary.Add throws if any of those keys exists, so
        // saved keys must run from 1 to Count.
        for (int i = levelStar.Count + 1; i <= 30; i++)
        {
            levelStar.Add(i, 0);
        }
    }

    public void ChangeScene(SceneName scene)
    {
        // Array order must match SceneName's values.
        string[] scenes = new string[] { "Title", "Level", "Main" };
        Debug.Log("Change to scene: " + scenes[(int)scene]);
        SceneManager.LoadScene(scenes[(int)scene]);
    }
}

[System.Serializable]
public class GameSettings
{
    /// <summary>
    /// Progress is stored as one string of level=star pairs joined by &amp;, so {1:3, 2:0} becomes
    /// 1=3&amp;2=0. The getter parses a new dictionary on each read and yields {1:0} when nothing
    /// is saved; the setter rebuilds the string and saves.
    /// </summary>
    public Dictionary<int, int> LevelStar
    {
        get
        {
            Dictionary<int, int> levelStar = new Dictionary<int, int>();
            string[] arrays = this.levelStar.Split('&');
            foreach (string s_chunk in arrays)
            {
                if (s_chunk.Trim().Length == 0)
                {
                    continue;
                }
                int level = int.Parse(s_chunk.Split('=')[0]);
                int star = int.Parse(s_chunk.Split('=')[1]);
                levelStar.Add(level, star);
            }
            // for tutorail
            if (levelStar.Count == 0)
            {
                levelStar.Add(1, 0);
            }
            return levelStar;
        }
        set
        {
            levelStar = string.Empty;
            foreach (var key in value.Keys)
            {
                if (levelStar.Trim().Length > 0)
                {
                    levelStar += "&";
                }
                levelStar += key + "=" + value[key];
            }
            Save();
        }
    }

    public string Fullname
    {
        get
        {
            return fullname;
        }
        set
        {
            this.fullname = value;
            Save();
        }
    }

    public string Avatar
    {
        get
        {
            return avatar;
        }
        set
        {
            this.avatar = value;
            Save();
        }
    }

    [SerializeField]
    string fullname = string.Empty;
    [SerializeField]
    string avatar = string.Empty;
    [SerializeField]
    string levelStar = string.Empty;

    /// <summary>
    /// Loading in the constructor means each new GameSettings starts with the saved file's values,
    /// or empty fields if there is no file.
    /// </summary>
    public GameSettings()
    {
        Load();
    }

    private string GetSavePath()
    {
        return Application.persistentDataPath + "/GameSettings.json";
    }

    public void Save()
    {
        // JsonUtility writes the [SerializeField] fields, not the properties.
        string json = JsonUtility.ToJson(this);
        System.IO.File.WriteAllText(GetSavePath(), json);

    }
    public void Load()
    {
        if (System.IO.File.Exists(GetSavePath()))
        {
            string dataAsJson = System.IO.File.ReadAllText(GetSavePath());
            JsonUtility.FromJsonOverwrite(dataAsJson, this);
        }
    }
}


public class HudManager : MonoBehaviour
{
    public static HudManager Instance { get; private set; }
    public GameObject accountBox;
    public UnityEngine.UI.Image imageAvatar;
    public UnityEngine.UI.Button buttonAvatar;
    public UnityEngine.UI.Text textUsername;
    public UnityEngine.UI.Button buttonUsername;
    public UnityEngine.UI.Text logText;
    public bool isDisplayLog;
    [HideInInspector]
    public bool isAvatarLoadDone;

    private bool isDisplayingAccountBox;
    private Vector3 usernameBoxSize;
    private float speed = 7.5f;
    private float hideUsernameTime;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            accountBox.SetActive(false); 
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isAvatarLoadDone)
        {
            return;
        }
        if (isDisplayingAccountBox)
        {
            // Lerp with t = deltaTime*7.5 closes about 12.5% of the remaining width gap per frame
            // at 60 fps, toward the full text width.
            buttonUsername.GetComponent<RectTransform>().sizeDelta = Vector3.Lerp(buttonUsername.GetComponent<RectTransform>().sizeDelta,
                                                                                        usernameBoxSize, Time.deltaTime * speed);
        }
        else
        {
            // The same Lerp shrinks the width toward zero while keeping the current height.
            buttonUsername.GetComponent<RectTransform>().sizeDelta = Vector3.Lerp(buttonUsername.GetComponent<RectTransform>().sizeDelta,
                                                                                        new Vector3(0, buttonUsername.GetComponent<RectTransform>().sizeDelta.y),
                                                                                        Time.deltaTime * speed);
        }
        // Four seconds after the last toggle, the box starts collapsing.
        if (Time.time >= hideUsernameTime)
        {
            isDisplayingAccountBox = false;
        }
    }

    public void UpdateAccountBox(Texture2D avatarTexture, string username)
    {
        imageAvatar.sprite = Sprite.Create(avatarTexture, new Rect(0, 0, avatarTexture.width, avatarTexture.height), new Vector2(0, 0));
        textUsername.text = username;
        // Width is the text's preferred width plus 34 with height unchanged, and it becomes the
        // target the open animation grows toward.
        buttonUsername.GetComponent<RectTransform>().sizeDelta = new Vector2(textUsername.preferredWidth + 34, buttonUsername.GetComponent<RectTransform>().sizeDelta.y);
        usernameBoxSize = buttonUsername.GetComponent<RectTransform>().sizeDelta;
        isAvatarLoadDone = true;

        ToggleAccount();
    }

    public void DisplayAccountBox(bool isDisplay)
    {
        accountBox.SetActive(isDisplay);
    }

    public void debugLog(string content, bool isAppend = true)
    {
        // Clearing happens even when the log is not displayed.
        if (!isAppend)
        {
            logText.text = string.Empty;
        }
        if (isDisplayLog)
        {
            // Newest entries go on top, each prefixed with the game time.
            logText.text = Time.time + ":" + content + "\n" + logText.text;
        }
        else
        {
            Debug.Log(content);
        }
    }

    public static void Log(string content, bool isAppend = true)
    {
        // Falls back to the console before a HudManager exists, such as during early startup.
        if (Instance == null)
        {
            Debug.Log(content);
            return;
        }
        Instance.debugLog(content, isAppend);
    }

    public void ToggleAccount()
    {
        this.isDisplayingAccountBox = !this.isDisplayingAccountBox;
        hideUsernameTime = Time.time + 4;
    }
}
