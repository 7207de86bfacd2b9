using UnityEngine;

public class OptiClass : MonoBehaviour
{
    public static float timeDelta = 0;
    void Update()
    {
        timeDelta = Time.deltaTime;
    }

}
[System.Serializable]//Нужно просто записать структуру в двух флоатах, что бы сократить на 4 байта
public class Vector2Opti
{
    public float x;
    public float z;

    public Vector2Opti(float x, float z)
    {
        this.x = x;
        this.z = z;
    }

    public static Vector2Opti vector = new Vector2Opti(0f, 0f);

    public static float Distance(Vector3 a, Vector3 b)
    {
        vector.x = (a.x - b.x);//Высчитываем растояние во всех плоскостях за один проход
        vector.z = (a.z - b.z);
        return (float)System.Math.Sqrt((vector.x * vector.x) + (vector.z * vector.z));
    }
}
