/*
 * Moves and turns the object from on-screen arrow buttons and the keyboard arrow keys. The button
 * handlers only set flags, and Update turns them into motion through a shared speed, move. Holding
 * up or down ramps move by 0.05 per frame. Releasing either button sets notPressed, which bleeds
 * move back to zero. Turning scales with move, so a stopped object does not turn from the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransformFunctions : MonoBehaviour {

    /// <summary>
    /// Signed speed, positive forward and negative backward, built up frame by frame; it is not
    /// scaled by Time.deltaTime.
    /// </summary>
    float move;
    float turn;
    private bool leftPressed, rightPressed, upPressed, downPressed, notPressed;
    public float moveSpeed = 10.0f;
    public float turnSpeed = 50.0f;
    public void OnLeftPressed()
    {
        leftPressed = true;
    }

    public void OnLeftUnPressed()
    {
        leftPressed = false;
    }

    public void OnRightPressed()
    {
        rightPressed = true;
    }

    public void OnRightUnPressed()
    {
        rightPressed = false;
    }

    public void OnUpPressed()
    {
        notPressed = false;
        upPressed = true;
    }

    public void OnUpUnPressed()
    {
        upPressed = false;
        notPressed = true;
    }

    public void OnDownPressed()
    {
        notPressed = false;
        downPressed = true;
    }

    public void OnDownUnPressed()
    {
        downPressed = false;
        notPressed = true;
    }
    void Update()
    {
        // Coasting: move steps 0.1 toward zero each frame and is clamped there. From 0.25 it goes
        // 0.15, 0.05, 0, and the frame after that clears notPressed.
        if (notPressed)
        {
            if (move > 0.0f)
            {
                move = Mathf.Max(move - 0.1f, 0.0f);
                transform.Translate(Vector3.forward * move * 0.1f);
            }
            else if (move < 0.0f)
            {
                move = Mathf.Min(move + 0.1f, 0.0f);
                transform.Translate(Vector3.forward * move * 0.1f);
            }
            else
            {
                notPressed = false;
            }
        }


        if (upPressed)
        {
            // The check comes before the increment, so move can pass moveSpeed by less than one
            // step of 0.05.
            if (move < moveSpeed)
            {
                move = move + 0.05f;
            }
            transform.Translate(Vector3.forward * move * 0.1f);
        }

        if (downPressed)
        {
            if (move > -moveSpeed)
            {
                move = move - 0.05f;
            }
            // -Vector3.back equals Vector3.forward, so the negative move is what carries the
            // object backward.
            transform.Translate(-Vector3.back * move * 0.1f);
        }

        if (leftPressed)
        {
            // A negative move flips the turn, so reversing while steering left swings the other
            // way.
            transform.Rotate(Vector3.up, -move * 0.1f);
        }


        if (rightPressed)
        {
            transform.Rotate(Vector3.up, move * 0.1f);
        }
        // The arrow keys use fixed, time-scaled speeds and do not read or change move.
        if (Input.GetKey(KeyCode.UpArrow))
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);

        if (Input.GetKey(KeyCode.DownArrow))
            transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);

        if (Input.GetKey(KeyCode.LeftArrow))
            transform.Rotate(Vector3.up, -turnSpeed * Time.deltaTime);

        if (Input.GetKey(KeyCode.RightArrow))
            transform.Rotate(Vector3.up, turnSpeed * Time.deltaTime);
    }
}
