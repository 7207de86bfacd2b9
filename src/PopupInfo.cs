/*
 * Shows a one-line banner that stays fully opaque for show_time seconds, then fades out over
 * flash_time and hides itself. Show activates the object first, because coroutines cannot start on
 * an inactive object. It also stops any running fade, so a new message restarts the timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс для отображения всплывающего сообщения 
/// </summary>
public class PopupInfo : MonoBehaviour
{
    // Текст баннера
    public Text label;

    // Время жизни
    public float show_time;

    // Время затухания
    public float flash_time;

    /// <summary>
    /// Отображение баннера
    /// </summary>
    /// <param name="text">Текст баннера</param>
    public void Show(string text)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        label.text = text;
        StartCoroutine("cr_Show");
    }

    /// <summary>
    /// Корутина отображения баннера
    /// </summary>
    /// <returns></returns>
    IEnumerator cr_Show()
    {
        Color col = Color.white;
        float t = flash_time;
        label.color = col;

        yield return new WaitForSeconds(show_time);
        while (t > 0)
        {
            yield return null;

            t -= Time.deltaTime;
            // For example, flash_time 2 with 0.5 seconds left gives an alpha of 0.25.
            col.a = t / flash_time;
            label.color = col;
        }
        gameObject.SetActive(false);
    }
}
