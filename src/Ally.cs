/*
 * Declares an empty plain class with no fields or methods.
 */
using UnityEngine;
public class Ally 
{
}
