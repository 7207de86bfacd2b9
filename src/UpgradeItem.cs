/*
 * Shows one upgrade's progress on a slider and its price, hiding the buy button only when progress
 * is exactly 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeItem : MonoBehaviour {
    public Slider slider;
    public Text price_label;
    public GameObject button;

    public void SetValue(float percentage, int price) {
        if (percentage == 1) {
            button.SetActive(false);
        } else {
            button.SetActive(true);
        }
        slider.value = percentage;
        price_label.text = price.ToString();
    }
}
