using UnityEngine;

public class CameraMoveUpSide : MonoBehaviour {
    bool isEnabled;
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Each enable raises the camera for one second; at 60 fps that is about 12 units up.
    /// </summary>
    void OnEnable()
    {
        isEnabled = true;
        Invoke("IsEnabledFalse", 1.0f);
    }

    void IsEnabledFalse()
    {
        isEnabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (isEnabled)
        {
            gameObject.transform.position = gameObject.transform.position + new Vector3(0.05f, 0.2f, 0.05f);
        }
	}
}
