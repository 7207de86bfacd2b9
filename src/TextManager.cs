/*
 * Shows on-screen messages that fade out, and warns the player to rest when energy changes. The
 * main message is driven by one tracked coroutine, so a new message stops the old fade and
 * restarts it. Messages sent to another Text are not tracked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {
    [SerializeField] Text textMessage;
    Coroutine fading;

    void Start() {
        // Subscribes in Start, so Control.control must already exist by then.
        Control.control.EnergyHasChanged += LowEnergy;
        textMessage.gameObject.SetActive(false);
    }

    public void ShowText(string text) {
        textMessage.text = text;
        if (fading != null) StopCoroutine(fading);
        fading = StartCoroutine(ShowTextFading(textMessage, Color.white, 9f));
    }

    public void ShowText(string text, Text textContainer) {
        textContainer.text = text;
        // Untracked, so repeated calls on the same Text run overlapping fades.
        StartCoroutine(ShowTextFading(textContainer, Color.white, 9f));
    }

    IEnumerator ShowTextFading(Text text, Color textColor, float fadeDuration) {
        text.gameObject.SetActive(true);
        text.color = textColor;
        float currentFadeDuration = fadeDuration;
        while (fadeDuration > 0) {
            yield return null;
            fadeDuration -= Time.deltaTime;
            // Alpha is remaining time over the total; a 9s fade with 4.5s left gives 0.5.
            textColor.a = fadeDuration / currentFadeDuration;
            text.color = textColor;
        }
        text.gameObject.SetActive(false);
    }

    void LowEnergy() {
        // Fires only for energy under 21 that is divisible by 5, such as 20, 15, 10, 5 or 0.
        if (Control.Energy < 21 && Control.Energy % 5 == 0) {
            textMessage.text = "You need to rest";
            if (fading != null) StopCoroutine(fading);
            fading = StartCoroutine(ShowTextFading(textMessage, Color.white, 5f));
        }
    }
}
