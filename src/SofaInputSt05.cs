/*
 * Seven cycling dials: each press advances one dial, wrapping to 0 at its sprite count, and after
 * every press all values are checked against answers, firing okevent once on a match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SofaInputSt05 : MonoBehaviour
{
    [SerializeField]
    UnityEvent okevent;
    bool isclear;
    public List<SpriteController> btns;
    public List<Collider> btncols;
    List<int> pushes = new List<int>() {0,0,0,0,0,0,0};
    /// <summary>
    /// Each dial needs more sprites than its answer value to reach it; with 8 sprites, a press at 7
    /// wraps to 0.
    /// </summary>
    List<int> answers = new List<int>() { 4,5,7,6,3,1,2 };
    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        pushes[num]++;
        if (pushes[num] == btns[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);
        BtnCheck();
    }

 
    void BtnCheck()
    {
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("keyopen");
                isclear = true;
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                okevent.Invoke();
            }
        }
    }
}
