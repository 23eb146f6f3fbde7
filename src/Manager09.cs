using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager09 : GameManager {
    public GameObject maskd, indoorman, fesoutman, maskokback;
    public GameObject up_girlmask, up_itemmaska, up_itemmaskb, up_boxtop, up_girlmasks, up_manmasks;
    public TweenAlpha masklight, girlmasklight, girlmask,manmasklight, manmaskslight, manmask;
    /// <summary>
    /// The fourth entry starts already set, true in maskflgs and 3 in maskin, while the first three
    /// start false and -1.
    /// </summary>
    private List<bool> maskflgs =new List<bool>(){false, false, false ,true};
    private List<int> maskin = new List<int>() { -1, -1, -1, 3 };
    private List<int> maskans = new List<int>()
    {
        1,3,0,2
    };
    public List<GameObject> masks01, masks02, masks03, masks04;

    private int boxcnt, girlcnt, mancnt;
    private bool isfirstmask4;
    private bool ismaskok;
    private bool ismaskc;
    private bool isclear;
    private bool istrue;
    private bool ismaskgive;
    private bool isgirlmask;
    private bool iswallup;
    private bool ismaskget01, ismaskget02, ismaskget03, ismaskget04;
    private bool ismask01set, ismask02set, ismask03set, ismask04set;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        this.UpscreenShow("Up_Text", "upscreen");
        this.TextShow("ステージ09セリフ", 0);
        AudioController.PlayMusic("bgm");
        AudioController.Play("bgm_insects");
        // istrue becomes true only if all four PlayerPrefs keys already exist when the stage
        // starts. The check runs once, after the intro is shown.
        if (PlayerPrefs.HasKey("男面01") && PlayerPrefs.HasKey("男面02") && PlayerPrefs.HasKey("男面03") && PlayerPrefs.HasKey("男面04"))
        {
            istrue = true;
        }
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
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    // 戻るボタン
    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }
    #endregion
}
