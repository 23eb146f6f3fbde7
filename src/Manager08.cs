/*
 * Drives one escape-room stage on top of GameManager. Tap handlers hand out and use up items,
 * toggle up-screen objects and show dialogue lines, while bool flags remember which locks are
 * open. Gated steps include these: the picture-swap puzzle reveals the door eye, key A unlocks the
 * kitchen shelf holding the gloves and pencil case, the gloves are needed to take the cuisine, and
 * the pencil case is used on the homework. The last door needs both the door eye and the finished
 * homework. Counters raised to 1 when a step finishes are picked up by BackBtnAction, so each
 * follow-up plays when the player backs out of the current view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager08 : GameManager
{
    #region 変数群

    /// <summary>
    /// Serializable so each group of scene references appears nested in the Inspector.
    /// </summary>
    [System.Serializable]
    public class St08Obj // シーン内オブジェクト
    {
        public GameObject itemclean, rangeon;
    }

    [System.Serializable]
    public class St08UpObj // アップスクリーンオブジェクト
    {
        public GameObject itemclean, itemkey_a, itemkey_b,itempencase, itemcuisine, itemglove, itemhomework;
        public GameObject kitshelf, rangedoor, usecuisine, sidetable, speechobj, homeworkok, dooreye;
        /// <summary>
        /// Indexed by the same slot number as artnum: artssprite tints a slot and arts shows which
        /// picture sits there.
        /// </summary>
        public List<SpriteRenderer> artssprite;
        public List<SpriteController> arts;
    }

    [System.Serializable]
    public class St08ColObj // コライダー群
    {
    }

    [System.Serializable]
    public class St08TweenObj // トゥイーン群
    {
        public TweenAlpha cleardoor;
    }

    [Header("St08変数")]
    [SerializeField]
    private St08Obj st08;
    [SerializeField]
    private St08UpObj st08up;
    [SerializeField]
    private St08ColObj st08col;
    [SerializeField]
    private St08TweenObj st08tween;
    private int graynum;
    /// <summary>
    /// Each counter is 0 until its step finishes and 1 once it has; BackBtnAction moves it past 1
    /// so its follow-up runs once.
    /// </summary>
    private int artaftercnt, rangecnt, clearcnt;
    /// <summary>
    /// artnum[slot] is the picture now in that slot, and the puzzle is solved when the list equals
    /// artanswer.
    /// </summary>
    List<int> artnum = new List<int>()
    {
        0,1,2,3
    };
    List<int> artanswer = new List<int>()
    {
        1,2,3,0
    };

    private bool isgray;
    private bool iskitchenlock;
    private bool israngeinput;
    private bool issidetable;
    private bool ispenget;
    private bool isgloveget;
    private bool iskitchen;
    #endregion

    protected override IEnumerator Start()
    {
        // Base setup finishes first; then the action and move tools are enabled before the short
        // wait and the opening text.
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        this.UpscreenShow("Up_Text", "upscreen");
        this.TextShow("ステージ08セリフ", 0);
        AudioController.PlayMusic("bgm");
    }

    protected override void StageUpdate()
    {
        
    }

    #region ギミック関連
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string gimmic = string.Empty, gimmic2d = string.Empty;
        if (obj3d != null) gimmic = obj3d.name;
        if (obj2d != null) gimmic2d = obj2d.name;
    }
    #endregion

    #region 場景ドア類
    // 場景ドア類
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        if(!iskitchen && screen_num == 3)
        {
            AudioController.Play("st_8_range");
            st08.rangeon.SetActive(false);
            iskitchen = true;
            this.UpscreenShow("Up_Text", "upscreen");
            this.TextShow("ステージ08セリフ", 22);
        }
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    // 戻るボタン
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // With no up-screen open, the shelf is reset to kitshelf shown and both items hidden. This
        // keeps OnKitchenShelf's toggles in step, so the next tap hides kitshelf and reveals
        // whichever items are still untaken.
        if (!up_screen.isUp)
        {
            st08up.kitshelf.SetActive(true);
            st08up.itemglove.SetActive(false);
            st08up.itempencase.SetActive(false);
        }
        // Set to 1 when the pictures are solved. This back press swaps to the door view with the
        // eye showing and moves the counter to 2.
        if (artaftercnt == 1)
        {
            artaftercnt++;
            this.UpscreenClose(true);
            this.UpscreenShow("Up_Scr07_Door", "upscreen", true);
            st08up.dooreye.SetActive(true);
            this.TextShow("ステージ08セリフ", 16, true);
        }
        // Set to 1 by RangeInputAfter. Up-screen events stay stopped until IRangeAfter shows the
        // range door half a second later and resumes them.
        if (rangecnt == 1)
        {
            rangecnt++;
            UpEventStop(true);
            StartCoroutine(IRangeAfter());
        }
        // Set to 1 by OnLastDoor. The move tool is hidden and up-screen events stopped before the
        // door tween; then the clear is sent and saved and the coroutine moves to the Ending
        // scene.
        if (clearcnt == 1)
        {
            this.UpscreenClose(true);
            ui.tool.move.obj.SetActive(false);
            this.UpEventStop(true);
            AudioController.Play("dooropen");
            st08tween.cleardoor.PlayForward();
            clearcnt++;
            StartCoroutine(clear.ServerSend());
            clear.StageSave();
            StartCoroutine(SceneMove("Ending"));
        }
    }
    #endregion

    #region クリア扉
    public void OnDoor()
    {
        // In this class, dooreye is activated only by the art follow-up in BackBtnAction, so this
        // tells whether the picture puzzle is finished.
        if (!st08up.dooreye.activeSelf)
        {
            this.TextShow("共通セリフ", 88, true);
        }else
        {
            this.TextShow("ステージ08セリフ", 18, true);
        }
    }
    #endregion

    #region 絵画
    public void OnArt()
    {
        // speechobj is hidden when the pictures are solved, which switches the line from 84 to 86.
        if (st08up.speechobj.activeSelf)
        {
            this.TextShow("共通セリフ", 84, true);
        }else
        {
            this.TextShow("共通セリフ", 86, true);
        }
    }

    public void OnArtText(int num)
    {
        // Looks up the picture now in slot num, so the description follows the picture through
        // swaps.
        switch (artnum[num])
        {
            case 0:
                this.TextShow("ステージ08セリフ", 10, true);
                break;
            case 1:
                this.TextShow("ステージ08セリフ", 4, true);
                break;
            case 2:
                this.TextShow("ステージ08セリフ", 6, true);
                break;
            case 3:
                this.TextShow("ステージ08セリフ", 8, true);
                break;
        }
    }

    public void OnSt08Art(int num)
    {
        // Two taps make one swap. The first stores the slot in graynum and tints it gray; the
        // second exchanges the two artnum entries, redraws both slots and clears the tint. Tapping
        // one slot twice swaps it with itself and just un-tints it. Example from 0,1,2,3: swapping
        // slots 0 and 3 gives 3,1,2,0, then slots 0 and 1 give 1,3,2,0, then slots 1 and 2 give
        // 1,2,3,0, which matches artanswer.
        if (!isgray)
        {
            isgray = true;
            graynum = num;
            st08up.artssprite[num].color = Color.gray;
        }else
        {
            isgray = false;
            int artnums = artnum[graynum];
            artnum[graynum] = artnum[num];
            artnum[num] = artnums;
            st08up.arts[num].ChangeNum(artnum[num]);
            st08up.arts[graynum].ChangeNum(artnum[graynum]);
            this.st08up.artssprite[graynum].color = Color.white;
            if (artnum.ListEqual(artanswer))
            {
                // Disabling every picture collider freezes the solved order, and artaftercnt is
                // left at 1 for BackBtnAction.
                for (int i = 0; i < st08up.artssprite.Count; i++)
                {
                    this.st08up.artssprite[i].GetComponent<Collider>().enabled = false;
                }
                artaftercnt++;
                this.st08up.speechobj.SetActive(false);
                this.TextShow("ステージ08セリフ", 12, true);
            }
        }
    }

    #endregion

    #region キッチン
    public void OnItemClean()
    {
        this.ItemGet("item_8_clean");
        // The item exists both in the scene and on the up-screen, so both copies are hidden.
        this.st08.itemclean.SetActive(false);
        st08up.itemclean.SetActive(false);
        this.UpscreenShow("item_8_clean");
        this.TextShow("アイテムゲット時St08", 0, true);
    }

    public void OnItemKeyA()
    {
        this.ItemGet("item_8_key_a");
        st08up.itemkey_a.SetActive(false);
        this.UpscreenShow("item_8_key_a");
        this.TextShow("共通セリフ", 4, true);
    }

    public void OnKitchenShelf()
    {
        // The tap that finds item_8_key_a_u in item_state only unlocks and uses up the key; the
        // shelf opens on later taps.
        if (!iskitchenlock)
        {
            if (item.item_state.Contains("item_8_key_a_u"))
            {
                AudioController.Play("keyopen");
                this.ItemUse("item_8_key_a");
                iskitchenlock = true;
                this.TextShow("共通セリフ", 0, true);
            }
        }else
        {
            // Each tap toggles the shelf; the glove and pencil case toggle with it only while
            // isgloveget and ispenget are false, so a taken item never reappears.
            st08up.kitshelf.SetActive(!st08up.kitshelf.activeSelf);
            if (!isgloveget)
            {
                st08up.itemglove.SetActive(!st08up.itemglove.activeSelf);
            }
            if (!ispenget)
            {
                st08up.itempencase.SetActive(!st08up.itempencase.activeSelf);
            }
        }
    }

    public void OnItemPenCase()
    {
        // Set first so OnKitchenShelf no longer toggles the taken pencil case back on.
        ispenget = true;
        this.ItemGet("item_8_pencil_case");
        st08up.itempencase.SetActive(false);
        this.UpscreenShow("item_8_pencil_case", "upscreen", false);
        this.TextShow("アイテムゲット時St08", 2, true);
    }

    public void OnItemGlove()
    {
        isgloveget = true;
        this.ItemGet("item_8_gloves");
        st08up.itemglove.SetActive(false);
        this.UpscreenShow("item_8_gloves", "upscreen", false);
        this.TextShow("アイテムゲット時St08", 4, true);
    }

    #endregion

    #region レンジ
    public void OnUpRange()
    {
        // Before the code is entered, the range opens its input up-screen; afterwards, taps just
        // open and close the range door.
        if (!israngeinput)
        {
            this.UpscreenShow("St08_Range_Input", "upscreen", true);
        }else
        {
            st08up.rangedoor.SetActive(!st08up.rangedoor.activeSelf);
        }
    }

    /// <summary>
    /// The first call brings rangecnt to 1, which BackBtnAction turns into the range door opening
    /// via IRangeAfter.
    /// </summary>
    public void RangeInputAfter()
    {
        israngeinput = true;
        rangecnt++;
        this.TextShow("ステージ08セリフ", 35,true);
    }
    private IEnumerator IRangeAfter()
    {
        yield return new WaitForSeconds(0.5f);
        st08up.rangedoor.SetActive(true);
        UpEventStop(false);
    }

    public void OnItemCuisine()
    {
        if (item.item_state.Contains("item_8_gloves_u"))
        {
            this.ItemUse("item_8_gloves");
            this.ItemGet("item_8_cuisine");
            st08up.itemcuisine.SetActive(false);
            UpscreenShow("item_8_cuisine", "upscreen", false);
            TextShow("アイテムゲット時St08", 6, true);
        }else
        {
            TextShow("ステージ08セリフ", 24, true);
        }
    }

    #endregion

    #region テーブル
    public void OnTable()
    {
        if (!st08up.usecuisine.activeSelf)
        {
            this.TextShow("共通セリフ", 74, true);
        }else
        {
            this.TextShow("共通セリフ", 76, true);
        }
    }

    public void OnUpTable()
    {
        if (item.item_state.Contains("item_8_cuisine_u"))
        {
            this.ItemUse("item_8_cuisine");
            st08up.usecuisine.SetActive(true);
            this.TextShow("ステージ08セリフ", 26, true);
        }
    }
    #endregion

    #region ベッドサイド
    public void OnItemKeyB()
    {
        this.ItemGet("item_8_key_b");
        st08up.itemkey_b.SetActive(false);
        this.UpscreenShow("item_8_key_b", "upscreen", false);
        this.TextShow("共通セリフ", 4, true);
    }
    public void OnUpBedSideTable()
    {
        // Same lock pattern as the kitchen shelf: key B unlocks on one tap, and later taps toggle
        // the side table. Stopping the sound before playing restarts it on quick repeated taps.
        if (!issidetable)
        {
            if (item.item_state.Contains("item_8_key_b_u"))
            {
                AudioController.Play("keyopen");
                this.ItemUse("item_8_key_b");
                issidetable = true;
            }
        }else
        {
            AudioController.Stop("shelf");
            AudioController.Play("shelf");
            st08up.sidetable.SetActive(!st08up.sidetable.activeSelf);
        }
    }
    #endregion

    #region 宿題
    public void OnItemHomeWork()
    {
        this.ItemGet("item_8_homework");
        st08up.itemhomework.SetActive(false);
        this.UpscreenShow("item_8_homework", "upscreen", false);
        this.TextShow("アイテムゲット時St08", 8, true);
    }

    public void OnPenandHomeWork()
    {
        // Works from either side: homework shown with the pencil case in _u state, or pencil case
        // shown with the homework in _u state. Only the pencil case is used up; the homework view
        // is reopened with homeworkok showing and stays in inventory for OnLastDoor.
        if ((up_screen.now_up == "item_8_homework" && item.item_state.Contains("item_8_pencil_case_u"))
            || (up_screen.now_up == "item_8_pencil_case" && item.item_state.Contains("item_8_homework_u")))
        {
            AudioController.Play("st_8_pencil");
            this.ItemUse("item_8_pencil_case");
            UpscreenClose(true);
            this.UpscreenShow("item_8_homework", "upscreen", false);
            st08up.homeworkok.SetActive(true);
            this.TextShow("ステージ08セリフ", 29, true);
        }
    }

    public void OnLastDoor()
    {
        if(st08up.homeworkok.activeSelf && item.item_state.Contains("item_8_homework_u") && st08up.dooreye.activeSelf)
        {
            up_screen.allblocker.SetActive(true);
            ItemUse("item_8_homework");
            this.TextShow("ステージ08セリフ", 31, true);
            clearcnt++;
        }else if (st08up.dooreye.activeSelf)
        {
            this.TextShow("ステージ08セリフ", 18, true);
        }else
        {
            this.TextShow("共通セリフ", 88, true);
        }
    }
    #endregion
}
