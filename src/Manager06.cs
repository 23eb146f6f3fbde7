/*
 * Drives stage 06 on top of GameManager, after Start enables the action and move tools and shows
 * the opening text and music. Opening the wall photo resets the art sequence, each OnArt tap
 * records an art index and plays its move animation, and ArtAnimaEnd judges the sequence once six
 * taps are in. A match plays the fall tween; ArtTweenEnd then moves to the floor close-up and
 * starts IClockCome, which reveals the clock and sets clockcnt to 1. BackBtnAction turns that
 * counter, or clearcnt set by InputAfter, into the photo item or the door tween and StageClear on
 * the next back press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージ06 管理用コード
/// </summary>
public class Manager06 : GameManager
{
    [Header("St06変数")]
    [SerializeField]
    private St06Obj st06;
    [SerializeField]
    private St06UpObj st06up;
    [SerializeField]
    private St06ColObj st06col;
    [SerializeField]
    private St06TweenObj st06tween;

    /// <summary>アートの押下リスト</summary>
    private List<int> artpushes;
    /// <summary>アートの回答リスト</summary>
    private List<int> answers;

    /// <summary>時計のカウント</summary>
    private int clockcnt;
    /// <summary>クリアのカウント</summary>
    private int clearcnt;

    /// <summary>アート入力モード</summary>
    private bool isartinput;

    /// <summary>
    /// st06変数の宣言
    /// </summary> 
    public Manager06()
    {
        artpushes = new List<int>();

        //回答リストの作成
        // An ordered sequence of indices into st06up.arts, so arts needs at least five entries.
        // Indices may repeat, as 2 does. With six entries, the check runs after the sixth tap.
        answers = new List<int>
        {
            2,4,1,0,3,2
        };
    }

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
        TextShow("ステージ06セリフ", 0, true);
        AudioController.PlayMusic("bgm");
    }

    /// <summary>
    /// 全体処理
    /// </summary>
    protected override void StageUpdate()
    {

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

        //時計へ移動した場合
        if (clockcnt == 1)
        {
            // clockcnt is 1 only after IClockCome; raising it to 2 here means the photo is granted
            // on the first back press after the clock appears and never again.
            clockcnt++;

            //写真をゲット
            ItemGet("item_6_photo",false,true);
            st06up.fallart.SetActive(false);
            UpscreenShow("item_6_photo", "upscreen", false);
            TextShow("アイテムゲット時St06", 0, true);
        }

        //クリア入力後の場合
        if (clearcnt == 1)
        {
            // InputAfter sets clearcnt to 1; moving it to 2 makes the door tween and StageClear
            // start only once. Both this block and the clock block are checked on every back
            // press, so both can run in one call.
            clearcnt++;

            UpscreenClose(true);
            UpEventStop(true);

            //移動操作を無効化
            ui.tool.move.obj.SetActive(false);
            st06tween.cleardoor.PlayForward();
            StartCoroutine(StageClear());
        } 
    }

    /// <summary>
    /// 壁紙の写真タップ時の処理
    /// </summary>
    public void OnScr06Photo()
    {
        UpscreenShow("Up_Scr06_photo", "upscreen", true);


        // Reopening the photo discards a partial sequence while isartinput is false, so taps from
        // an earlier visit do not count toward the six.
        if (!isartinput)
        {
            //入力リストのクリア
            artpushes.Clear();
        }
    }

    /// <summary>
    /// アートタップ時の処理
    /// </summary>
    /// <param name="num"></param>
    public void OnArt(int num)
    {
        TextClose();
        // Input stays stopped while the art animates; ArtAnimaEnd restores it when fewer than six
        // taps are recorded.
        UpEventStop(true);
        artpushes.Add(num);

        st06up.arts[num].Play("move");
    }

    /// <summary>
    /// アートが動いた終了時
    /// </summary>
    public void ArtAnimaEnd()
    {
        //入力数が同じ場合
        if (artpushes.Count == answers.Count)
        {
            //答え
            if (MyExtention.ListEqual(artpushes, answers))
            {
                // Reached only when the six taps were exactly 2, 4, 1, 0, 3, 2; input stays
                // stopped from OnArt, and IClockCome is the next place that restores it.
                st06tween.fallart.PlayForward();
                TextShow("ステージ06セリフ", 3,true);
            }
            else
            {
                TextShow("ステージ06セリフ", 15, true);
                // A wrong six, such as 2, 4, 1, 0, 3, 1, empties the list so the next tap starts a
                // new sequence, and every art replays move.
                artpushes.Clear();

                //アートを戻す
                for(int i = 0; i < st06up.arts.Count; i++)
                {
                    st06up.arts[i].Play("move");
                }
            }
        }
        else
        {
            // With fewer than six taps (for example three), only input is restored so the next art
            // can be tapped.
            UpEventStop(false);
        }
    }

    /// <summary>
    /// アートの位置移動終了時
    /// </summary>
    public void ArtTweenEnd()
    {
        // Swaps the wall art for the fallen art in the close-up and hides the action tool; up
        // events stay stopped from OnArt until IClockCome ends.
        st06.art.SetActive(false);
        st06up.fallart.SetActive(true);
        UpscreenClose(true);
        UpscreenShow("Up_Scr06_Floor", "upscreen",true);

        //全ての移動操作を無効化
        ui.tool.action.obj.SetActive(false);

        StartCoroutine(IClockCome());
    }

    /// <summary>
    /// 時計が出現する処理
    /// </summary>
    /// <returns></returns>
    IEnumerator IClockCome()
    {
        // The first wait precedes the clock swap in the room and in screen 02's close-up; the
        // second precedes restoring input, the clockcnt step and the line of text.
        yield return new WaitForSeconds(1f);

        st06.clock.SetActive(true);
        st06.clockbefore.SetActive(false);

        st06up.scr02clockl.SetActive(false);
        st06up.scr02clockr.SetActive(false);
        st06up.clockpair.SetActive(true);

        yield return new WaitForSeconds(1f);
        UpEventStop(false);

        clockcnt++;

        TextShow("ステージ06セリフ", 5, true);
    }

    /// <summary>
    /// アップの写真タップの処理
    /// </summary>
    public void OnUpItemArt()
    {
        // Toggles by the current close-up name: from item_6_photo it switches to Up_ItemPhotoBack
        // with a line of text, and from any other close-up it shows item_6_photo and closes the
        // text.
        if(up_screen.now_up == "item_6_photo")
        {
            UpscreenClose(true);
            UpscreenShow("Up_ItemPhotoBack", "upscreen", true);
            TextShow("ステージ06セリフ", 11, true);
        }
        else
        {
            UpscreenClose(true);
            UpscreenShow("item_6_photo", "upscreen", true);
            TextClose();
        }
    }
 
    /// <summary>暗号入力後のトリガー</summary>
    public void InputAfter()
    {
        TextShow("共通セリフ", 0, true);
        clearcnt++;
    }

    [System.Serializable]
    public class St06Obj
    {
        public GameObject art;
        public GameObject clock;
        public GameObject clockbefore;
    }

    [System.Serializable]
    public class St06UpObj
    {
        public GameObject clockpair;
        public GameObject fallart;
        /// <summary>画面02の左時計</summary>
        public GameObject scr02clockl;
        /// <summary>画面02の右時計</summary>
        public GameObject scr02clockr;

        public List<Animator> arts;
    }

    [System.Serializable]
    public class St06ColObj
    {

    }

    [System.Serializable]
    public class St06TweenObj
    {
        public TweenPosition fallart;
        public TweenAlpha cleardoor;
    }
}
