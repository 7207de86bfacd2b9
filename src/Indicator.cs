/*
 * Shows a 0 to 1 value as an image fill and sets the animator's LOW flag when the value drops
 * below 0.1. Setting Value updates the fill and Panic, and Panic touches the animator only when
 * its state actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс для индикатора 
/// </summary>
public class Indicator : MonoBehaviour
{
    // Изображение
    public Image fill;

    // Аниматор
    public Animator anim;

    // Заполнение
    float value;

    bool panic;
    public float Value
    {
        get
        {
            return value;
        }
        set
        {
            fill.fillAmount = value;
            this.value = value;

            if (value < 0.1f)
            {
                this.Panic = true;
            }
            else
            {
                this.Panic = false;
            }
        }
    }
    public bool Panic
    {
        get
        {
            return panic;
        }
        set
        {
            if (panic == value)
            {
                return;
            }

            anim.SetBool("LOW", value);
            panic = value;
        }
    }
}
