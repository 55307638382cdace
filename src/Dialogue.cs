/*
 * Drives the scene's main dialogue. Start collects every child of /Canvas/Dialogue/Text in order
 * and types out the first one. After that, each Submit press either skips the typing or moves to
 * the next line, and the tag on the line being left can trigger a scene load, an EnviroState
 * refresh or a background fade. inProgress is true while a line is typing and controls both Submit
 * paths and the continue arrow. Other components pause input through dialogueActive and swap texts
 * and i to run a branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;
using KoganeUnityLib;

public class Dialogue : MonoBehaviour
{
    public string nextSceneName = "";
    public GameObject[] texts = new GameObject[2];
    /// <summary>
    /// Exercises and choice menus set this false so that Submit presses here are ignored until they
    /// hand control back.
    /// </summary>
    [System.NonSerialized] public bool dialogueActive = true;
    public GameObject text;
    public GameObject arrow;
    [System.NonSerialized] public bool inProgress = false;
    /// <summary>
    /// Index into texts of the line on screen. MultipleChoice resets it when it swaps in a branch.
    /// </summary>
    [System.NonSerialized] public int i = 0;
    public GameObject fader;
    public GameObject currentBG;
    public GameObject newBG;

    // TYPEWRITER VARIABLES
    public TMP_Typewriter m_typewriter;
    public float m_speed;

    private void Start()
    {
        GameObject textParent = GameObject.Find("/Canvas/Dialogue/Text");
        int size = textParent.transform.childCount;
        // Replaces any inspector-assigned array, so the order of children under the text parent
        // becomes the order of the lines.
        texts = new GameObject[textParent.transform.childCount];

        for (int x = 0; x < size; x++)
        {
            texts[x] = textParent.transform.GetChild(x).gameObject;
        }
        
        m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
        texts[i].SetActive(true);
        inProgress = true;
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () =>
        {
            inProgress = false;
            return;
        });

        // Keeps the continue arrow hidden until the first line finishes typing.
        StartCoroutine("arrowTrigger");
    }

    private void Update()
    {
        if(dialogueActive == true)
        {
        
            // Advancing reads the tag of the line being left, so a tagged line fires its effect as
            // the player moves past it. A press over a UI element does nothing.
            if (Input.GetButtonDown("Submit") && inProgress == false)
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;
                
                // if this text is the end or leads into something else
                if (texts[i].tag == "SceneChange")
                {
                    Debug.Log("Changing scene...");
                    // NextScene waits 2 seconds and then loads nextSceneName; the index does not
                    // advance here.
                    StartCoroutine("NextScene");
                } else if (texts[i].tag == "EnviroChange") 
                {
                    gameObject.GetComponent<EnviroState>().UpdateState();
                    nextSentence();
                    StartCoroutine("playText");
                } else if (texts[i].tag == "BackgroundChange") 
                {
                    // NewBackground runs up to its first wait right away, so it hides the current
                    // line before nextSentence moves the index on.
                    StartCoroutine("NewBackground");
                    nextSentence();
                    StartCoroutine("playText");
                } else
                {
                    nextSentence();
                    StartCoroutine("playText");
                }
            }
            if (Input.GetButtonDown("Submit") && inProgress == true)
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;
                // Shows the rest of the line at once. Clearing inProgress lets the next press
                // advance.
                m_typewriter.Skip(true);
                inProgress = false;
            }
        }
    }

    private void nextSentence()
    {
        // Does nothing when the dialogue text object is hidden or the last line is already
        // showing. In that case the playText that follows types the current line again.
        if (text.activeSelf == true && i < texts.Length-1)
        {
            Debug.Log("We're on text number " + (i + 1) + " out of " + texts.Length);
            inProgress = true;
            texts[i].SetActive(false);

            i++;
            
            m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
        }
    }
    
    /// <summary>
    /// Waits one frame, then marks the line as typing and restarts arrowTrigger. The arrow stays
    /// hidden until the typewriter callback clears inProgress.
    /// </summary>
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
    /// Checks every frame, so the arrow reappears in the first frame after inProgress turns false.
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
        SceneManager.LoadScene(nextSceneName);
        
    }

    /// <summary>
    /// Fades to the new background over about 3 seconds: 1.5 s while the fader covers the screen,
    /// the swap, then 1.5 s for FadeOut.
    /// </summary>
    IEnumerator NewBackground()
    {
        fader.SetActive(true);
        texts[i].SetActive(false);
        yield return new WaitForSeconds(1.5f);
        currentBG.SetActive(false);
        newBG.SetActive(true);
        fader.GetComponent<Animator>().Play("FadeOut");
        yield return new WaitForSeconds(1.5f);
        fader.SetActive(false);
        
    }
}
