/*
 * Runs stage 03's puzzle chain on top of GameManager: click handlers show up-screens and dialogue,
 * grant or use items, and set flags and counters. Several counters act as one-shot triggers: an
 * action raises one to 1, and the next BackBtnAction press runs the follow-up and raises it to 2
 * so it never repeats. The path runs from the broom under the bed, through brushing the shelf and
 * the shelf input that opens the drawer, to a key that unlocks the hallway door and clears the
 * stage. Timed sequences call UpEventStop(true) before their coroutine and UpEventStop(false) when
 * it ends, except the clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager03 : GameManager {
    #region 変数宣言
    [Header("St03変数")]
    [SerializeField]
    private St03Obj st03 = null;
    [SerializeField]
    private St03UpObj st03up = null;
    [SerializeField]
    private St03ColObj st03col = null;
    [SerializeField]
    private St03TweenObj st03tween = null;

    private int opcnt = 0;
    private int clearcnt = 0;
    /// <summary>
    /// Reaches 1 when the brushing sequence ends; the next back press swaps the brush sprites for
    /// the open book.
    /// </summary>
    private int shelfcnt;
    /// <summary>
    /// Set to 1 by InputAfter; the next back press opens the drawer.
    /// </summary>
    private int drawercnt;
    /// <summary>
    /// Set to 1 when the broom is taken; the next back press shows entry 17.
    /// </summary>
    private int bedcnt;
    /// <summary>
    /// Once true, clicks on the shelf space open the drawer screen directly instead of the input
    /// screen.
    /// </summary>
    private bool isinput;
    /// <summary>
    /// Keeps the brushing sequence to a single run.
    /// </summary>
    private bool isbroomuse;
    /// <summary>
    /// Picks the bed's reply: entry 15 before the broom is taken, a common line after.
    /// </summary>
    private bool isbroomget;

    [System.Serializable]
    public class St03Obj {
    }

    [System.Serializable]
    public class St03UpObj {
        public GameObject bedunderobj;
        public GameObject usebrush1;
        public GameObject usebrush2;
        public GameObject bookopen;
        public GameObject itemkey;
        public GameObject laughtop;
        public GameObject laughbtm;
    }

    [System.Serializable]
    public class St03ColObj {
        public Collider clockdirt;
    }

    [System.Serializable]
    public class St03TweenObj {
        public TweenAlpha clockdirt;
        public TweenAlpha cleardoor;
    }
    #endregion

    protected override IEnumerator Start() {
        yield return StartCoroutine (base.Start ());


        ui.tool.action.obj.SetActive (true);
        ui.tool.move.obj.SetActive (true);
        yield return new WaitForSeconds(.01f);
        UpscreenShow ("Up_Text", "upscreen", false);
        TextShow ("ステージ03セリフ", 0, true);

        AudioController.PlayMusic("bgm");
    }

    protected override void StageUpdate() {
    }

    /// <summary>
    /// Reads both object names but only logs the 2D one, so this stage adds nothing to the base
    /// click handling.
    /// </summary>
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

    /// <summary>
    /// The checks are separate ifs, so if several counters sat at 1 together, all their follow-ups
    /// would run on the same press.
    /// </summary>
    public override void BackBtnAction() {
        base.BackBtnAction ();

        if (opcnt == 1) {
            opcnt++;
            UpscreenClose (true);
            UpscreenShow (string.Empty, "upscreen", true);
            TextShow("ステージ03セリフ", 2, true);
        }

        if (shelfcnt == 1) {
            //アップ前に戻る
            st03up.usebrush1.SetActive(false);
            st03up.usebrush2.SetActive(false);
            shelfcnt++;
            st03up.bookopen.SetActive(true);
        }

        // Hides the move tool, fades the door and starts StageClear; raising clearcnt to 2 stops a
        // second clear.
        if (clearcnt == 1) {
            //クリア
            clearcnt++;
            UpscreenClose(true);
            UpEventStop(true);
            ui.tool.move.obj.SetActive(false);
            st03tween.cleardoor.PlayForward();
            StartCoroutine(StageClear());
        }

        if (drawercnt == 1) {
            drawercnt++;
            // Events stay stopped through the 0.5 s delay in IDrawerOpen, which releases them
            // after opening the drawer screen.
            UpEventStop(true);
            StartCoroutine(IDrawerOpen());
        }

        if (bedcnt == 1) {
            bedcnt++;
            TextShow("ステージ03セリフ", 17, true);
        }
    }

    //引き出しが開く
    IEnumerator IDrawerOpen() {
        yield return new WaitForSeconds(.5f);
        OnUpCommonScr02Shelf();
        UpEventStop(false);
    }

    //ベットが押された
    public void OnSt03Bed() {
        if (!isbroomget) {
            TextShow("ステージ03セリフ", 15, true);
        } else {
            TextShow("共通セリフ", 32, true);
        }
    }

    //ベットの下をクリック
    public void OnBedUnder() {
        bedcnt++;
        // Setting this flag changes what OnSt03Bed says from now on.
        isbroomget = true;
        ItemGet("item_3_broom", false, true);
        st03up.bedunderobj.SetActive(false);
        UpscreenShow("item_3_broom", "upscreen", false);
        TextShow("アイテムゲット時St03", 0, true);
    }

    //棚の中の時計が押された
    public void OnClockManDirt() {
        // The dirt only comes off with the broom in the item_3_broom_u state; disabling its
        // collider stops the fade from being triggered again.
        if (item.item_state.Contains ("item_3_broom_u")) {
            //汚れが取れて震える
            AudioController.Play("st_3_broom");
            UpEventStop(true);
            st03tween.clockdirt.PlayForward();
            st03col.clockdirt.enabled = false;
            StartCoroutine(IClockDirtAfter());
        } else {
            //ホウキを使う
            TextShow("ステージ03セリフ", 13, true);
        }
    }

    IEnumerator IClockDirtAfter() {
        yield return new WaitForSeconds(1.2f);
        UpEventStop(false);
        TextShow("ステージ03セリフ", 4, true);
    }

    //棚の中をクリック
    public void OnScr00Shelf() {
        // Before brushing, the broom state starts the sequence and its absence gives hint 7; after
        // brushing, the book opens only once the back press has made bookopen active.
        if (item.item_state.Contains ("item_3_broom_u") && !isbroomuse) {
            //本棚と本に触れる
            isbroomuse = true;
            UpEventStop(true);
            st03up.usebrush1.SetActive(true);
            StartCoroutine(IUseBrush());
        } else if (!isbroomuse) {
            //ホウキを手に入れる
            TextShow("ステージ03セリフ", 7, true);
        } else if (st03up.bookopen.activeSelf) {
            //本を開く
            UpscreenShow("Up_st03_scr00_Shelfbook", "upscreen", true);
        }
    }

    IEnumerator IUseBrush() {
        // Each pass toggles the brush sprites over 0.5 s, so five passes take 2.5 s; with the
        // later 0.3 s and 0.5 s waits, events stay stopped for 3.3 s.
        for (int i = 0; i < 5; i++) {
            yield return new WaitForSeconds(.2f);
            st03up.usebrush1.SetActive(false);
            st03up.usebrush2.SetActive(true);
            yield return new WaitForSeconds(.2f);
            st03up.usebrush1.SetActive(true);
            st03up.usebrush2.SetActive(false);
            yield return new WaitForSeconds(.1f);
        }
        yield return new WaitForSeconds(.3f);
        //手が動く
        AudioController.Play("shelf");
        st03up.laughtop.SetActive(true);
        st03up.laughbtm.SetActive(true);
        shelfcnt++;
        yield return new WaitForSeconds(.5f);
        TextShow("ステージ03セリフ", 9, true);
        UpEventStop(false);
    }

    //空白に触れた
    public void OnScr02Shelf() {
        if (!isinput) {
            UpscreenShow("St03_Shelf_Input", "upscreen", true);
        } else {
            OnUpCommonScr02Shelf();
        }
    }

    /// <summary>
    /// Marks the input as solved and raises drawercnt to 1 so the next back press opens the drawer.
    /// </summary>
    public void InputAfter() {
        isinput = true;
        TextShow("共通セリフ", 0, true);
        drawercnt++;
    }

    //引き出しの鍵を押した
    public void OnItemKey() {
        ItemGet("item_1_key", false, true);
        st03up.itemkey.SetActive(false);
        UpscreenShow("item_1_key", "upscreen", false);
        TextShow("共通セリフ", 4, true);
    }

    //ろうかのドアに触れた
    public void OnSt03Door() {
        if (item.item_state.Contains ("item_1_key_u")) {
            //出口の扉アンロック
            AudioController.Play("keyopen");
            // allblocker is switched on and clearcnt reaches 1, so the next back press runs the
            // clear branch in BackBtnAction.
            up_screen.allblocker.SetActive(true);
            ItemUse("item_1_key");
            TextShow("共通セリフ", 0, true);
            clearcnt++;
        } else {
            //鍵を使う
            AudioController.Play("keylock");
            TextShow("共通セリフ", 2, true);
        }
    }



}
