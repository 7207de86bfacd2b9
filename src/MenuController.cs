/*
 * Drives the level-select menu. Start loads saved progress. Choosing a scene opens the level grid
 * in the Free regime, or loads the scene straight away at level 0 in the Missions regime.
 * OpenLevels unlocks buttons up to the highest reached level and marks earlier ones completed and
 * the highest one opened. LoadLevel stores the chosen level in PlayerData before loading the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /*
     * Level sprites
     */
    public Sprite lvl_opened;
    public Sprite lvl_completed;

    /*
     * Level buttons
     */
    public Button[] lvl_buttons;

    /*
     * Level container
     * (Parent object in hierarchy)
     */
    public GameObject levelsContainer;

    /*
     * Define whether all levels can be played
     */
    [SerializeField] private bool openAllLevels;


    /*
     * Game regime
     */
    public GameRegime gameRegime = GameRegime.Free;
    /*
     * Level scene name
     */
    public string levelName = string.Empty;


    /// <summary>
    /// Select the free game regime
    /// </summary>
    public void SetGameRegimeFree()
    {
        gameRegime = GameRegime.Free;
    }


    /// <summary>
    /// Select missions game regime
    /// </summary>
    public void SetGameRegimeMissions()
    {
        gameRegime = GameRegime.Missions;
    }


    /// <summary>
    /// Load player data
    /// </summary>
    void Start()
    {
        PlayerData.instance.LoadData();
    }


    /// <summary>
    /// Event on level selection
    /// </summary>
    public void OnSceneChonsen(string sceneName)
    {
        // Keeps the scene name so the one-argument LoadLevel can open this scene later.
        levelName = sceneName;

        if (gameRegime == GameRegime.Free)
        {
            OpenLevels();
            levelsContainer.SetActive(true);
        }
        else
        {
            LoadLevel(0, sceneName);
        }
    }


    /// <summary>
    /// Interact unlocked levels
    /// </summary>
    public void OpenLevels()
    {
        int levelsTo = 0;
        if (openAllLevels)
        {
            levelsTo = 15;
        }
        else
        {
            { levelsTo = PlayerData.highestLevel; }
        }
        // For example, highestLevel 3 marks buttons 0 to 2 completed. Button 2 is then switched
        // back to the opened sprite below, which leaves buttons 0 and 1 completed.
        for (int i = 0; i < levelsTo; i++)
        {
            lvl_buttons[i].interactable = true;
            lvl_buttons[i].GetComponent<Image>().sprite = lvl_completed;
        }
        // A highestLevel of 0 is raised to 1, so the opened button index is 0 and the first level
        // stays playable.
        if (PlayerData.highestLevel - 1 < 0)
            PlayerData.highestLevel++;
        lvl_buttons[PlayerData.highestLevel - 1].interactable = true;
        lvl_buttons[PlayerData.highestLevel - 1].GetComponent<Image>().sprite = lvl_opened;
    }


    /// <summary>
    /// Select level
    /// </summary>
    /// <param name="lvl"></param>
    public void LoadLevel(int lvl)
    {
        LoadLevel(lvl, levelName);
    }


    /// <summary>
    /// Load level
    /// </summary>
    public void LoadLevel(int lvl, string scene)
    {
        PlayerData.missionLevel = lvl;
        SceneManager.LoadScene(scene);
    }


    /// <summary>
    /// Очистка всех сохранений
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
}
