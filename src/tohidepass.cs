/*
 * Hides any object tagged "Pass" as soon as it enters this trigger.
 */
using UnityEngine;

public class tohidepass : MonoBehaviour {

	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pass")
        {
            Debug.Log("HEre");
            other.gameObject.SetActive(false);
        }
    }
    void Update() {
        
    }
}
