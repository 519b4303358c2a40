/*
 * Types sentences into a text field one character at a time and lets the player step through them,
 * then loads another scene after the last one. StartDialogue shows the canvas and types the
 * current sentence. Update reveals the continue button once the field matches that sentence.
 * NextSentence then advances index, clears the text and types again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI DisplayText;
    public string[] sentences;
    private int index;
    public GameObject continueButton;
    /// <summary>
    /// Seconds between characters; at 0.02 a 50-character sentence takes about one second to
    /// appear.
    /// </summary>
    [SerializeField] private float typeSpeed = 0.02f;
    public GameObject TextCanvas;

    private void Start()
    {
        TextCanvas.SetActive(false);
    }

    public void StartDialogue() 
    {
        StartCoroutine(Type());
    }

    private void Update()
    {
        if (DisplayText.text == sentences[index])
        {
            continueButton.SetActive(true);
        }
    }

    IEnumerator Type()
    {
        TextCanvas.SetActive(true);
        foreach (char letter in sentences[index].ToCharArray())
        {
            DisplayText.text += letter;
            yield return new WaitForSeconds(typeSpeed);
        }
    }

    public void NextSentence()
    {
        continueButton.SetActive(false);
        if (index < sentences.Length - 1)
        {
            index++;
            DisplayText.text = "";
            StartCoroutine(Type());
        }
        else
        {
            FindObjectOfType<SceneLoader>().TerminateDemo();
            continueButton.SetActive(false);
            TextCanvas.SetActive(false);
        }
    }
}
