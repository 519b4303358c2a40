/*
 * Controls the player body: walking on the ground, spinning in the air after a launch, and hanging
 * from walls with two Grabber hands. Each frame it applies rotation input and checks whether the
 * body has stopped or is held by both hands, in which case it shows the launch meter again. It
 * then walks, picks a virtual camera by x position and handles the release button. LaunchSlider
 * calls Launch, and the Grabbers call Grab and Ungrab. The launching, walking and grabbing flags
 * decide which input mode applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Launcher : MonoBehaviour
{
    [SerializeField] private LaunchSlider launchSlider;
    [SerializeField] private Grabber hand;
    [SerializeField] private Grabber hand1;
    [SerializeField] private float powerMultiplier = 10.0f;
    [SerializeField] private float torqueMultipler = 10.0f;
    [SerializeField] private float walkingSpeed = 1.0f;
    public bool launching;
    public bool grabbing;
    public bool walking;
    /// <summary>
    /// The hand passed to the latest Grab; the one-hand swing pivots around it.
    /// </summary>
    private Grabber grabHand;

    [SerializeField] GameObject vcam1;
    [SerializeField] GameObject vcam2;

    [SerializeField] float CamMaxX;
    [SerializeField] float CamMinX;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
        CheckForGround();
        Walk();
        CheckCamera();
        CheckUngrab();
    }

    private void CheckUngrab()
    {
        if (Input.GetButtonDown("Ungrab"))
        {
            FullUngrab();
        }
    }

    private void Walk()
    {
        if (walking && !launching && !grabbing)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // The target is 10 units ahead, so MoveTowards moves the body a steady
                // walkingSpeed × deltaTime each frame.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 10, transform.position.y), walkingSpeed * Time.deltaTime);

            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x - 10, transform.position.y), walkingSpeed * Time.deltaTime);
            }
        }
    }

    private void CheckCamera()
    {
        // vcam2 is active whenever x is outside [CamMinX, CamMaxX], and vcam1 is active inside
        // that range.
        if (transform.position.x > CamMaxX || transform.position.x < CamMinX)
        {
            vcam2.SetActive(true);
            vcam1.SetActive(false);
        }
        else
        {
            vcam1.SetActive(true);
            vcam2.SetActive(false);
        }
    }

    public void Grab(GameObject hand)
    {
        hand.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;

        grabHand = hand.GetComponent<Grabber>();

        grabbing = true;

        grabHand.grabbing = true;

        // Each call starts its own timer, so grabbing with both hands starts two timers.
        StartCoroutine(GrabTimer());
    }

    private IEnumerator GrabTimer() {
        yield return new WaitForSeconds(3);
        // Three seconds later, every hand is released unless both hands are still grabbing.
        if (!hand.grabbing || !hand1.grabbing) {
            FullUngrab();
        }
    }

    private void Rotate()
    {
        if (launching && !grabbing)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // Torque is only added while the spin in that direction is below 360 degrees per
                // second; right input spins the body clockwise.
                if (GetComponent<Rigidbody2D>().angularVelocity > -360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(-torqueMultipler * Time.deltaTime);
                }
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity < 360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(torqueMultipler * Time.deltaTime);
                }
            }
        }


        else if (launching && grabbing && (!hand.collidingWithWall || !hand1.collidingWithWall))
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // While swinging from a hand, the body turns 1 degree per frame around that hand,
                // whatever the frame time.
                transform.RotateAround(grabHand.transform.position, Vector3.forward, 1);

            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.RotateAround(grabHand.transform.position, Vector3.forward, -1);
            }
        }
        else if (hand.collidingWithWall && hand1.collidingWithWall)
        {
            // With both hands on a wall, the body is held by both and its velocity is set to zero.
            Grab(hand.gameObject);
            Grab(hand1.gameObject);

            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        }
    }

    private void CheckForGround()
    {
        // Exactly zero velocity counts as standing still, which turns walking on and shows the
        // meter again.
        if (GetComponent<Rigidbody2D>().velocity == new Vector2(0, 0))
        {
            launching = false;
            walking = true;
            StartLaunch();
        }
        else if (hand.grabbing && hand1.grabbing)
        {
            walking = false;
            launching = false;
            StartLaunch();
        }
    }

    private void StartLaunch()
    {
        launchSlider.gameObject.SetActive(true);



    }

    public void Launch(float power, float direction)
    {
        Debug.Log("Launch power is " + power + " x " + powerMultiplier + " at " + direction * Mathf.Rad2Deg + " degrees");

        // Direction is in degrees. For example, 90 gives the unit vector (0, 1), so power 0.8 with
        // multiplier 10 sets the velocity to (0, 8).
        GetComponent<Rigidbody2D>().velocity = (power * powerMultiplier) * new Vector2(Mathf.Cos(direction * Mathf.Deg2Rad), Mathf.Sin(direction * Mathf.Deg2Rad));

        Debug.Log("Direction Vector2 = (Cos(" + direction + " * " + Mathf.Deg2Rad + "), ...");

        launchSlider.gameObject.SetActive(false);

        FullUngrab();
    }

    private void FullUngrab()
    {
        
        Grabber[] allHands = FindObjectsOfType<Grabber>();
        foreach (Grabber hand in allHands)
        {
            // ~FreezeAll has none of the freeze bits set, so each hand body can move and rotate
            // again.
            hand.GetComponent<Rigidbody2D>().constraints = ~RigidbodyConstraints2D.FreezeAll;
            hand.grabbing = false;
        }

        grabbing = false;
    }

    public void Ungrab(Grabber h)
    {
        h.grabbing = false;
        // The body stays in the grabbing state while either hand is still grabbing.
        grabbing = hand.grabbing || hand1.grabbing;

    }
}
