/*
 * On the level that matches levelNumber, Start moves the object named Player to startPosition's
 * position and rotation. It also moves the object named MainCamera to the same position.
 */
using UnityEngine;

/// <summary>
/// Скрипт для установки стартовой точки для игрока
/// </summary>
public class PlayerStartPosition : MonoBehaviour
{
    /// <summary>
    /// Начальная точка игрока
    /// </summary>
	public Transform startPosition;

    /// <summary>
    /// Уровень, для которого устанавливается базовый старт
    /// </summary>
	public int levelNumber;

    /// <summary>
    /// Ссылка на игрока
    /// </summary>
	private GameObject player;

    /// <summary>
    /// Установка Игрока на начальную позицию
    /// </summary>
	void Start ()
    {
        if (PlayerData.missionLevel == levelNumber)
        {
            // GameObject.Find looks objects up by exact name and returns null when nothing
            // matches, so both names must exist in the scene.
            player = GameObject.Find("Player");

            GameObject camera = GameObject.Find("MainCamera");
            camera.transform.position = startPosition.position;
            player.transform.position = startPosition.position;
            player.transform.rotation = startPosition.rotation;
        }
	}
}
