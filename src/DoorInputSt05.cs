/*
 * Four buttons each keep a counter that cycles through their sprites; every press advances one
 * counter, redraws that button and compares all counters with the fixed answer, unlocking once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorInputSt05 : MonoBehaviour {
    [SerializeField]
    private UnityEngine.Events.UnityEvent okevent;
    public List<SpriteController> btns;
    public List<Collider> btncols;
    private List<int> pushes = new List<int>() { 0,0,0,0};
    private List<int> answers = new List<int>() { 0, 1, 2, 3 };
    private bool isclear;

    public void OnBtn(int num) {
        AudioController.Play("inputbtn");
        pushes[num]++;
        // Wraps at the button's sprite count, so a three-sprite button shows 0, 1, 2 and then 0
        // again.
        if (pushes[num] == btns[num].sprite.Count) {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);
        BtnCheck();
    }

    void BtnCheck() {
        if (!isclear) {
            if (MyExtention.ListEqual(pushes,answers)) {
                AudioController.Play("keyopen");
                isclear = true;
                for (int i = 0; i < btncols.Count; i++) {
                    btncols[i].enabled = false;
                }
                // isclear and the disabled colliders keep this from firing again.
                okevent.Invoke();
            }
        }
    }
}
