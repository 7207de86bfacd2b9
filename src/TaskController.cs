/*
 * Runs the mission chosen by PlayerData.missionLevel. SetMission places a sphere trigger and guide
 * arrow from parallel per-mission arrays and shows the mission text. The item counters raise
 * ItemIncremented whenever they are set, and Start subscribes one handler that raises
 * MissionCompleted once the level's item goal is met. CompleteMission raises MissionCompleted,
 * unlocks the next level when the highest one is played, and shows the win screen with the
 * mission's reward. A radius of 0 marks a mission with no target zone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour {
    public WinScreen win_screen;
    public GameObject lose_screen;
    public TextManager textManager;
    public Transform arrow;
    public bool correct_zone;
    public Transform[] positions;
    public float[] radiuses;
    public int[] rewards;
    public string[] special_names;
    public string[] descriptions;
    /// <summary>
    /// These are public delegate fields, not events, so any holder can replace them with a plain
    /// assignment and drop every other subscriber.
    /// </summary>
    public Action MissionCompleted;
    public Action<ItemType> ItemIncremented;

    /// <summary>
    /// Every Current* setter stores the value and then raises ItemIncremented with its own item
    /// type, even when the value does not change.
    /// </summary>
    public int CurrentVasePee {
        get {
            return currentVasePee;
        }
        set {
            currentVasePee = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.VasePee);
            }
        }
    }

    public int CurrentComputer {
        get {
            return currentComputer;
        }
        set {
            currentComputer = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Computer);
            }
        }
    }

    public int CurrentMicrowave {
        get {
            return currentMicrowave;
        }
        set {
            currentMicrowave = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.MicrowaveOven);
            }
        }
    }

    public int CurrentPlate {
        get {
            return currentPlate;
        }
        set {
            currentPlate = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Plate);
            }
        }
    }

    public int CurrentFloorLamp {
        get {
            return currentFloorLamp;
        }
        set {
            currentFloorLamp = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.FloorLamp);
            }
        }
    }

    public int CurrentCoins {
        get {
            return currentCoins;
        }
        set {
            currentCoins = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Coin);
            }
        }
    }

    public int CurrentSlippers {
        get {
            return currentSlippers;
        }
        set {
            currentSlippers = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Slippers);
            }
        }
    }

    public int CurrentMouse {
        get {
            return currentMouse;
        }
        set {
            currentMouse = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Mouse);
            }
        }
    }

    public int CurrentVase {
        get {
            return currentVase;
        }
        set {
            currentVase = value;
            if (ItemIncremented != null) {
                ItemIncremented(ItemType.Vase);
            }
        }
    }
    int currentVasePee;
    int currentComputer;
    int currentMicrowave;
    int currentPlate;
    int currentFloorLamp;
    int currentCoins;
    int currentSlippers;
    int currentMouse;
    int currentVase;
    /// <summary>
    /// Mission index used to read positions, radiuses, rewards and descriptions; it is 0 until
    /// SetMission runs.
    /// </summary>
    int ID;

    Vector3 tmpVect3;

    void Start() {
        // SetMission reads radiuses, descriptions and positions at missionLevel, so those arrays
        // need at least missionLevel + 1 entries.
        SetMission(PlayerData.missionLevel);

        // The arrow coroutine starts only when both arrays are assigned.
        if (positions != null && radiuses != null) {
            StartCoroutine(CrUpdateArrow());
        }

        // Only one goal handler is added, chosen by level; levels 6 and 9, and any level outside 1
        // to 14, get none, so no counter completes them.
        if (PlayerData.missionLevel == 1) {
            // The handler ignores its item-type argument and rechecks the goal after every
            // increment of any item. On level 2, the third vase raises MissionCompleted, and every
            // later increment of any item raises it again while CurrentVase stays at 3 or more.
            ItemIncremented += (mouse) => {
                if (currentMouse >= 1 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 2) {
            ItemIncremented += (vase) => {
                if (CurrentVase >= 3 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 3) {
            ItemIncremented += (slippers) => {
                if (CurrentSlippers >= 1 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 4) {
            ItemIncremented += (coins) => {
                if (CurrentCoins >= 10 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 5) {
            ItemIncremented += (coins) => {
                if (CurrentFloorLamp >= 3 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 7) {
            ItemIncremented += (mice) => {
                if (CurrentMouse >= 3 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 8) {
            ItemIncremented += (mice) => {
                if (CurrentPlate >= 5 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 10) {
            ItemIncremented += (coin) => {
                if (CurrentCoins >= 15 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 11) {
            ItemIncremented += (microwave) => {
                if (CurrentMicrowave >= 1 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 12) {
            ItemIncremented += (vase) => {
                if (CurrentVase >= 10 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 13) {
            ItemIncremented += (comp) => {
                if (CurrentComputer >= 1 && MissionCompleted != null) {
                    MissionCompleted();
                }
            };
        } else if (PlayerData.missionLevel == 14) {
            ItemIncremented += (vasePee) => {
                // Level 14 also needs the cat inside the zone at the moment of the increment;
                // entering the zone later does not recheck the goal.
                if (CurrentVasePee >= 1 && MissionCompleted != null && correct_zone) {
                    MissionCompleted();
                }
            };
        }
    }

    IEnumerator CrUpdateArrow() {
        // radiuses[ID] is reread each frame, so a later SetMission to a zero-radius mission ends
        // the loop, and switching back does not restart it.
        while (radiuses[ID] != 0) {
            arrow.LookAt(transform);
            tmpVect3 = arrow.eulerAngles;
            // The arrow keeps its yaw toward the zone with a fixed 60 degree pitch.
            tmpVect3.x = 60;
            arrow.eulerAngles = tmpVect3;
            yield return null;
        }
    }

    public void SetMission(int id) {
        ID = id;
        // With no zone, correct_zone is forced true so zone-gated goals pass anywhere.
        if (radiuses[id] == 0) {
            GetComponent<SphereCollider>().enabled = false;
            correct_zone = true;
            arrow.gameObject.SetActive(false);
        } else {
            GetComponent<SphereCollider>().enabled = true;
            arrow.gameObject.SetActive(true);
            // A null positions entry leaves the trigger where it already is.
            if (positions[id] != null) {
                transform.position = positions[id].position;
            }
            GetComponent<SphereCollider>().radius = radiuses[id];
            Debug.Log(radiuses[id]);
            correct_zone = false;
        }
        // Descriptions hold a literal backslash followed by n; this replacement turns each pair
        // into a real line break.
        textManager.ShowText(descriptions[id].Replace("\\n", "\n"));
    }

    void OnTriggerEnter(Collider col) {
        // Only colliders tagged "Cat" change correct_zone; the arrow stays hidden while the cat is
        // inside and reappears when it leaves.
        if (col.tag != "Cat") {
            return;
        }
        correct_zone = true;
        arrow.gameObject.SetActive(false);
    }

    void OnTriggerExit(Collider col) {
        if (col.tag != "Cat") {
            return;
        }
        correct_zone = false;
        arrow.gameObject.SetActive(true);
    }

    void OnDrawGizmos() {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        // Editor gizmo showing the current zone radius; before SetMission runs it uses index 0.
        Gizmos.DrawSphere(transform.position, radiuses[ID]);
    }

    public void CompleteMission() {
        // Needs at least one MissionCompleted subscriber, since invoking a null delegate throws
        // NullReferenceException.
        MissionCompleted();
        // Advances highestLevel only when the frontier level is played and it is below 15:
        // missionLevel 4 with highestLevel 4 becomes 5 and is saved, while replaying level 2 with
        // highest 4 changes nothing.
        if (PlayerData.missionLevel == PlayerData.highestLevel && PlayerData.missionLevel < 15) {
            ++PlayerData.highestLevel;
            PlayerData.instance.SaveData();
        }

        win_screen.Show(rewards[ID]);
    }

    public void IncrementItem(ItemType item) {
        // Lamp, TV, Flower, Book and Default have no counter, so they are ignored and raise no
        // ItemIncremented.
        switch (item) {
            case ItemType.VasePee:
                CurrentVasePee++;
                break;
            case ItemType.Mouse:
                CurrentMouse++;
                break;
            case ItemType.Vase:
                CurrentVase++;
                break;
            case ItemType.Slippers:
                CurrentSlippers++;
                break;
            case ItemType.Coin:
                CurrentCoins++;
                break;
            case ItemType.Lamp:
                break;
            case ItemType.FloorLamp:
                CurrentFloorLamp++;
                break;
            case ItemType.TV:
                break;
            case ItemType.Plate:
                CurrentPlate++;
                break;
            case ItemType.MicrowaveOven:
                CurrentMicrowave++;
                break;
            case ItemType.Computer:
                CurrentComputer++;
                break;
            case ItemType.Flower:
                break;
            case ItemType.Book:
                break;
            case ItemType.Default:
                break;
            default:
                break;
        }
    }
}
