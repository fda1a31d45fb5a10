/*
 * Drives a boat from button events. The press and release handlers set the flags that Update reads
 * each frame, apart from the turn presses, which rotate the boat themselves through iTween. While
 * forw is set, Update pushes the boat's Rigidbody forward every frame, and while rig or lef is set
 * it starts a long slow iTween turn.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour {

    public GameObject Boat;
    public bool forw, rig, lef;
    public float rotleft;
    public float rotRight;
    // Use this for initialization
    void Start () {
		
	}
	
    public void forwarddown()
    {
        forw = true;
    }
    public void forwardup()
    {
        forw = false;
    }
    public void rightdown()
    {
        // iTween's RotateBy takes "y" as a fraction of a full turn, so 0.3 eases the boat about
        // 108 degrees clockwise in one go.
        iTween.RotateBy(Boat, iTween.Hash("y", 0.3f, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.none));
    }
    public void rightup()
    {
        rig = false;
    }
    public void leftdown()
    {
        iTween.RotateBy(Boat, iTween.Hash("y", -0.3f, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.none));
    }
    public void leftup()
    {
        lef = false;
    }
    void Update () {
		if (forw)
        {
            // ForceMode.Acceleration ignores mass, and the force is applied once per rendered
            // frame, so higher frame rates push harder.
            Boat.GetComponent<Rigidbody>().AddForce(Boat.transform.forward *100, ForceMode.Acceleration);
        }
        if (rig)
        {
            iTween.RotateBy(Boat, iTween.Hash("y", 2,"time",10.0f, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.none));
        }
        if (lef)
        {
            iTween.RotateBy(Boat, iTween.Hash("y", -2, "time", 10.0f, "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.none));
        }
    }
}
