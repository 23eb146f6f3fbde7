/*
 * Runs a five-digit code pad. Each press records the button index, shows it in the next display
 * slot and locks every button; after 0.1 s, InputCheck decides what happens. All three methods
 * share pushes and inputcnt. A correct full entry fires okevent once. A wrong one clears the
 * display and locks the pad for another half second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class InputSt08 : MonoBehaviour {
    public Manager08 mana;
    [SerializeField]
    private UnityEngine.Events.UnityEvent okevent;
    public List<SpriteController> inputmoji;
    public List<SpriteRenderer> btns;
    public List<Collider> btncols;
    List<int> pushes = new List<int>();
    /// <summary>
    /// Presses are compared in order against these five values, so the pad opens after pressing 8,
    /// 3, 6, 1, 8 in turn.
    /// </summary>
    List<int> answers = new List<int>()
	{
		8,3,6,1,8
	};
    private int inputcnt;
    private bool isclear;
    public void OnBtn(int num)
    {
        mana.TextClose();
        AudioController.Play("inputbtn");
        pushes.Add(num);
        this.inputmoji[inputcnt].ChangeNum(pushes[inputcnt]);
        inputcnt++;
        this.btns[num].color = Color.gray;
        // Disabling every collider blocks a second press during the 0.1 s feedback, so pushes and
        // inputcnt cannot run ahead of InputCheck.
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }
        StartCoroutine(IBtnAfter(num));
    }
    private IEnumerator IBtnAfter(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].color = Color.white;
        InputCheck();
    }
    private void InputCheck()
    {
        // Once cleared, neither branch runs, so the colliders disabled by the last press stay off
        // for good.
        if (!isclear)
        {
            if (pushes.Count == answers.Count)
            {
                if (this.pushes.ListEqual(this.answers))
                {
                    AudioController.Play("keyopen");
                    this.isclear = true;
                    okevent.Invoke();
                }
                else
                {
                    mana.TextShow("ステージ08セリフ", 37, true);
                    // A wrong entry resets the counter and list so the next press fills slot 0
                    // again.
                    inputcnt = 0;
                    pushes.Clear();
                    for (int i = 0; i < inputmoji.Count; i++)
                    {
                        this.inputmoji[i].ChangeNum(9);
                    }
                    for (int i = 0; i < btns.Count; i++)
                    {
                        this.btns[i].color = Color.gray;
                    }
                    StartCoroutine(INgAfter());
                }
            }
            else
            {
                // Fewer than five presses so far, so the buttons are unlocked for the next digit.
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = true;
                }
            }
        }
    }
    private IEnumerator INgAfter()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < btns.Count; i++)
        {
            this.btns[i].color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
