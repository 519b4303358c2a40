/*
 * Drives a launch meter. The Slider value sweeps back and forth, Horizontal input rotates the
 * meter, and Fire1 launches the player with power based on how close the value is to a target
 * mark. After each launch the meter's rotation resets and the mark moves to a new random value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchSlider : MonoBehaviour
{
    [SerializeField] GameObject player;
    public float maxHitValue = 0.5f;
    [SerializeField] GameObject maxSpot;
    [SerializeField] float rotateSpeed;
    private float sliderSpeed = 1.0f;
    private bool oscillating = true;
    private bool direction = true;
    void Start()
    {
        gameObject.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        oscillating = true;
        // The mark sits 80 units per slider unit above the origin, so a maxHitValue of 0.5 puts it
        // at y 40.
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }

    // Update is called once per frame
    void Update()
    {

        Rotate();
        Oscillate();
        Fire();
    }

    private void Rotate()
    {
        gameObject.transform.Rotate(0, 0, (-Input.GetAxis("Horizontal")) * rotateSpeed * Time.deltaTime, Space.Self);
    }

    private void Fire()
    {
        // This fires on every frame the axis reads exactly 1, not only on the frame of the press.
        if (Input.GetAxis("Fire1") == 1)
        {
            Debug.Log("Launching 0");

            Debug.Log("Launch power = 1 - |" + maxHitValue + " - " + gameObject.GetComponent<Slider>().value + "|");
            // Power is 1 minus the distance between the mark and the value, so a mark of 0.5 with
            // a value of 0.3 gives 0.8. The angle is the meter's z rotation plus 90, so an
            // unrotated meter launches straight up.
            player.GetComponent<Launcher>().Launch(1 - Mathf.Abs(maxHitValue - gameObject.GetComponent<Slider>().value), gameObject.transform.eulerAngles.z + 90);
            Debug.Log("Launching 1, rotation is " + gameObject.transform.eulerAngles.z + 90);
            FindObjectOfType<Launcher>().launching = true;
            Debug.Log("Launching 2");
            ChangeMaxSpot();
        }
    }

    private void ChangeMaxSpot()
    {
        gameObject.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        maxHitValue = Random.Range(0.0f, 1.0f);
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }

    private void Oscillate()
    {
        Slider slider = gameObject.GetComponent<Slider>();


        if (oscillating)
        {
            // At either end the direction flips. The second check is a separate if, so after a
            // flip at the top the reverse step runs in the same frame.
            if (direction == true)
            {
                if (slider.value < slider.maxValue)
                {
                    slider.value += sliderSpeed * Time.deltaTime;
                }
                else
                {
                    Debug.Log("Switching dirrections");
                    direction = false;
                }
            }

            if (direction == false)
            {
                if (slider.value > slider.minValue)
                {
                    slider.value -= sliderSpeed * Time.deltaTime;
                }
                else
                {
                    direction = true;
                }
            }
        }
    }
}
