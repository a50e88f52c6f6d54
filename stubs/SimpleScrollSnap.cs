// Stand-in for the SimpleScrollSnap carousel asset (DanielLochner.Assets.SimpleScrollSnap): its
// children are the panels; GoToPanel selects one at once, shows only that one and raises the
// selection event instead of scrolling there.
using UnityEngine;
using UnityEngine.Events;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
        public int TargetPanel;
        public UnityEvent onPanelSelected = new UnityEvent();

        public void GoToPanel(int index)
        {
            TargetPanel = Mathf.Clamp(index, 0, transform.childCount - 1);
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(i == TargetPanel);
            onPanelSelected.Invoke();
        }
    }
}
