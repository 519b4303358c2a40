using UnityEngine;

public class Carrier : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void TurnAndLeave() {
        // Plays the Animation component's default clip, so this object needs an Animation
        // component.
        GetComponent<Animation>().Play(); Debug.Log("Carrier turning and leaving");
    }
}
