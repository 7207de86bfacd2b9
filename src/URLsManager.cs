/*
 * Keeps a single URLsManager across scene loads and destroys any later duplicate. It opens its two
 * inspector-set addresses with Application.OpenURL and logs each call.
 */
using UnityEngine;

public class URLsManager : MonoBehaviour
{
    public static URLsManager instance;
    public string gameURL;
    public string freeGamesURL;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void OpenGameURL()
    {
        Debug.Log("GameURL");
        Application.OpenURL(gameURL);
    }

    public void OpenFreeGamesURL()
    {
        Debug.Log("FreeGamesURL");
        Application.OpenURL(freeGamesURL);
    }
}
