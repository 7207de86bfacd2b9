using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its overlay over the screen: In fades to opaque and then reports InEnd, Out fades back to
/// clear, Pause dims. It runs on unscaled time, so it also works while the game is paused.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public enum FadeState
    {
        Out,
        In,
        InEnd,
        Pause
    }

    public Image overlay;
    public GameObject loadingText;
    public float speed = 2f;
    public bool textOn;
    public event Action<FadeState> StateHasChanged;

    FadeState state = FadeState.Out;

    public FadeState fadeState
    {
        get { return state; }
        set { SetState(value); }
    }

    public void SetState(FadeState newState)
    {
        if (state == newState)
        {
            return;
        }
        state = newState;
        if (StateHasChanged != null)
        {
            StateHasChanged(state);
        }
    }

    void Update()
    {
        if (loadingText != null)
        {
            loadingText.SetActive(textOn);
        }
        float target = state == FadeState.Out ? 0f : state == FadeState.Pause ? 0.5f : 1f;
        Color color = overlay.color;
        color.a = Mathf.MoveTowards(color.a, target, speed * Time.unscaledDeltaTime);
        overlay.color = color;
        if (state == FadeState.In && color.a >= 1f)
        {
            SetState(FadeState.InEnd);
        }
    }
}
