/*
 * Shows or hides the menu object each time the Cancel button is pressed, by flipping its current
 * active state.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [SerializeField] GameObject Menu;
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            Debug.Log("Escape key pressed");
            ToggleUI(Menu);
        }
    }

    private void ToggleUI(GameObject ui)
    {
        if (ui.activeSelf)
        {
            ui.SetActive(false);
            return;
        }
        ui.SetActive(true);
    }
}
