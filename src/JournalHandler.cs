/*
 * Runs the journal panel. Start caches the panel, its page container and the next and previous
 * buttons by child position. NextPage and PrevPage move one page at a time within bounds. Update
 * keeps those buttons in step with currentPage each frame, and disables the journal button while
 * GlobalVars.EventName names a running exercise.
 */
using UnityEngine;

public class JournalHandler : MonoBehaviour
{
    [System.NonSerialized] public GameObject JournalImage;
    private GameObject JournalButton;
    private GameObject pages;
    private GameObject nextButton;
    private GameObject prevButton;
    [System.NonSerialized] public GameObject[] pagesArray = new GameObject[2];
    /// <summary>
    /// Index into pagesArray of the open page. It is kept when the journal closes, so OpenJournal
    /// reopens the same page.
    /// </summary>
    [System.NonSerialized] public int currentPage;
    private GameObject scriptHolder;
    public bool journalActive = true;
    private string currentEvent;

    public void Start() {
        scriptHolder = GameObject.Find("ScriptHolder");

        // Depends on hierarchy order. Child 0 of this object is the panel; under the panel, child
        // 0 holds the pages, child 2 is the next button and child 3 is the previous button.
        JournalImage = gameObject.transform.GetChild(0).gameObject;
        pages = JournalImage.transform.GetChild(0).gameObject;
        nextButton = JournalImage.transform.GetChild(2).gameObject;
        prevButton = JournalImage.transform.GetChild(3).gameObject;

        JournalButton = GameObject.Find("/Canvas/JournalButton");

        int size = pages.transform.childCount;
        pagesArray = new GameObject[pages.transform.childCount];
        for (int x = 0; x < size; x++) {
            pagesArray[x] = pages.transform.GetChild(x).gameObject;
        }

    }

    public void Update() {
        if (currentPage == 0 && prevButton.activeSelf) {
            prevButton.SetActive(false);
        } else if (currentPage != 0 && !prevButton.activeSelf) {
            prevButton.SetActive(true);
        }

        if (currentPage == pagesArray.Length - 1 && nextButton.activeSelf) {
            nextButton.SetActive(false);
        } else if (currentPage != pagesArray.Length - 1 && !nextButton.activeSelf) {
            nextButton.SetActive(true);
        }

        if (!journalActive && JournalButton.GetComponent<UnityEngine.UI.Button>().interactable){
            JournalButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else if (journalActive && !JournalButton.GetComponent<UnityEngine.UI.Button>().interactable){
            JournalButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        // A non-empty event clears journalActive and an empty one sets it, and the block above
        // applies that to the button one frame later. As a result, while EventName is empty,
        // setting journalActive to false from outside is turned back to true.
        if (scriptHolder.GetComponent<GlobalVars>().EventName != "" && JournalButton.GetComponent<UnityEngine.UI.Button>().interactable){
            journalActive = false;
        } else if (scriptHolder.GetComponent<GlobalVars>().EventName == "" && !JournalButton.GetComponent<UnityEngine.UI.Button>().interactable){
            journalActive = true;
        }
    }

    public void OpenJournal()
    {
        JournalImage.SetActive(true);
        pagesArray[currentPage].SetActive(true);
    }
    
    public void CloseJournal()
    {
        JournalImage.SetActive(false);
    }
    
    public void NextPage()
    {
        // At the last page this does nothing; Update hides the next button there anyway.
        if (currentPage < pagesArray.Length - 1) {
            pagesArray[currentPage].SetActive(false);
            currentPage++;
            pagesArray[currentPage].SetActive(true);
        } 
    }
    
    public void PrevPage()
    {
        if (currentPage > 0)
        {
            pagesArray[currentPage].SetActive(false);
            currentPage--;
            pagesArray[currentPage].SetActive(true);
        }
    }

}
