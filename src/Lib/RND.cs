/*
 * Returns a random true or false from Unity's Random.value and logs the value drawn. The result is
 * true only when the value exceeds 0.5.
 */
using UnityEngine;

namespace Lib
{
    /// <summary>
    /// Случайные числа
    /// </summary>
    public class RND
    {
        /// <summary>
        /// Выдает результат случайного подбрасывания монетки
        /// </summary>
        /// <returns></returns>
        public static bool FlipCoin()
        {
            float value = UnityEngine.Random.value;
            Debug.Log(value);
            return value > 0.5f;
        }
    }
}
