using UnityEngine;

/// <summary>
/// Sizes the scroll content it sits on to hold a row of cells.
/// </summary>
public class ScrollViewController : MonoBehaviour
{
    public float cellWidth = 200f;

    public void SetUpNewItems(int count)
    {
        var content = GetComponent<RectTransform>();
        content.sizeDelta = new Vector2(count * cellWidth, content.sizeDelta.y);
    }
}
