/*
 * Keeps an object tied to its starting point on one level. Each frame, if the mission level
 * matches levelNumber and the player is at least canMoveWhenPlayerCloserThan away, the object
 * snaps back to where it was at Start. On other levels it does nothing.
 */
using UnityEngine;

/// <summary>
/// Билдовый скрипт боссового уровня для установки босса на
/// изначальную позицию в случае, если на босс
/// удалился от игрока дальше установленного растояния
/// </summary>
public class ConfineBot : MonoBehaviour
{
    // Номер уровня
    public int levelNumber;

    // Изначальное полдожение
    private Vector3 initialPosition;

    // Разбежка, дальше которой объект
    // сбрасывается, если игрок находится дальше
    public float canMoveWhenPlayerCloserThan = 100.0f;

    /// <summary>
    /// Запись изначальной позиции
    /// </summary>
	void Start () {
        initialPosition = gameObject.transform.position;
	}
	
	/// <summary>
    /// Если игрок обнаружен, то идет расчет расстояния
    /// Если игрок далеко, то объект установится на
    /// изначвальной позиции
    /// </summary>
	void Update ()
    {
        if (PlayerData.missionLevel != levelNumber) return;
        
        if (!PlayerIsNear(canMoveWhenPlayerCloserThan))
        {
            gameObject.transform.position = initialPosition;
        }
    }

    /// <summary>
    /// Расчет дистаниции
    /// </summary>
    /// <param name="radius">Расстояние, на котором голем может перемещаться</param>
    /// <returns></returns>
    private bool PlayerIsNear(float radius)
    {
        // Reads the player through MainConroller.Instance. With radius 100, a distance of exactly
        // 100 counts as not near and resets the object.
        return Vector3.Distance(transform.position, MainConroller.Instance.player.transform.position) < radius;
    }
}
