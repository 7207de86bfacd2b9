/*
 * Shows one task's text and its progress in two UI text fields. SetProgress writes a line such as
 * "Completed: 2/5" for now 2 and req 5. HideProgress blanks that line and leaves the task text in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Элемент игрового интерфейса для отображения задачи
/// </summary>
public class MissionBox : MonoBehaviour
{
    /// <summary>
    /// Задача
    /// </summary>
    public Text task;

    /// <summary>
    /// Прогресс
    /// </summary>
    public Text progress;


    /// <summary>
    /// Установка текста
    /// </summary>
    /// <param name="text">Текст</param>
    public void SetText(string text)
    {
        task.text = text;
    }


    /// <summary>
    /// Установка прогресса
    /// </summary>
    /// <param name="now">Текущее количество</param>
    /// <param name="req">Требуемое количество</param>
    public void SetProgress(int now, int req)
    {
        progress.text = string.Format("Completed: {0}/{1}", now.ToString(), req.ToString());
    }


    /// <summary>
    /// Прятать прогресс
    /// </summary>
    public void HideProgress()
    {
        progress.text = string.Empty;
    }
}
