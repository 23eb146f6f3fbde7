/*
 * Records button presses in order and, once there are as many presses as the seven-entry answer,
 * compares them with it. Each press greys the pressed button and disables every collider, and
 * after 0.1 s the colour returns and the check runs. A short sequence just re-enables the
 * colliders. A wrong full sequence shows a message through mana, clears the presses and greys all
 * buttons for 0.5 s before input resumes. A matching one plays the unlock sound and invokes
 * okevent once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputSt04 : MonoBehaviour {
    public Manager04 mana;
    [SerializeField]
    private UnityEngine.Events.UnityEvent okevent;
    public List<SpriteRenderer> btns;
    public List<Collider> btncols;
    private List<int> pushes = new List<int>();
    private List<int> answers = new List<int>() { 2, 1, 0, 2, 1, 0, 2 };
    private bool isclear;

    public void Reset() {
        pushes.Clear();
    }

    public void OnBtn(int num) {
        mana.TextClose();
        AudioController.Play("inputbtn");
        pushes.Add(num);
        btns[num].color = Color.gray;
        // Colliders stay off until the delayed check, so no second press can land during the 0.1 s
        // feedback.
        for (int i = 0; i < btncols.Count; i++) {
            btncols[i].enabled = false;
        }
        StartCoroutine(IBtnAfter(num));
    }

    IEnumerator IBtnAfter(int num) {
        yield return new WaitForSeconds(.1f);
        btns[num].color = Color.white;
        BtnCheck();
    }

    void BtnCheck() {
        if (!isclear) {
            if (pushes.Count == answers.Count) {
                if (MyExtention.ListEqual(pushes,answers)) {
                    AudioController.Play("keyopen");
                    isclear = true;
                    okevent.Invoke();
                } else {
                    mana.TextShow("ステージ04セリフ", 13, true);
                    // Clearing here means the next attempt starts from an empty sequence rather
                    // than appending to the wrong one.
                    pushes.Clear();
                    for (int i = 0; i < btns.Count; i++) {
                        btns[i].color = Color.gray;
                    }
                    StartCoroutine(IBtnNg());
                }
            } else {
                for (int i = 0; i < btncols.Count; i++) {
                    btncols[i].enabled = true;
                }
            }
        }
    }

    IEnumerator IBtnNg() {
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < btns.Count; i++) {
            btns[i].color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++) {
            btncols[i].enabled = true;
        }
    }
}
