/*
 * Runs stage 04 on the same pattern as stage 03: click handlers show up-screens and dialogue and
 * manage items, while a counter at 1 marks a follow-up that the next BackBtnAction press runs once
 * and moves past. startcnt steps through the opening, the solved input reveals the fountain, and
 * using the crank there starts a timed sequence that releases water and the key. Collecting that
 * key and using it on the clear door finishes the stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager04 : GameManager {
    #region 変数宣言
    [Header("St04変数")]
    [SerializeField]
    private St04Obj st04 = null;
    [SerializeField]
    private St04UpObj st04up = null;
    [SerializeField]
    private St04ColObj st04col = null;
    [SerializeField]
    private St04TweenObj st04tween = null;

    /// <summary>
    /// 0 until ICrankAfter finishes, then 1 until the back press hands over item_4_key, then 2;
    /// while it is 0 the lion handlers show or open the lion, afterwards they show entry 11.
    /// </summary>
    private int lioncnt;
    private int clearcnt;
    private int inputcnt;
    /// <summary>
    /// Raised to 1 at the end of Start; the next two back presses take it to 2 and then 3.
    /// </summary>
    private int startcnt;
    /// <summary>
    /// Once true, clicks on the ripple open the fountain screen directly instead of the input
    /// screen.
    /// </summary>
    private bool isinput;

    [System.Serializable]
    public class St04Obj {

    }

    [System.Serializable]
    public class St04UpObj {
        public GameObject itemcrank;
        public GameObject crankuse;
        public GameObject lionwater;
        public GameObject keynom;
    }

    [System.Serializable]
    public class St04ColObj {

    }

    [System.Serializable]
    public class St04TweenObj {
        public TweenAlpha cleardoor;
    }

    #endregion

    protected override IEnumerator Start() {
        yield return StartCoroutine (base.Start ());

        ui.tool.action.obj.SetActive (true);
        ui.tool.move.obj.SetActive (true);
        yield return new WaitForSeconds(.01f);
        // Raising startcnt here arms the first back-press step, which shows the statue.
        startcnt++;
        UpscreenShow ("Up_Text", "upscreen", false);
        TextShow ("ステージ04セリフ", 0,true);

        AudioController.PlayMusic("bgm");
    }

    protected override void StageUpdate() {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic (obj3d, obj2d);

        var name = string.Empty;
        var obj = string.Empty;
        if (obj3d != null) {
            name = obj3d.name;
        }
        if (obj2d != null) {
            obj = obj2d.name;
            Debug.Log(obj);
        }
    }

    public override void LocationEvent(int screen_num) {
        base.LocationEvent (screen_num);

        switch (screen_num) {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;
        }
    }

    public override void BackBtnAction() {
        base.BackBtnAction ();

        // else-if means one press advances startcnt only one step: the first hides the lion face
        // and shows the statue, and the second shows the face again.
        if (startcnt == 1) {
            startcnt++;
            commonup.scr04lionface.SetActive(false);
            UpscreenShow("Up_Scr04_Statue","upscreen",true);
            TextShow("ステージ04セリフ", 2, true);
        } else if (startcnt == 2) {
            startcnt++;
            commonup.scr04lionface.SetActive(true);
        }

        // Set to 1 by InputAfter; the fountain appears 0.5 s after this press, with events stopped
        // meanwhile.
        if (inputcnt == 1) {
            inputcnt++;
            UpEventStop(true);
            StartCoroutine(IFountainAfter());
        }

        // Only reached after the crank sequence has set lioncnt to 1, so the key is handed over
        // once.
        if (lioncnt == 1) {
            //アイテム取得
            lioncnt++;
            UpscreenClose (true);
            ItemGet ("item_4_key", false, true);
            UpscreenShow ("item_4_key", "upscreen", false);
            TextShow("共通セリフ", 4, true);
        }

        // Set to 1 by OnSt04ClearDoor; plays the door sound, fades the door and starts StageClear,
        // with clearcnt at 2 blocking a repeat.
        if (clearcnt == 1) {
            //クリア
            clearcnt++;
            UpscreenClose(true);
            UpEventStop(true);
            AudioController.Play("dooropen");
            ui.tool.move.obj.SetActive(false);
            st04tween.cleardoor.PlayForward();
            StartCoroutine(StageClear());
        }
    }

    //噴水が出現
    IEnumerator IFountainAfter() {
        yield return new WaitForSeconds(.5f);
        OnUpCommonScr04Fountain();
        UpEventStop(false);
        TextShow("ステージ04セリフ", 7, true);
    }

    //ハンドルを押した
    public void OnItemCrank() {
        ItemGet("item_4_crank", false, true);
        st04up.itemcrank.SetActive(false);
        UpscreenShow("item_4_crank", "upscreen", false);
        TextShow("アイテムゲット時St04", 0, true);
    }

    //波紋に触れた
    public void OnScr04Fountain() {
        if (!isinput) {
            UpscreenShow("St04_Shelf_Input", "upscreen", true);
        } else {
            OnUpCommonScr04Fountain();
        }
    }

    //うしろからライオン見る
    public void OnLionBack() {
        if (lioncnt == 0) {
            TextShow("共通セリフ", 62, true);
        } else {
            TextShow("ステージ04セリフ", 11, true);
        }
    }

    //ライオン見てください
    public void OnLion() {
        if (lioncnt == 0) {
            OnUpCommonScr04UpLion();
        } else {
            TextShow("ステージ04セリフ", 11, true);
        }
    }

    public void InputAfter() {
        isinput = true;
        TextShow("共通セリフ", 0, true);
        inputcnt++;
    }

    //噴水の穴にハンドルを使う
    public void OnScr04UpFountainOpen() {
        // Without the crank in the item_4_crank_u state this does nothing and shows no text.
        if (item.item_state.Contains ("item_4_crank_u")) {
            ItemUse("item_4_crank");
            TextShow("ステージ04セリフ", 9, true);
            UpEventStop(true);
            st04up.crankuse.SetActive(true);
            st04up.crankuse.GetComponent<TweenRotation>().PlayForward();
            StartCoroutine(ICrankAfter());
        }
    }

    /// <summary>
    /// The crank sound plays at 0.8 s; at 3.0 s the text closes and the statue shows with the
    /// action tool hidden; at 4.0 s the water plays, the key tween starts and lioncnt becomes 1.
    /// </summary>
    IEnumerator ICrankAfter() {
        yield return new WaitForSeconds(.8f);
        AudioController.Play("st_4_crank");
        yield return new WaitForSeconds(2.2f);
        TextClose();
        UpscreenShow("Up_Scr04_Statue", "upscreen", true);
        ui.tool.action.obj.SetActive(false);
        yield return new WaitForSeconds(1f);
        AudioController.Play("st_4_water");
        commonup.scr04lionface.SetActive(false);
        st04up.keynom.GetComponent<TweenPosition>().PlayForward();
        st04up.lionwater.SetActive(true);
        lioncnt++;
        TextShow("共通セリフ", 66, true);
    }

    /// <summary>
    /// ICrankAfter leaves up-screen events stopped; this call is what lifts them again.
    /// </summary>
    public void KeyTweenEnd() {
        UpEventStop(false);
    }

    public void OnSt04ClearDoor() {
        // Raising clearcnt to 1 leaves the actual clear to the next back press.
        if (item.item_state.Contains ("item_4_key_u")) {
            //ゲームクリア
            AudioController.Play("keyopen");
            ItemUse("item_4_key");
            TextShow("共通セリフ", 0, true);
            clearcnt++;
        }
    }

}
