using UnityEngine;

/// <summary>
/// Общий класс для звука
/// </summary>
public class Sounder : MonoBehaviour
{

}
