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
        if (ui.gameObject.activeSelf)
        {
            ui.gameObject.SetActive(false);
            return;
        }
        ui.gameObject.SetActive(true);
    }
}
