/*
 * Runs a per-level mission countdown shown in a UI text. Start looks up the current mission level
 * in levels. If it is found, Start shows the text, hooks OnTimeRunOut and counts down the seconds
 * at the same index of time; if not, the text stays hidden and no countdown runs. When the task
 * controller reports the mission completed, a flag is set, so at expiry the timer only deactivates
 * instead of ending the game as lost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
/// <summary>
/// Класс управления игровым таймером
/// </summary>
public class Timer : MonoBehaviour
{
    /// <summary>
    /// Текст таймера
    /// </summary>
    public Text timerText;

    /// <summary>
    /// Оставшееся время
    /// </summary>
    private float residualTime;

    /// <summary>
    /// Массив уровней
    /// </summary>
    public int[] levels;

    /// <summary>
    /// Массив времени для уровней
    /// </summary>
    public float[] time;

    /// <summary>
    /// Флаг завершения миссии игроком
    /// </summary>
    private bool missionComplete = false;

    /// <summary>
    /// Событие при выходе времени
    /// </summary>
    public event Action TimeRunOut;

    /// <summary>
    /// Старт игры
    /// </summary>
    void Start()
    {
        //by default timer is inactive
        timerText.gameObject.SetActive(false);
        //time when where missions are active, ater missions activates
        //lowest time below timer is activated
        int res = -1;
        for (int i = 0; i < levels.Length; i++)
        {
            // levels and time are parallel arrays. For example, with levels {2, 5} and time {60,
            // 90}, mission level 5 gets a 90 second countdown.
            if (PlayerData.missionLevel == levels[i])
            {
                res = i;
                timerText.gameObject.SetActive(true);
                TimeRunOut += OnTimeRunOut;
            }
        }
        if (res != -1)
        {
            StartCountDown(time[res]);
        }
        MainConroller.Instance.taskController.MissionCompleted += PlayerCompletedMission;
    }

    /// <summary>
    /// Метод заверения миссии
    /// </summary>
    private void PlayerCompletedMission()
    {
        missionComplete = true;
    }

    /// <summary>
    /// Метод истечения времени
    /// </summary>
    void OnTimeRunOut()
    {
        if (!missionComplete)
        {
            Control.GameOver(false);    //GameOver, time is run out!
        }
        else
        {
            gameObject.SetActive(false);   //do nothing, mission is completed
        }
    }

    /// <summary>
    /// Отсчет
    /// </summary>
    /// <param name="seconds">Секунды</param>
    public void StartCountDown(float seconds)
    {
        residualTime = seconds;
        timerText.text = residualTime.ToString();
        StartCoroutine(CountDown());
    }

    /// <summary>
    /// Корутина для таймера
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDown()
    {
        while (residualTime > 0)
        {
            // Counts in whole-second steps of scaled time, so timeScale 0 also halts the
            // countdown. AddTime extends the loop while it is still running.
            yield return new WaitForSeconds(1.0f);
            residualTime -= 1.0f;
            UpdateText();
        }
        TimeRunOut();
    }

    /// <summary>
    /// Обновление текста
    /// </summary>
    private void UpdateText()
    {
        // Clamps the display at zero, because a non-whole start such as 2.5 ends at -0.5.
        timerText.text = Mathf.Max(0.0f, residualTime).ToString();
    }

    /// <summary>
    /// Добавление времени
    /// </summary>
    /// <param name="amountOfTime">Прибавляемое время</param>
    public void AddTime(float amountOfTime)
    {
        residualTime += amountOfTime;
    }
}
