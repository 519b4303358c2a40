using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemoTerminator : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Terminator());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Terminator()
    {
        yield return new WaitForSeconds(5);
        // Application.Quit is ignored in the editor, where only the following log appears.
        Application.Quit();
        Debug.Log("Application was quit");
    }
}
