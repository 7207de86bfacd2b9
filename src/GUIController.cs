/*
 * Empty component: it declares nothing and adds no behaviour.
 */
using UnityEngine;

public class GUIController : MonoBehaviour 
{
}
