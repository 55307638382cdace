using UnityEngine;

public class EventOpenNote : MonoBehaviour
{
    private GameObject note;
    // Start is called before the first frame update
    public void Start()
    {
        note = GameObject.Find("/Canvas/Note");
        note.GetComponent<NoteHandler>().OpenNote();
    }
}
