using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds references for one weapon slot; the empty Start and Update add no behaviour.
/// </summary>
public class WeaponItem : MonoBehaviour
{
    public Image icon;
    public int index;
    public Image equipIcon;
    public Image unlockIcon;
    public Image lockIcon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
