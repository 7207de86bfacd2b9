/*
 * Declares item kinds and a component storing a score value, block flag, hit sound name and item
 * kind.
 */
using UnityEngine;

public enum ItemType {
    Mouse,
    Vase,
    Slippers,
    Coin,
    Lamp,
    FloorLamp,
    TV,
    Plate,
    MicrowaveOven,
    Computer,
    Flower,
    Book,

    Default,

    VasePee,
    No
}

public class Scores : MonoBehaviour {

    public int scores;
    public bool block;
    public string soundOnHit;
    public ItemType itemType;

}
