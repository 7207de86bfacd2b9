/*
 * Removes its game object at Start unless the current mission level equals levelNumber, so the
 * object appears only on its own level.
 */
using UnityEngine;

/// <summary>
/// Билдовый скрипт на уровне игры, необходимый
/// для уничтожения объекта, если текущий уровень
/// не матчит установленный уровень для объекта
/// </summary>
public class DestroyIfLevelDoesntMatch : MonoBehaviour
{
    // Номер уровня
    public int levelNumber;

    // Use this for initialization
    void Start ()
    {
        if (PlayerData.missionLevel != levelNumber) Destroy(gameObject);
    }
}
