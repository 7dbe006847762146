using UnityEngine;

/// <summary>
/// Fades this object's CanvasGroup to a target alpha at a steady rate over the given seconds.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class FadeInOut : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    private float targetAlpha;
    private float alphaPerSecond;
    private bool isFading;

    /// <summary>
    /// May be called before this object wakes; the fade runs in Update once it is active.
    /// </summary>
    public void SetAlpha(float alpha, float seconds)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        targetAlpha = alpha;
        alphaPerSecond = Mathf.Abs(alpha - canvasGroup.alpha) / seconds;
        isFading = true;
    }

    void Update()
    {
        if (isFading)
        {
            float step = alphaPerSecond * Time.deltaTime;
            if (Mathf.Abs(targetAlpha - canvasGroup.alpha) <= step)
            {
                canvasGroup.alpha = targetAlpha;
                isFading = false;
            }
            else
            {
                canvasGroup.alpha += canvasGroup.alpha < targetAlpha ? step : -step;
            }
        }
    }
}
