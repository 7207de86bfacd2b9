/*
 * Keeps one instance alive across scene loads and destroys any later copies. It moves
 * Control.score and the player levels between static fields and PlayerPrefs.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance;
    public static int  playerLevel, missionLevel, highestLevel;    

    void Awake()
    {
        if (instance == null)
        {           
            DontDestroyOnLoad(gameObject);
            instance = this;            
            LoadData();
        }
        else if (instance != this)
        {            
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Without the GoldCurrent key, the defaults apply: score 0, player level 1, highest level 1.
    /// </summary>
    public void LoadData()
    {
        if (PlayerPrefs.HasKey("GoldCurrent"))
        {
            Control.score = PlayerPrefs.GetInt("GoldCurrent", Control.score);
            playerLevel = PlayerPrefs.GetInt("PlayerLevel", playerLevel);
            highestLevel = PlayerPrefs.GetInt("HigestLevel", highestLevel);
        }        
        else
        {
            LoadDefault();
        }
          
    }

    void LoadDefault()
    {
        Control.score = 0;
        playerLevel = 1;
        highestLevel = 1;
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", Control.score);
        PlayerPrefs.SetInt("PlayerLevel", playerLevel);
        PlayerPrefs.SetInt("HigestLevel", highestLevel);
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, including the Help flag that Control checks.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
}
