/*
 * Walks the player through a fixed list of tutorial steps built from the messages array and the
 * inspector's arrow and popup values. Each step sets the popup text and position, may place a
 * rotated arrow, and may lift a UI element into the tutorial so that its own button advances the
 * step. A left mouse release advances the tutorial while clicker is enabled. After the last step
 * the tutorial and window hide and MainConroller.Instance.Play is called. Show rebuilds the steps
 * and restarts at step 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {
    public Text message;
    public RectTransform arrow;
    public RectTransform whale_menu;
    public RectTransform upgrages;
    public RectTransform window;
    public Button clicker;
    public RectTransform popup;
    /// <summary>
    /// Each entry packs the arrow's anchored x and y into x and y and its z rotation in degrees
    /// into z; InitSteps reads indices 1 to 12 and 15, so at least 16 entries are needed.
    /// </summary>
    [Header("pos: x, pos: y, rt: z")]
    public Vector3[] arrow_values;
    public Vector2[] popup_positions;
    public GameObject[] icons;
    List<TutorialStep> steps;
    int step;
    /// <summary>
    /// Where the lifted element lived before ShowStep moved it; only one step's worth is kept, and
    /// ClosePreviousStep restores it.
    /// </summary>
    Transform previous_parent;
    int previous_sibling_index;

    string[] messages = new string[] {
        "Welcome to the Zebra Simulator, now you are officially a zebra. Enjoy!",
        "It’s easy to control your zebra. Use the left joystick to move it left/right or forward/backward.",
        "Use attack button to attack enemies. ",
        "Use jump button to jump",
        "Use speed button to run faster. This will speed up your zebra for a moment.",
        "You have health indicator, energy and hunger. Your zebra needs to eat, if your hunger indicator is getting low your health will start to decrease. ",
        "Health indicator is very important, if it’s getting low your zebra feels bad, and will die if indicator will get to zero. ",
        "Energy indicator is indicates how strong your zebra now. If it gets low your zebra will be weak and slow. Rest to refill it.",
        "Mind the thirst indicator. You need to find water and drink to refill it. ",
        "For completing missions you will get gold. You can spend gold to upgrade your zebra.",
        "Hit the zebra icon to access main menu",
        "Here you can check all of your parameters and your current mission.",
        "You can also check your babies and companions here.",
        "To make companions you must reach 5th level. To make babies you must reach 10th level.",
        "In order to make companion or baby you need to find another zebra and hit appropriate button.",
        "Here you can also upgrade your zebra. Earn gold and spend it for upgrades wisely.",
        "Good luck!"
    };

    void InitSteps() {
        steps = new List<TutorialStep>();
        // Step 0 has no arrow, and its popup_position stays zero, so the popup goes to the
        // anchored origin.
        steps.Add(new TutorialStep() { message = messages[0], show_arrow = false });
        steps.Add(new TutorialStep() {
            message = messages[1],
            arrow_value = arrow_values[1],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[2],
            arrow_value = arrow_values[2],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[3],
            arrow_value = arrow_values[3],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[4],
            arrow_value = arrow_values[4],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[5],
            arrow_value = arrow_values[5],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[6],
            arrow_value = arrow_values[6],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[7],
            arrow_value = arrow_values[7],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[8],
            arrow_value = arrow_values[8],
            popup_position = popup_positions[0]
        });
        steps.Add(new TutorialStep() {
            message = messages[9],
            arrow_value = arrow_values[9],
            popup_position = popup_positions[1]
        });
        // Steps 10 and 15 lift a real menu button: clicking it advances the tutorial, and the
        // clicker is disabled meanwhile so a release anywhere else does not advance it.
        steps.Add(new TutorialStep() {
            message = messages[10],
            arrow_value = arrow_values[10],
            refered_object = whale_menu,
            popup_position = popup_positions[1]
        });
        // No popup_position is set here, so the popup moves to the anchored origin for this step.
        steps.Add(new TutorialStep() {
            message = messages[11],
            arrow_value = arrow_values[11]
        });
        steps.Add(new TutorialStep() {
            message = messages[12],
            arrow_value = arrow_values[12],
            popup_position = popup_positions[1]
        });
        steps.Add(new TutorialStep() {
            message = messages[13],
            show_arrow = false,
            popup_position = popup_positions[1]
        });
        steps.Add(new TutorialStep() {
            message = messages[14],
            show_arrow = false,
            popup_position = popup_positions[1]
        });
        steps.Add(new TutorialStep() {
            message = messages[15],
            arrow_value = arrow_values[15],
            refered_object = upgrages,
            popup_position = popup_positions[1]
        });
        steps.Add(new TutorialStep() {
            message = messages[16],
            show_arrow = false,
            popup_position = popup_positions[1]
        });
    }


    void Start() {
        Show();
    }

    public void Show() {
        InitSteps();
        step = 0;
        gameObject.SetActive(true);
        ShowStep();
    }

    public void OnClick() {
        // Closing runs on the current index before the increment, so it undoes exactly what
        // ShowStep set up for that step.
        ClosePreviousStep();
        ++step;
        // There are 17 steps, so the tutorial ends when step reaches 17.
        if (step == steps.Count) {
            gameObject.SetActive(false);
            window.gameObject.SetActive(false);
            MainConroller.Instance.Play();
            return;
        }
        ShowStep();
    }

    void Update() {
        // A release anywhere on screen advances the tutorial; on lifted-element steps clicker is
        // disabled, so only that element's button does.
        if (Input.GetMouseButtonUp(0) && clicker.enabled) {
            OnClick();
        }
    }

    void ShowStep() {
        TutorialStep ts = steps[step];
        message.text = ts.message;
        popup.anchoredPosition = ts.popup_position;

        arrow.gameObject.SetActive(ts.show_arrow);
        if (ts.show_arrow) {
            // The arrow is rotated only about z; x and y come from ArrowRotation as zero.
            arrow.anchoredPosition = ts.ArrowPosition;
            arrow.eulerAngles = ts.ArrowRotation;
        }
        if (ts.icons_parent != null) {
            ts.icons_parent.SetActive(true);
        }
        if (ts.refered_object != null) {
            previous_parent = ts.refered_object.parent;
            previous_sibling_index = ts.refered_object.GetSiblingIndex();
            // SetParent makes the element the last child of the tutorial, so it is drawn after the
            // tutorial's other children.
            ts.refered_object.SetParent(transform);
            Button b = ts.refered_object.GetComponent<Button>();
            // The referenced element must carry a Button; this listener is removed again in
            // ClosePreviousStep.
            b.onClick.AddListener(OnClick);
            clicker.enabled = false;
        }
    }

    void ClosePreviousStep() {
        TutorialStep ts = steps[step];
        if (ts.icons_parent != null) {
            ts.icons_parent.SetActive(false);
        }
        if (ts.refered_object != null) {
            ts.refered_object.SetParent(previous_parent);
            // Restoring the sibling index returns the element to its original draw order among its
            // former siblings.
            ts.refered_object.SetSiblingIndex(previous_sibling_index);
            Button b = ts.refered_object.GetComponent<Button>();
            b.onClick.RemoveListener(OnClick);
            clicker.enabled = true;
        }
    }

    /// <summary>
    /// Data for one step; by default the arrow is shown and both the arrow value and the popup
    /// position are zero.
    /// </summary>
    class TutorialStep {
        public string message = string.Empty;
        public Vector3 arrow_value = new Vector3();
        public bool show_arrow = true;
        public RectTransform refered_object;
        public GameObject icons_parent;
        public Vector2 popup_position;

        /// <summary>
        /// The arrow value's x and y give the anchored position, and its z gives the rotation.
        /// </summary>
        public Vector2 ArrowPosition {
            get {
                return new Vector2(arrow_value.x, arrow_value.y);
            }
        }

        public Vector3 ArrowRotation {
            get {
                return new Vector3(0, 0, arrow_value.z);
            }
        }
    }
}
