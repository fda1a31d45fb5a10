/*
 * Runs a three-second pause when the player's car enters this trigger. The car is frozen and its
 * controller disabled while the Caracters object is shown and the guide arrow is pointed at
 * Destination. A coroutine then releases the car and hides Caracters and the starting point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class startinggame : MonoBehaviour {

    public GameObject Caracters;
    public GameObject Destination;
    public GameObject startingpoint;
    /// <summary>
    /// Set by the trigger and read by the coroutine; a second entry before the delay ends replaces
    /// it.
    /// </summary>
    GameObject car;
    
	void Start () {
        Caracters.SetActive(false);
        Destination.SetActive(false);
	}
	
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The tagged collider is taken to sit on a child of the car's root object, which holds
            // the Rigidbody and controller.
            car = other.transform.parent.gameObject;
            car.GetComponent<Rigidbody>().isKinematic = true;
            car.GetComponent<RCCCarControllerV2>().enabled = false;
            Caracters.SetActive(true);
            CustomController.MainArrow.GetComponent<AbstractTargetFollower>().SetTarget(Destination.transform);
            Destination.SetActive(true);
            StartCoroutine(towait());
        }
    }

    IEnumerator towait()
    {
        yield return new WaitForSeconds(3.0f);
        car.GetComponent<Rigidbody>().isKinematic = false;
        car.GetComponent<RCCCarControllerV2>().enabled = true;
        Caracters.SetActive(false);
        startingpoint.SetActive(false);
    }
    void Update() {
        if (Caracters.activeSelf == true)
        {
            
           
        }
        
    }
}
