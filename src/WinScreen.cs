/*
 * Pauses the game, plays the win sound and animation, and counts the reward label up from 0 over
 * money_anim_time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour {
    public Text money;
    public Animator anim;
    int reward;
    float money_anim_time = 1;

    [ContextMenu("Show")]
    public void Show(int reward) {
        MainConroller.Instance.Pause();
        gameObject.SetActive(true);
        AudioM.PlayA("eventSound");
        this.reward = reward;
        anim.Play("WinScreen");
        AE_ShowMoney();
    }

    public void AE_ShowMoney() {
        StartCoroutine("cr_MoneyTick");
    }

    IEnumerator cr_MoneyTick() {
        float t = 0;
        int val_at_tick = 0;
        while (t < money_anim_time) {
            float percent = t / money_anim_time;
            val_at_tick = (int)(reward * percent);
            money.text = val_at_tick.ToString();
            // Unscaled time keeps the count running even when the time scale is zero; with reward
            // 200, at t 0.5 the label shows 100.
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        // The loop exits before t reaches money_anim_time, so the exact reward is written here.
        money.text = reward.ToString();
    }
}
