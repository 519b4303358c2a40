using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    [SerializeField] private Launcher player;

    private float deltaPos = 5;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Jumps to the player's y once the gap exceeds deltaPos (5); z stays at -10.
        if(Mathf.Abs(gameObject.transform.position.y - player.gameObject.transform.position.y) > deltaPos)
        transform.position = new Vector3(transform.position.x, player.gameObject.transform.position.y, -10);
    }
}
