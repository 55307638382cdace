/*
 * Plays the introduction from the inspector-ordered texts, typing each line. Submit either skips
 * the typing or advances to the next line. Leaving index 5 starts a fade from the car scene to the
 * therapy scene. Leaving index 11 reveals the note button and hides the dialogue text. Past the
 * last line the text is hidden and SceneTwo loads two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;
using KoganeUnityLib;

public class IntroDialogue : MonoBehaviour
{
    public GameObject[] texts = new GameObject[2];
    public GameObject text;
    public GameObject arrow;
    /// <summary>
    /// True while a line is typing. The typewriter callback or a skip sets it back to false.
    /// </summary>
    public bool inProgress = false;
    [System.NonSerialized] public int i = 0;
    public GameObject fader;
    public GameObject carScene;
    public GameObject therapyScene;
    public GameObject noteBut;

        // TYPEWRITER VARIABLES
    public TMP_Typewriter m_typewriter;
    public float m_speed;

    private void Start()
    {
        m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
        texts[i].SetActive(true);
        inProgress = true;
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () =>
        {
            inProgress = false;
            return;
        });

        StartCoroutine("arrowTrigger");
    }

    private void Update()
    {
        
        if (Input.GetButtonDown("Submit") && inProgress == false)
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;
            // On the last line nextSentence ends the scene, so no new line is typed.
            if (i == texts.Length - 1)
            {
                nextSentence();
                return;
            }
            nextSentence();
            StartCoroutine("playText");
        }
        if (Input.GetButtonDown("Submit") && inProgress == true)
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;
            m_typewriter.Skip(true);
            inProgress = false;
        }
    }

    private void nextSentence()
    {
        // Everything here is skipped while the dialogue text object is hidden, as it is after
        // index 11.
        if(text.activeSelf == true)
        {
            if (i == 5)
            {
                // flashback runs up to its first wait right away, hiding texts[5] before i moves
                // to 6.
                StartCoroutine("flashback");
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
                
            } 
            else if (i == 11)
            {
                noteBut.SetActive(true);
                texts[i].SetActive(false);
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
                // Hiding the dialogue text makes later nextSentence calls do nothing until it is
                // shown again.
                text.SetActive(false);
            }
            else if (i < texts.Length - 1)
            {
                inProgress = true;
                texts[i].SetActive(false);
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
            }
            else
            {
                texts[i].SetActive(false);
                Debug.Log("all done!");
                StartCoroutine("NextScene");
            }
        }
    }

    private IEnumerator playText()
    {
        yield return null;
        inProgress = true;
        StartCoroutine("arrowTrigger");
        texts[i].SetActive(true);
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () =>
        {
            inProgress = false;
            return;
        });
    }

    /// <summary>
    /// Covers the screen with the fader for 1.5 seconds, swaps the scene objects, then plays
    /// FadeOut for another 1.5 seconds.
    /// </summary>
    IEnumerator flashback()
    {
        fader.SetActive(true);
        texts[i].SetActive(false);
        yield return new WaitForSeconds(1.5f);
        carScene.SetActive(false);
        therapyScene.SetActive(true);
        fader.GetComponent<Animator>().Play("FadeOut");
        yield return new WaitForSeconds(1.5f);
        fader.SetActive(false);
    }
    
    /// <summary>
    /// Hides the continue arrow every frame while a line is typing.
    /// </summary>
    private IEnumerator arrowTrigger()
    {
        while (inProgress == true)
        {
            arrow.SetActive(false);
            yield return null;
        }
        arrow.SetActive(true);


    }

    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("SceneTwo");
    }
}
