/*
 * Declares an empty MonoBehaviour that is marked to run in edit mode but has no methods.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorNPC_ranges : MonoBehaviour
{

}
