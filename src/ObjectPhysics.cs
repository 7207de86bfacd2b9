/*
 * Handles what a trigger around the player touches. Items tagged Dynamic get a Rigidbody, score
 * once through Scores.block, and are pushed away every frame they stay in contact. Eat areas
 * refill satiety while eating is allowed, and otherwise show the eat button. CatPee areas show a
 * pee button wired to score that spot once. Scoring runs through Control.AddScore, a pooled popup
 * and the task controller.
 */
using UnityEngine;

public class ObjectPhysics : MonoBehaviour
{
    public MonoPull pull;
    public GameObject eatButton;
    public GameObject peeButton;
    public GameObject pee;
    public Transform ballHit;
    public bool eat;
    public float pushPower = 2.0f;

    private Transform lastTr;
    private Rigidbody rb;
    private Scores scores;
    private Char_TP playerController;
    public bool allowEat;

    float tickEat;
    float timeDelayPush;//Pushパチンコだけ特殊な音を出すため、その補助関数
    float soundEatLen = 60f;//ごっくん音をならす間隔
    float targetDelay = 5f;

    // Use this for initialization
    void Start()
    {
        playerController = GameObject.Find("Player").GetComponent<Char_TP>();
    }

    /// <summary>
    /// Runs every physics step while overlapping, so pushing, eating and their sound timers advance
    /// for as long as contact lasts.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Dynamic")
        {
            // Adds a Rigidbody to a Dynamic item that has none, so the push below always has a
            // body to act on.
            if (other.GetComponent<Rigidbody>() == null)
            {
                rb = other.gameObject.AddComponent<Rigidbody>();
            }
            else
            {
                rb = other.GetComponent<Rigidbody>();
            }
            scores = other.GetComponent<Scores>();
            // Scores only while block is false, then sets block, so each item pays out once until
            // ItemRegeneration clears it.
            if (scores != null && !scores.block)
            {
                Control.AddScore(scores.scores);
                scores.block = true;
                if (scores.soundOnHit != null && scores.soundOnHit != string.Empty)
                {
                    AudioM.PlaySound(scores.soundOnHit);
                }                
                PopupMoney(scores.scores);
                MainConroller.Instance.taskController.IncrementItem(scores.itemType);
            }
            // The velocity set afterwards points from this object's parent to the item, at
            // pushPower.
            Vector3 direction = (other.transform.position - transform.parent.position).normalized;
            rb.useGravity = true;
            rb.AddForce(gameObject.transform.position.normalized * pushPower, ForceMode.Impulse);
            rb.velocity = direction * pushPower;
            SoundPush();
        }

        // allowEat is set by AllowEat and cleared on exit. Until then, standing in the area only
        // shows the eat button.
        if (other.transform.tag == "Eat")
        {
            if (allowEat)
            {
                eatButton.SetActive(false);
                Eat();
            }
            else
            {
                eatButton.SetActive(true);
            }
        }

        if (other.transform.tag == "CatPee")
        {
            scores = other.GetComponent<Scores>();

            if (scores != null && !scores.block)
            {
                // Runtime listeners are replaced only when the button has no listeners set in the
                // inspector.
                if (peeButton.GetComponent<UnityEngine.UI.Button>().onClick.GetPersistentEventCount() == 0)
                {
                    peeButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    // Copied into a local so the listener keeps this spot, even after later
                    // trigger calls reassign the scores field.
                    Scores peeScores = scores;
                    peeButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate () {
                        Pee(peeScores);
                    });
                }

                peeButton.SetActive(true);                
            }
            else
            {
                peeButton.SetActive(false);
            }
        }
    }

    public void AllowEat()
    {
        allowEat = true;
    }


    void Eat()
    {
        Ticks();
        eat = true;
    }

    void PopupMoney(int scores)
    {
        InGamePopup igp = pull.Pop("Popup").GetComponent<InGamePopup>();
        igp.Show(gameObject.transform.position, Color.yellow, "+" + scores.ToString(), 0.0f);
        igp.transform.Translate(0f, 0.5f, 0.5f, gameObject.transform);
    }

    /// <summary>
    /// Blocks the spot first, then awards its points, shows the popup, starts the animation and the
    /// pee object, and counts the task item.
    /// </summary>
    void Pee(Scores scores)
    {
        scores.block = true;
        Control.AddScore(scores.scores);
        PopupMoney(scores.scores);
        playerController.animator.SetTrigger("Pee");
        pee.SetActive(true);
        AudioM.PlayA("Pee");
        MainConroller.Instance.taskController.IncrementItem(scores.itemType);

        // StopPee is called by name, 2 s later.
        Invoke("StopPee", 2f);
    }

    void StopPee()
    {
        pee.SetActive(false);
    }

    //health ticks
    void Ticks()
    {
        // Adds one satiety point each time the counter passes 15, which is every 0.5 s of eating.
        tickEat += Time.deltaTime * 30f;
        if (tickEat > 15f)
        {
            tickEat = 0;
            Control.AddSatiety(1);
            InGamePopup igp = pull.Pop("Popup").GetComponent<InGamePopup>();
            igp.Show(gameObject.transform.position, Color.red, "+1", 0.0f);
            igp.transform.Translate(0f, 0.5f, 0.5f, gameObject.transform);
        }
        // Starts at 60, so the first tick plays the eat sound at once, and after that about every
        // 2 s.
        soundEatLen += OptiClass.timeDelta * 30f;
        if (soundEatLen > 60f)
        {
            soundEatLen = 0;
            AudioM.PlaySound("eat");            
        }
    }

    void SoundPush()
    {
        // The push sound waits for a random target between 5 and 20 counter units, which is about
        // 0.17 to 0.67 s of contact.
        timeDelayPush += OptiClass.timeDelta * 30f;
        if (timeDelayPush > targetDelay)
        {
            timeDelayPush = 0;
            targetDelay = UnityEngine.Random.Range(5f, 20f);//5,20 てきとう
            AudioM.PlayA("Push");
        }
    }

    /// <summary>
    /// Leaving a pee spot drops its runtime listener. Leaving an eat area revokes permission, so
    /// eating has to be allowed again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "CatPee")
        {
            peeButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            peeButton.SetActive(false);
        }
        if (other.transform.tag == "Eat")
        {
            allowEat = false;
            eatButton.SetActive(false);
        }
    }
}
