/*
 * Locks a button for a cooldown and shows the time left as an image fill that shrinks from full to
 * empty. Init sets the duration, and StartCD disables the button and starts a per-frame coroutine
 * that re-enables it when the time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс кнопки с таймером для кулдауна
/// </summary>
public class CD_Button : MonoBehaviour
{
    // Подложка
    public Button button;

    // Изображение
    public Image fill;

    // Время
    float time;

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="cd">Время</param>
    public void Init(float cd)
    {
        this.time = cd;
    }

    /// <summary>
    /// Старт кулдауна
    /// </summary>
    public void StartCD()
    {
        this.button.interactable = false;
        this.fill.enabled = true;
        this.fill.fillAmount = 1;
        StartCoroutine("cr_Timer");
    }

    /// <summary>
    /// Корутина таймера
    /// </summary>
    /// <returns></returns>
    IEnumerator cr_Timer()
    {
        float t = this.time;

        while(t > 0)
        {
            // Frame update
            yield return null;

            t -= Time.deltaTime;
            // For example, with a 4 second cooldown, 1 second in gives a fill of 3/4 = 0.75.
            fill.fillAmount = t / time;
        }
        this.button.interactable = true;
        this.fill.enabled = false;
    }
}
