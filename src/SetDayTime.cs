using UnityEngine;

/// <summary>
/// Установка дневного освещения
/// </summary>
public class SetDayTime : MonoBehaviour
{
}
