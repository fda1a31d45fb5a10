/*
 * Hands control from the soldier to the ship when the soldier enters this trigger. It hides the
 * character, enables the ship's scripts, and shows the ship's camera and shipCan.
 */
using UnityEngine;

public class shipon : MonoBehaviour {

    public GameObject Character,ShipCam,Ship,shipCan;
	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "soldier")
        {
            Character.SetActive(false);
            Ship.GetComponent<ShipController>().enabled = true;
            Ship.GetComponent<GameShip>().enabled = true;
            shipCan.SetActive(true);
            ShipCam.SetActive(true);
            // This object is switched off, so the handover runs only once.
            gameObject.SetActive(false);
        }
    }
    void Update() {
        
    }
}
