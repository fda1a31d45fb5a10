using UnityEngine;

/// <summary>
/// Sits on the guide arrow and hands it to the scripts that retarget it.
/// </summary>
public class CustomController : MonoBehaviour {

    public static GameObject MainArrow;

    void Awake()
    {
        MainArrow = gameObject;
    }
}
