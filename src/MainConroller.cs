using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Класс основынйх настроек сцены
/// </summary>
public class MainConroller : MonoBehaviour
{
    // Синглтон
    public static MainConroller Instance;

    // Контроллер задач
    public TaskController taskController;

    // Игрок
    public GameObject player;

    // Пул для слежения видимости объектов
    public MonoPull pull;

    // Меню победы
    public WinScreen winMenu;

    /// <summary>
    /// When world woke up
    /// </summary>
    private void Awake()
    {
        Instance = this;
        pull.Init();
        Control.AddScore(0);
    }

    /// <summary>
    /// Initalization
    /// </summary>
    void Start()
    {
#if UNITY_ANDROID
        NewAdMob.ad.ShowAd();
        NewAdMob.ad.ShowBanner();
#endif
        taskController.MissionCompleted += ShowWinMenu;
        PlayerData.instance.LoadData();
    }

    /// <summary>
    /// Отображение меню после выполнения миссии
    /// </summary>
    void ShowWinMenu()
    {
        StartCoroutine(InvokeAdOnWin());
        Control.control.SetPause(true);

        if (PlayerData.missionLevel == PlayerData.highestLevel)
        {
            if (PlayerData.missionLevel < 15)
                PlayerData.highestLevel++;
        }

        Control.AddScore(taskController.rewards[PlayerData.missionLevel]);
        PlayerData.instance.SaveData();

        winMenu.Show(taskController.rewards[PlayerData.missionLevel]);

        PlayerData.instance.SaveData();

    }

    /// <summary>
    /// Показ рекламы после выполнения уровня
    /// </summary>
    /// <returns></returns>
    IEnumerator InvokeAdOnWin()
    {
        float timeElapsed = 0;
        while (timeElapsed < 2)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
#if UNITY_ANDROID
        NewAdMob.ad.ShowAd();
#endif
    }

    /// <summary>
    /// Remove time delayiong
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Turn time on
    /// </summary>
    public void Play()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Restart scene
    /// </summary>
    public void Restart()
    {
        Control.control.SetPause(false);
        Play();
        SceneManager.LoadScene("cottageLevel");
    }

    /// <summary>
    /// Return in menu
    /// </summary>
    public void Menu()
    {
        Control.control.SetPause(false);
        Play();
        SceneManager.LoadScene("menu");
    }

    public void NextLevel()
    {
        Control.control.SetPause(false);
        Play();
        PlayerData.missionLevel++;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("cottageLevel");
    }

    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        PlayerData.missionLevel = PlayerData.highestLevel;
        SceneManager.LoadScene("cottageLevel");
    }

}
