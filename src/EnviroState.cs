/*
 * Tracks how far the room has recovered as roomState, an index from 0 to 3 into four room objects.
 * AdjustRoom only changes that number. UpdateState shows the matching room, fades out the others,
 * and fades the border in below state 2 or out at 2 and above.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnviroState : MonoBehaviour
{
    public int roomState = 2;
    public GameObject[] Rooms = new GameObject[4];
    public Animator[] anim = new Animator[4];
    public GameObject border;

    // Start is called before the first frame update
    public void Start()
    {
        anim = new Animator[4];
        for (int i = 0; i < 4; i++) {
            anim[i] = Rooms[i].GetComponent<Animator>();
        }
    }

    public void AdjustRoom(int mnum)
    {
        Debug.Log("Adjusting Room");
        // Out-of-range steps are dropped, not clamped: at roomState 3, AdjustRoom(1) leaves it at
        // 3.
        if (mnum + roomState <= 3 && mnum + roomState >= 0){
            roomState += mnum;
        }
        
    }
    public void UpdateState()
    {
        StartCoroutine("FadeOutRoom");
        Rooms[roomState].SetActive(true);
        
        if (roomState >= 2)
        {
            // The fade plays only from the border's resting state, so repeated calls do not
            // restart it.
            if (border.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("border"))
            {
                border.GetComponent<Animator>().Play("borderfadeout");
            }
        }
        else if (roomState < 2)
        {
            if (border.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("borderempty"))
            {
                border.GetComponent<Animator>().Play("borderfadein");
            }
        }

        Debug.Log("Changed state to " + (roomState + 1) + "/4 Enviro");

    }

    public IEnumerator FadeOutRoom()
    {
        Rooms[roomState].SetActive(true);
        for(int j = 0; j < 4; j++)
        {
            
            // Other active rooms fade one after another, each getting a 1-second LinesFadeOut
            // before it is hidden.
            if (Rooms[j].activeSelf == true && j != roomState)
            {
                anim[j].Play("LinesFadeOut");
                yield return new WaitForSeconds(1);
                Rooms[j].SetActive(false);
            }
        }

    }
}
