/*
 * Each frame, a short ray is cast from a hand toward a target point to decide whether the hand
 * touches a wall. The result is used to tell the Launcher to grab or release, to snap the hand
 * back to its rest position and to pick the arm sprite. Launcher reads collidingWithWall and
 * grabbing, and it sets grabbing when it grabs.
 */
using UnityEngine;

public class Grabber : MonoBehaviour
{
    [SerializeField] private Launcher jumper;
    [SerializeField] private GameObject hand;
    [SerializeField] private GameObject grabTarget;
    [SerializeField] private Vector2 defaultPos;
    public bool collidingWithWall;
    public bool grabbing;
    private SpriteRenderer spriteRenderer;
    [SerializeField] private Sprite ArmClosed;
    [SerializeField] private Sprite ArmOpen;

    private float grabRadius = 0.33f;

    void Start()
    {

        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        Grab();
        resetPos();
        SetVisuals();
    }

    private void SetVisuals()
    {
        // A green open arm means it is holding a wall; an open arm with its colour unchanged means
        // a wall is in reach; otherwise the arm is closed and white.
        if (collidingWithWall && grabbing)
        {
            spriteRenderer.sprite = ArmOpen;
            spriteRenderer.color = Color.green;
        }
        else if (collidingWithWall && !grabbing)
        {
            spriteRenderer.sprite = ArmOpen;
        }
        else
        {
            spriteRenderer.sprite = ArmClosed;
            spriteRenderer.color = Color.white;
        }
    }

    private void resetPos()
    {
        hand.transform.localPosition = defaultPos;
    }

    private void Grab()
    {
        if (CheckRaycast().collider)
        {
            collidingWithWall = true;
            if (Input.GetAxis("Grab") > 0)
            {
                Debug.Log("Succesfully grabbing");
                jumper.Grab(gameObject);
                return;
            }
        }
        else
        {
            collidingWithWall = false;
            jumper.Ungrab(this);

        }
    }

    private RaycastHit2D CheckRaycast()
    {

        // Only bit 10 is set, so the ray only hits colliders on layer 10.
        int layermask = 1 << 10;

        Debug.DrawRay(hand.transform.position, grabTarget.transform.position - hand.transform.position, Color.yellow, 1);
        // The ray reaches at most grabRadius (0.33) units along the direction from the hand to the
        // target.
        return Physics2D.Raycast(hand.transform.position, grabTarget.transform.position - hand.transform.position, grabRadius, layermask);
    }

}
