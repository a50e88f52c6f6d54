using UnityEngine;

/// <summary>
/// Owns the fight background that the result screens hide.
/// </summary>
public class MultiTarget : MonoBehaviour
{
    public static MultiTarget ins;
    public GameObject backGround;

    private void Awake()
    {
        ins = this;
    }

    public void HideBG()
    {
        backGround.SetActive(false);
    }
}
