/*
 * Runs stage 05 on top of GameManager: tap handlers hand out and spend items and switch scene
 * objects, while counters defer follow-up steps until the player backs out of a close-up. A
 * handler raises a counter to 1, and BackBtnAction acts on it once and pushes it to 2. Item checks
 * read item.item_state for names ending in _u. The stage ends when DoorInputAfter and a later back
 * press start the clear-door fade and StageClear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Manager05 : GameManager
{
    [System.Serializable]
    public class St05Obj
    {
        public GameObject garbagebox1;
        public GameObject garbagebox2;
        public GameObject garbagebox3;
    }
    [System.Serializable]
    public class St05UpObj
    {
        public GameObject itemscoop;
        public GameObject sofahige;
        public GameObject itemwrench;
        public GameObject doorcase;
        public GameObject itemservice;
        public GameObject itemcussion;
        public GameObject sofacussion;
        public GameObject sandboxopen;
        public GameObject screws;
        public GameObject itemvacumdust;
        public List<GameObject> gardensand;
    }

    [System.Serializable]
    public class St05ColObj
    {
        public GameObject garbagecol;
    }


    [System.Serializable]
    public class St05TweenObj
    {
        public TweenAlpha cleardoor;
    }

    [Header("St05変数")]
    [SerializeField]
    St05Obj st05;
    [SerializeField]
    St05UpObj st05up;

    [SerializeField]
    St05ColObj st05col;
    [SerializeField]
    St05TweenObj st05tween;

    /// <summary>
    /// Deferred-step counters: 1 means pending for the next back press, and BackBtnAction moves
    /// each to 2 after acting so the step does not repeat.
    /// </summary>
    int garbagecnt;
    int clearcnt;
    int sofacnt;
    int sofainputcnt;

    bool issofainput;
    bool isgarbage;
    bool iscussion;

    /// <summary>
    /// The base start finishes first, then the action and move tools are shown and, after a short
    /// wait, the opening text and music start.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen");
        
        TextShow("ステージ05セリフ", 0);
        AudioController.PlayMusic("bgm");
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        var parent3d = string.Empty;
        var parent2d = string.Empty;

        if (obj3d != null)
        {
            parent3d = obj3d.name;
        }
        if (obj2d != null)
        {
            parent2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        
    }


    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    /// <summary>
    /// Runs the base back action, then every pending deferred step; more than one can fire in one
    /// call if several counters are at 1.
    /// </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (garbagecnt==1)
        {
            garbagecnt++;
            ItemGet("item_5_vacuum_garbage", false);
            UpscreenShow("item_5_vacuum_garbage", "upscreen");
            TextShow("アイテムゲット時St05", 13);
        }
        // Hides the close-up and locks up-screen events and the move tool so nothing else can be
        // tapped while the door fades and StageClear runs.
        if (clearcnt==1)
        {
            clearcnt++;
            UpscreenClose(true);
            UpEventStop(true);
            ui.tool.move.obj.SetActive(false);
            st05tween.cleardoor.PlayForward();
            StartCoroutine(StageClear());
        }
        if (sofacnt==1)
        {
            sofacnt++;
            st05up.sofahige.SetActive(false);
        }
        if (sofainputcnt==1)
        {
            sofainputcnt++;
            UpEventStop(true);
            StartCoroutine(ISofaOpen());
        }
    }

    public void OnSofa()
    {
        if (!iscussion)
        {
            TextShow("ステージ05セリフ", 10);
        }
    }

    /// <summary>
    /// First tap fades box 1, shows box 2 and queues the vacuum-garbage item for the next back
    /// press; later taps act only while item_state holds item_5_vacuum_garbage_u, showing box 3 and
    /// the dust and removing the garbage collider.
    /// </summary>
    public void OnDustBoxSt05()
    {
        if (!isgarbage)
        {
            garbagecnt++;
            isgarbage = true;
            st05.garbagebox1.GetComponent<TweenAlpha>().PlayForward();
            st05.garbagebox2.SetActive(true);
            UpscreenShow("Up_Text", "upscreen");
            TextShow("ステージ05セリフ", 3);
        }
        else
        {
            if (item.item_state.Contains("item_5_vacuum_garbage_u"))
            {
                AudioController.Play("st_5_vacuum");
                st05.garbagebox2.GetComponent<TweenAlpha>().PlayReverse();
                st05.garbagebox3.SetActive(true);
                st05up.itemvacumdust.SetActive(true);
                st05col.garbagecol.SetActive(false);
                UpscreenShow("Up_Text", "upscreen");
                TextShow("ステージ05セリフ", 7);
            }
        }
    }

    /// <summary>
    /// Exchanges the vacuum garbage for note 1; OnUpItemNote1 then exchanges note 1 for note 2.
    /// </summary>
    public void OnItemNote1()
    {
        ItemUse("item_5_vacuum_garbage");
        ItemGet("item_5_notes_1");
        UpscreenClose(true);
        UpscreenShow("item_5_notes_1", "upscreen");
        TextShow("アイテムゲット時St05", 0);
    }

    public void OnUpItemNote1()
    {
        ItemUse("item_5_notes_1");
        ItemGet("item_5_notes_2");
        UpscreenClose(true);
        UpscreenShow("item_5_notes_2", "upscreen");
        TextShow("アイテムゲット時St05", 2);
    }

    public void OnItemService()
    {
        ItemGet("item_5_service");
        st05up.itemservice.SetActive(false);
        UpscreenShow("item_5_service", "upscreen");
        TextShow("アイテムゲット時St05", 4);
    }

    public void OnItemCussion()
    {
        ItemGet("item_5_cushion");
        st05up.itemcussion.SetActive(false);
        UpscreenShow("item_5_cushion", "upscreen");
        TextShow("アイテムゲット時St05", 6);
    }

    /// <summary>
    /// Three states: without the cushion it asks for it, or places it if item_5_cushion_u is held
    /// and queues hiding sofahige; with the cushion but no solved input it opens the sofa input
    /// screen; after SofaInputAfter it calls OnUpCommonScr02Sofa directly.
    /// </summary>
    public void OnUpSofa()
    {
        if (!iscussion)
        {
            if (item.item_state.Contains("item_5_cushion_u"))
            {
                sofacnt++;
                iscussion = true;
                ItemUse("item_5_cushion");
                st05up.sofacussion.SetActive(true);
                TextShow("ステージ05セリフ", 12);
            }
            else
            {
                TextShow("ステージ05セリフ", 10);
            }
        }
        else if (!issofainput)
        {
            UpscreenShow("St05_Sofa_Input", "upscreen", true);
        }
        else
        {
            OnUpCommonScr02Sofa();
        }
    }

    /// <summary>
    /// The next back press locks up-screen events and ISofaOpen runs OnUpCommonScr02Sofa after 0.8
    /// s before unlocking them.
    /// </summary>
    public void SofaInputAfter()
    {
        issofainput = true;
        sofainputcnt++;
        TextShow("共通セリフ", 0);
    }

    IEnumerator ISofaOpen()
    {
        yield return new WaitForSeconds(0.8f);
        OnUpCommonScr02Sofa();
        UpEventStop(false);
    }

    public void OnItemScoop()
    {
        ItemGet("item_5_scoop");
        st05up.itemscoop.SetActive(false);
        UpscreenShow("item_5_scoop", "upscreen");
        TextShow("アイテムゲット時St05", 9);
    }

    /// <summary>
    /// With the scoop, tapping a hidden patch reveals it; otherwise, once patch 2 is visible, the
    /// tap toggles sandboxopen. Without the scoop taps only toggle, and only if patch 2 is visible.
    /// For example, with the scoop and patches 0 and 2 shown, tapping 1 reveals it and tapping 0
    /// flips sandboxopen.
    /// </summary>
    public void OnGardenSand(int num)
    {
        if (item.item_state.Contains("item_5_scoop_u"))
        {
            if (!st05up.gardensand[num].activeSelf)
            {
                AudioController.Play("st_5_scoop");
                st05up.gardensand[num].SetActive(true);
                TextClose();
                TextShow("ステージ05セリフ", 14);
            }
            else if (st05up.gardensand[2].activeSelf)
            {
                st05up.sandboxopen.SetActive(!st05up.sandboxopen.activeSelf);
            }
        }
        else
        {
            if (st05up.gardensand[2].activeSelf)
            {
                st05up.sandboxopen.SetActive(!st05up.sandboxopen.activeSelf);
            }
        }
    }

    public void OnItemWrench()
    {
        ItemGet("item_5_wrench");
        st05up.itemwrench.SetActive(false);
        UpscreenShow("item_5_wrench", "upscreen");
        TextShow("アイテムゲット時St05", 11);
    }

    /// <summary>
    /// While the door case is present only a held item_5_wrench_u removes it, via IScrewOut; once
    /// it is gone, taps open the door input screen.
    /// </summary>
    public void OnDoorUp()
    {
        if (st05up.doorcase.activeSelf)
        {
            if (item.item_state.Contains("item_5_wrench_u"))
            {
                UpEventStop(true);
                StartCoroutine(IScrewOut());
            }
        }
        else
        {
            UpscreenShow("St05_Door_Input", "upscreen", true);
        }
    }

    /// <summary>
    /// Events stay locked across both waits so the door cannot be tapped mid-animation; screws
    /// vanish after 0.5 s, the case 1 s later.
    /// </summary>
    IEnumerator IScrewOut()
    {
        yield return new WaitForSeconds(0.5f);
        st05up.screws.SetActive(false);
        yield return new WaitForSeconds(1f);
        st05up.doorcase.SetActive(false);
        UpEventStop(false);
        TextShow("ステージ05セリフ", 18);
    }

    public void DoorInputAfter()
    {
        clearcnt++;
        TextShow("共通セリフ", 0);
    }

}
