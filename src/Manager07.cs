/*
 * Drives stage 07 on top of GameManager through flags and counters: tap handlers raise catcnt,
 * phonecnt, shelfcnt or clearcnt, and BackBtnAction turns a counter at a set value into the next
 * reward, so many items and reveals arrive when the player backs out of a close-up. The chains are
 * the cutting board washed at the sink into a second board, the shelf code that opens the shelf
 * whose cat yields the coin, the coin used on the phone followed by three back-press steps, and
 * the scissors, box eraser and door dirt that lead to the door code. StageUpdate keeps the sink's
 * water sound in step with iswater.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステージ07 管理用コード
/// </summary>
public class Manager07 : GameManager
{
    [Header("St07変数")]
    [SerializeField]
    private St07Obj st07;
    [SerializeField]
    private St07UpObj st07up;
    [SerializeField]
    private St07ColObj st07col;
    [SerializeField]
    private St07TweenObj st07tween;

    /// <summary>キャットのカウント</summary>
    private int catcnt;
    /// <summary>電話のカウント</summary>
    private int phonecnt;
    /// <summary>クリアカウント</summary>
    private int clearcnt;
    /// <summary>シェルフのカウント</summary>
    private int shelfcnt;

    /// <summary>蛇口を開いているか</summary>
    private bool iswater;
    /// <summary>シェルフの入力を終えたか</summary>
    private bool isinput;
    /// <summary>コイン取得したか</summary>
    private bool iscoinget;
    /// <summary>消しゴム取得したか</summary>
    private bool iseraseget;
    /// <summary>ロープを切ったか</summary>
    private bool isropecut;

    /// <summary>
    /// 開始処理
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        //移動操作のみ有効化
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ07セリフ", 0,true);
        AudioController.PlayMusic("bgm");
    }

    /// <summary>
    /// 全体処理
    /// </summary>
    protected override void StageUpdate()
    {
       
        //イメージの水流れるSEを流す
        if (up_screen.now_up == "Up_Scr03_Sink" && iswater)
        {
            // Each StageUpdate call starts the water sound only while the sink close-up is current
            // and iswater is true, and stops it otherwise; the IsPlaying checks avoid restarting a
            // sound already playing or stopping one already silent.
            if (!AudioController.IsPlaying("st_7_water"))
            {
                AudioController.Play("st_7_water");
            }
        }
        else
        {
            //水流れる音を止める
            if (AudioController.IsPlaying("st_7_water"))
            {
                AudioController.Stop("st_7_water");
            }
        }
    }

    /// <summary>
    /// ギミック処理
    /// </summary>
    /// <param name="obj3d">タッチした3Dオブジェクト</param>
    /// <param name="obj2d">タッチした2Dオブジェクト</param>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        //タップで取得したオブジェクトの名前
        string str3d = string.Empty;
        string str2d = string.Empty;

        //タップした3Dオブジェクトがあった場合
        if (obj3d != null)
        {
            str3d = obj3d.name;
        }

        //タップした2Dオブジェクトがあった場合
        if (obj2d != null)
        {
            str2d = obj2d.name;
        }
    }

    /// <summary>
    /// 場所移動に関する処理
    /// </summary>
    /// <param name="screen_num">画面番号</param>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

    }

    /// <summary>
    /// テキストボタン処理
    /// </summary>
    /// <param name="text_gimmic">オブジェクトのテキスト</param>
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);

    }

    /// <summary>戻るボタン</summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Every back press shuts the tap, so the water sound stops and sinkwater is hidden on the
        // next visit to the sink.
        iswater = false;
        st07up.sinkwater.SetActive(false);

        //キャットの前に行った場合
        if (catcnt == 1)
        {
            // catcnt reaches 1 only on the first cat tap, so the coin is granted on the first back
            // press after it and the step to 2 keeps it from repeating.
            catcnt++;

            //コインを取る
            ItemGet("item_7_coin", false,true);
            UpscreenShow("item_7_coin", "upscreen", false);

            TextShow("アイテムゲット時St07", 6,true);
        }

        //電話の前に行った場合
        if (phonecnt == 1)
        {
            // phonecnt advances one step per back press after the coin is used: 1 rings and hides
            // the handle, 2 restores the handle, 3 shows phoneopen, and at 4 nothing more runs.
            // The else-if chain keeps a single press from running several steps.
            AudioController.Play("st_7_phone");

            phonecnt++;
            st07up.phonehandle.SetActive(false);

            TextShow("ステージ07セリフ", 11, true);
        }
        else if(phonecnt == 2)
        {
            phonecnt++;
            st07up.phonehandle.SetActive(true);
            TextShow("ステージ07セリフ", 15, true);
        }
        else if(phonecnt == 3)
        {           
            phonecnt++;
            st07up.phoneopen.SetActive(true);
        }

        //シェルフの前に行った場合
        if(shelfcnt == 1)
        {
            // ShelfInputAfter sets shelfcnt to 1; the next back press stops input, and IShelfOpen
            // opens the shelf close-up after half a second.
            shelfcnt++;
            UpEventStop(true);
            StartCoroutine(IShelfOpen());
        }

        //クリア入力後の場合
        if (clearcnt == 1)
        {
            // DoorInputAfter sets clearcnt to 1; moving it to 2 starts the door tween and
            // StageClear once. All counter blocks here are checked on the same back press.
            clearcnt++;

            UpscreenClose(true);
            UpEventStop(true);

            //移動操作を無効化
            ui.tool.move.obj.SetActive(false);
            st07tween.cleardoor.PlayForward();
            StartCoroutine(StageClear());
        }
    }

    /// <summary>
    /// シェルフ開く
    /// </summary>
    /// <returns></returns>
    IEnumerator IShelfOpen()
    {
        yield return new WaitForSeconds(0.5f);

        // Reached from BackBtnAction after the shelf code; UpEventStop(false) then undoes the stop
        // set there.
        OnUpCommonScr03Shelf();

        UpEventStop(false);
    }

    /// <summary>
    /// アップのカッティングボードタップ時の処理
    /// </summary>
    public void OnItemCuttingBoard()
    {
        //ボードを取る
        ItemGet("item_7_cutting_board_1", false, true);
        st07.boardobj.SetActive(false);
        st07up.itemcutting.SetActive(false);
        UpscreenShow("item_7_cutting_board_1", "upscreen", false);

        TextShow("アイテムゲット時St07", 0, true);
    }

    /// <summary>
    /// アップのはさみタップ時の処理
    /// </summary>
    public void OnItemScissors()
    {
        //ハサミを取る
        ItemGet("item_7_scissors", false, true);
        st07.scissorsobj.SetActive(false);
        st07up.itemscissors.SetActive(false);
        UpscreenShow("item_7_scissors", "upscreen", false);

        TextShow("アイテムゲット時St07", 4, true);
    }

    /// <summary>
    /// アップのシンクタップ時の処理
    /// </summary>
    public void OnUpSink()
    {
        // Three cases: tap off turns it on; tap on with the first board selected starts the wash;
        // tap on otherwise turns it off. iswater stays true during the wash, so the water sound
        // keeps playing.
        if (iswater)
        {
            //ボードが選ばれている場合
            if (item.item_state.Contains("item_7_cutting_board_1_u"))
            {
                ItemUse("item_7_cutting_board_1");
                st07up.boarduse.SetActive(true);
                st07up.boardclean.SetActive(true);

                TextClose();
                // Input stays stopped until IBoardWater finishes 1.2 seconds later and calls
                // UpEventStop(false).
                UpEventStop(true);

                //ボードを洗う
                StartCoroutine(IBoardWater()); 
            }
            else
            {
                iswater = false;
                st07up.sinkwater.SetActive(false);
            }
        }
        else
        {
            iswater = true;
            st07up.sinkwater.SetActive(true);
        }
    }

    /// <summary>
    /// ボードを洗う処理
    /// </summary>
    /// <returns></returns>
    IEnumerator IBoardWater()
    {
        yield return new WaitForSeconds(1.2f);

        st07up.boarduse.SetActive(false);
        st07up.boardclean.SetActive(false);

        // The washed board is granted as item_7_cutting_board_2 after the first board was consumed
        // in OnUpSink.
        ItemGet("item_7_cutting_board_2",false, true);
        UpscreenShow("item_7_cutting_board_2", "upscreen", false);

        TextShow("アイテムゲット時St07", 2, true);
        UpEventStop(false);
    }

    /// <summary>
    /// シェルフタップ時の処理
    /// </summary>
    public void OnKitchenShelf()
    {
        //シェルフの入力前の場合
        if (!isinput)
        {
            // Until ShelfInputAfter sets isinput, tapping the shelf opens the code entry;
            // afterwards it goes straight to the shelf close-up.
            UpscreenShow("St07_Shellf_Input","upscreen",true);
        }
        else
        {
            OnUpCommonScr03Shelf();
        }
    }

    /// <summary>
    /// シェルフの暗号入力後のイベント
    /// </summary>
    public void ShelfInputAfter()
    {
        isinput = true;

        TextShow("共通セリフ", 0, true);
        // Arms shelfcnt so the next back press opens the shelf through IShelfOpen.
        shelfcnt++;
    }

    /// <summary>
    /// シェルフの猫タップ時の処理
    /// </summary>
    public void OnShelfCat()
    {
        //コイン取得前の場合
        if (!iscoinget)
        {
            // iscoinget is set here, before the coin exists; the coin itself is granted by
            // BackBtnAction when catcnt is 1, and later taps only show a line.
            iscoinget = true;
            st07up.catclose.SetActive(false);
            st07up.catopen.SetActive(true);

            catcnt++;

            TextShow("ステージ07セリフ", 3, true);
        }
        else
        {
            TextShow("共通セリフ", 52, true);
        }
    }

    /// <summary>
    /// 電話タップ時の処理
    /// </summary>
    public void OnPhone()
    {
        // Chooses the line only on whether the coin has gone into the phone: phonecnt 0 gives one
        // text, any later step another.
        if (phonecnt == 0)
        {
            TextShow("共通セリフ", 80, true);
        }
        else
        {
            TextShow("共通セリフ", 82, true);
        }
    }

    /// <summary>
    /// アップの電話タップ時の処理
    /// </summary>
    public void OnUpPhone()
    {
        //コインが選ばれている場合
        if (item.item_state.Contains("item_7_coin_u"))
        {
            // Only acts while the coin is selected; it raises phonecnt, and at 1 the ring sequence
            // in BackBtnAction starts on the next back press.
            ItemUse("item_7_coin");
            st07up.phoneeye.SetActive(true);

            TextShow("ステージ07セリフ", 7, true);

            phonecnt++;           
        }
    }

    /// <summary>
    /// アップのメモタップ時の処理
    /// </summary>
    public void OnItemMemo()
    {
        //メモを取る
        ItemGet("item_7_notes", false,true);
        st07up.itemmemo.SetActive(false);

        UpscreenShow("item_7_notes", "upscreen", false);

        TextShow("アイテムゲット時St07", 10, true);
    }

    /// <summary>
    /// アップの箱タップ時の処理
    /// </summary>
    public void OnScr05Box()
    {
        // Before the rope is cut only a selected scissors does anything; after it, each tap flips
        // boxclose and, until the eraser is taken, flips itemerase with it.
        if (!isropecut)
        {
            //ハサミが選ばれていた場合
            if (item.item_state.Contains("item_7_scissors_u"))
            {
                //ロープを切る
                isropecut = true;
                AudioController.Play("st_7_scissors");
                ItemUse("item_7_scissors");
                st07up.boxrope.SetActive(false);

                TextShow("ステージ07セリフ", 26, true);
            }
        }
        else
        {
            //箱の中身の表示切替
            st07up.boxclose.SetActive(!st07up.boxclose.activeSelf);

            //消しゴムを取っていない場合は表示切替
            if (!iseraseget)
            {
                st07up.itemerase.SetActive(!st07up.itemerase.activeSelf);
            }
        }       
    }

    /// <summary>
    /// アップの消しゴムタップの処理
    /// </summary>
    public void OnItemErase()
    {
        // Setting iseraseget stops OnScr05Box from showing the eraser again after it is taken.
        iseraseget = true;
        ItemGet("item_7_erase", false,true);
        st07up.itemerase.SetActive(false);
        UpscreenShow("item_7_erase", "upscreen",false);

        TextShow("アイテムゲット時St07", 8, true);
    }

    /// <summary>
    /// アップのドアタップ時の処理
    /// </summary>
    public void OnUpDoor()
    {
        //汚れの消去前の場合
        if (st07up.doordirt.activeSelf)
        {
            //消しゴムがある場合
            if (item.item_state.Contains("item_7_erase_u"))
            {
                // The dirt object's own activeSelf is the state: input stops while its TweenAlpha
                // fades, and DirtTweenEnd hides it and restores input, after which taps open the
                // door code.
                ItemUse("item_7_erase");
                UpEventStop(true);
                st07up.doordirt.GetComponent<TweenAlpha>().PlayForward();
            }
            else
            {
                TextShow("ステージ07セリフ", 30, true);
            }
        }
        else
        {
            UpscreenShow("St07_Door_Input", "upscreen", true);
        }
    }

    /// <summary>
    /// 汚れのフェード終了時
    /// </summary>
    public void DirtTweenEnd()
    {
        UpEventStop(false);
        st07up.doordirt.SetActive(false);

        TextShow("ステージ07セリフ", 28, true);
    }

    /// <summary>
    /// ボタンの暗号入力後
    /// </summary>
    public void DoorInputAfter()
    {
        TextShow("共通セリフ", 0, true);
        // Arms clearcnt so the next back press runs the clear sequence.
        clearcnt++;
    }

    [System.Serializable]
    public class St07Obj
    {
        public GameObject boardobj;
        public GameObject scissorsobj;
    }

    [System.Serializable]
    public class St07UpObj
    {
        public GameObject itemcutting;
        public GameObject itemscissors;
        public GameObject catopen;
        public GameObject boxrope;
        public GameObject doordirt;
        public GameObject itemmemo;
        public GameObject boxclose;
        public GameObject itemerase;
        public GameObject catclose;
        public GameObject phoneopen;
        public GameObject sinkwater;
        public GameObject boarduse;
        public GameObject boardclean;
        public GameObject phoneeye;
        public GameObject phonehandle;
    }

    [System.Serializable]
    public class St07ColObj
    {

    }

    [System.Serializable]
    public class St07TweenObj
    {
        public TweenAlpha cleardoor;
    }
}
