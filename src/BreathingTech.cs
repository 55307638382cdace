/*
 * Runs a timed breathing exercise. Breathing() sets the shared GlobalVars event to "breathing",
 * shows the rings and starts BreathingGuide, which cycles guide texts that decide whether the
 * player should breathe in or out. While that event is set, FixedUpdate grows the player ring
 * while Submit is held and shrinks it otherwise. Once per second it adds a point when the held
 * state matches the guide. At 40 points EndBreathing shows a success line, moves the room one step
 * through EnviroState and clears the event. Update then waits for Submit to resume Dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using KoganeUnityLib;

public class BreathingTech : MonoBehaviour
{
    private GameObject scriptHolder;
    public GameObject guideRing;
    public Image playerRing;
    /// <summary>
    /// Scale added to or removed from each axis on every physics step.
    /// </summary>
    private float growSpeed = 0.05f;
    private bool success;
    private GameObject exitButton;
    /// <summary>
    /// Counts the seconds in which the player's Submit state matched breatheIn. Reaching 40 ends
    /// the exercise as a success, and EndBreathing resets it to 0.
    /// </summary>
    private int score;
    /// <summary>
    /// BreathingGuide sets this true for the first two guide texts (breathe in) and false for the
    /// last two.
    /// </summary>
    private bool breatheIn;
    /// <summary>
    /// The next whole second at which scoring may run. FixedUpdate moves it to floor(Time.time)+1,
    /// so at Time.time 12.3 the next check is at 13.0.
    /// </summary>
    private int nextUpdate = 1;
    public GameObject endText;
    public GameObject arrow;
    public GameObject text;

    private string[] successTexts = new string[5] 
    {
        "That's... better. Yeah, I think that actually helped.", 
        "I feel calmer. Deep breaths, Wren.",
        "You're okay, just breathe. Feel the air in your lungs, Wren.",
        "aaaaaand out... there we go. I'm starting to feel just a bit more real.",
        "Who knew something I do every second of every day could make such a difference..?"
    };

    private string[] quitTexts = new string[5] 
    {
        "Eh, maybe another time.", 
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "I just need a break from breathing right now."
    };
    public GameObject[] GuideText = new GameObject[2];
    /// <summary>
    /// Static index of the current guide text, shared by every instance and not reset between
    /// exercises. BreathingGuide runs it from 0 to 3, and indices 0 and 1 mean breathe in.
    /// </summary>
    private static int i = 0;

    // TYPEWRITER VARIABLES
    public TMP_Typewriter m_typewriter;
    public float m_speed;


    // Start is called before the first frame update
    void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

    void Update()
    {
        // The closing line is only shown by EndBreathing, so this Submit press dismisses it and
        // hands control back to the dialogue.
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }

    void FixedUpdate()
    {
        // This check runs before the event name is cleared, so a finished run ends here and the
        // block below is skipped in the same step.
        if (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing" && score >= 40)
        {
            success = true;
            EndBreathing();
        }
        if (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing")
        {
            if (Input.GetButton("Submit"))
            {
                // Growth stops once the x scale passes 8, and shrinking stops below 1. The ring
                // therefore settles within roughly 0.95 to 8.05.
                if (playerRing.transform.localScale.x <= 8.0f)
                {
                    playerRing.transform.localScale += new Vector3(growSpeed, growSpeed, growSpeed);
                }
            }
            else if(playerRing.transform.localScale.x >= 1.0f)
            {
                playerRing.transform.localScale -= new Vector3(growSpeed, growSpeed, growSpeed);
            }

            if (Time.time >= nextUpdate) 
            {
                // this code runs once per second
                nextUpdate = Mathf.FloorToInt(Time.time) + 1;

                // Holding Submit scores while the guide says breathe in, and releasing it scores
                // while the guide says breathe out. A mismatch earns nothing for that second.
                if (Input.GetButton("Submit") && breatheIn)
                {
                    score++;
                    Debug.Log("Score: " + score);
                }
                else if (!Input.GetButton("Submit") && !breatheIn)
                {
                    // A release over a UI element earns no point. The return skips only this
                    // point, because scoring is the last work in FixedUpdate.
                    if (EventSystem.current.IsPointerOverGameObject())
                        return;
                    score++;
                    Debug.Log("Score: " + score);
                }
            }

        }
    }

    public void Breathing()
    {
        // Setting this name turns on scoring in FixedUpdate, keeps BreathingGuide looping, and
        // makes JournalHandler disable the journal button.
        scriptHolder.GetComponent<GlobalVars>().EventName = "breathing";
        success = false;
        guideRing.SetActive(true);
        playerRing.GetComponent<Image>().enabled = true;
        text.SetActive(false);
        // Pausing Dialogue stops Submit presses during the exercise from also advancing the story.
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        arrow.SetActive(false);
        // The coroutine is started by name, so the method must keep the name BreathingGuide.
        StartCoroutine("BreathingGuide");
    }

    /// <summary>
    /// Ends the exercise either way. success must already be set, as FixedUpdate does at 40 points;
    /// otherwise a quit line is shown.
    /// </summary>
    public void EndBreathing()
    {
        if (success)
        {
            // Random.Range with ints excludes its upper bound, so this picks an index from 0 to 4
            // of the five lines.
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
            // Raises roomState by one unless that would pass 3. The UpdateState call at the end of
            // this method shows the new room.
            scriptHolder.GetComponent<EnviroState>().AdjustRoom(1);
        } else 
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
        }
        endText.SetActive(true);
        arrow.SetActive(true);
        exitButton.SetActive(false);
        // Clearing the event name stops scoring in FixedUpdate and lets BreathingGuide's loop exit
        // after its current 4-second wait.
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
        GuideText[i].SetActive(false);
        score = 0;
        guideRing.GetComponent<Animator>().Play("RingGuideFadeOut");
        guideRing.SetActive(false);
        playerRing.GetComponent<Animator>().Play("RingFadeOut");
        playerRing.GetComponent<Image>().enabled = false;
        scriptHolder.GetComponent<EnviroState>().UpdateState();

    }

    public void ResumeDialogue()
    {
        text.SetActive(true);
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        playerRing.GetComponent<Image>().enabled = false;
    }


    public IEnumerator BreathingGuide()
    {

        // Each pass shows one guide text for 4 seconds. After index 3 the index wraps to 0 without
        // waiting, so a full cycle is 8 seconds in and 8 seconds out.
        while (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing")
        {
            if (i < 4)
            {
                if (i < 2){
                    breatheIn = true;
                }
                else if (i >= 2){
                    breatheIn = false;
                }
                GuideText[i].SetActive(true);
                m_typewriter = GuideText[i].GetComponent<TMP_Typewriter>();
                // playText reads m_typewriter and GuideText[i], so both must be set before this
                // call.
                StartCoroutine("playText");
                yield return new WaitForSeconds(4f);
                GuideText[i].SetActive(false);
                i++;
            } else {
                i = 0;
            }
        }

    }

    /// <summary>
    /// Waits one frame, then types out the current guide text. The callback reads the static i only
    /// when it fires, so it logs whatever index is current at that moment.
    /// </summary>
    private IEnumerator playText()
    {
        yield return null;
        m_typewriter.Play(GuideText[i].GetComponent<TextMeshProUGUI>().text, m_speed, () =>
        {
            Debug.Log("guide text " + i + " is done");
            return;
        });

    }
}
