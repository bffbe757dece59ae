using welvabex;
using UnityEngine;

public class FitSafeArea : MonoBehaviour
{
    private RectTransform _selfRect;

    void Start()
    {
        _selfRect = GetComponent<RectTransform>();

        // The insets are read once in Start, so later changes to the safe area are not applied.
        welvabex.Rect rect = LyGames.getSafeInsets();
        // Each edge of the rect is pulled inward by the device's inset on that side.
        _selfRect.offsetMax -= new Vector2(rect.right, rect.top);
        _selfRect.offsetMin += new Vector2(rect.left, rect.bottom);
    }

    struct SafeArea
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
