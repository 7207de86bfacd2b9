/*
 * The ally component: an IInterractable of type Ally that hands itself on as its MonoBehaviour.
 */
using UnityEngine;

public class AllyController : MonoBehaviour, IInterractable
{
    public InterractableType interractale_type { get { return InterractableType.Ally; } }

    public MonoBehaviour GetMB()
    {
        return this;
    }
}
