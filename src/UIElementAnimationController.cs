using UnityEngine;

/// <summary>
/// Slides its RectTransform back to where it rests while enabled. SetStartPos places it at an offset
/// from that rest place first.
/// </summary>
public class UIElementAnimationController : MonoBehaviour
{
    [SerializeField]
    private float timeToMove = 0.15f;

    private RectTransform rectTransform;
    private Vector2 restPosition;
    private float velocityX;
    private float velocityY;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        restPosition = rectTransform.anchoredPosition;
    }

    void Update()
    {
        Vector2 position = rectTransform.anchoredPosition;
        rectTransform.anchoredPosition = new Vector2(Mathf.SmoothDamp(position.x, restPosition.x, ref velocityX, timeToMove),
                                                     Mathf.SmoothDamp(position.y, restPosition.y, ref velocityY, timeToMove));
    }

    public void SetStartPos(Vector3 offset)
    {
        rectTransform.anchoredPosition = new Vector2(restPosition.x + offset.x, restPosition.y + offset.y);
        velocityX = 0;
        velocityY = 0;
    }
}
