/*
 * Runs stage 01 on top of GameManager: Start shows the tools and opening texts, and tap handlers
 * spend or grant items and play short coroutine animations. shelfcnt, dressercnt and clearcnt are
 * each advanced by item handlers and coroutines, and BackBtnAction consumes the odd values, so
 * each follow-up scene plays when the player closes the current screen. Handlers test item_state
 * for an item name with "_u" appended before spending that item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Manager01 : GameManager {

	#region ◆◆◆ 変数 ◆◆◆
	/// <summary> 今回のステージの変数 </summary>
	[Header("St01変数")]
	[SerializeField] private St01Obj st01;
	/// <summary> 今回のステージの変数 </summary>
	[SerializeField] private St01UpObj st01up;
	/// <summary> 今回のステージの変数 </summary>
	[SerializeField] private St01ColObj st01col;
	/// <summary> 今回のステージの変数 </summary>
	[SerializeField] private St01TweenObj st01tween;
	/// <summary> 今回のステージの変数 </summary>
	private int dressercnt;
	/// <summary> 今回のステージの変数 </summary>
	private int shelfcnt;
	/// <summary> 今回のステージの変数 </summary>
	private int clearcnt;

	/// <summary> 今回のステージの変数 </summary>
	private bool isshelffirst;
	/// <summary> 今回のステージの変数 </summary>
	private bool iskeyget;
	#endregion


	#region ◆◆◆ 初期設定 ◆◆◆
	/// <summary> √初期設定（GameManagerから継承） </summary>
	protected override IEnumerator Start() {
		// Waits for the base setup to finish before showing the tools and blocker.
		yield return StartCoroutine(base.Start());

		// ツールの表示
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);

		//ブロッカーの表示
		screen.blocker.SetActive(true);

		//暗転を待つ
		yield return new WaitForSeconds(0.01f);

		// シーンの最初に何かを表示する場合
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ステージ01セリフ",0, true);

		//BGM
		AudioController.PlayMusic ("bgm");
	}
	#endregion


	#region ◆◆◆ ステージ別更新処理 ◆◆◆
	/// <summary> √ステージ別更新処理（GameManagerのUpdateから分岐） </summary>
	protected override void StageUpdate() {

	}
	#endregion


	#region ◆◆◆ タップされたコライダーに応じて処理を行う ◆◆◆
	/// <summary> √タップされたコライダーに応じて処理を行う（GameManagerから抜けた場合） </summary>
	/// <param name="obj3d" > 連携している3Dの何か </param>
	/// <param name="obj2d">連携している2Dの何か </param>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic (obj3d, obj2d);

		string t3dname = string.Empty;
		string t2dname = string.Empty;
		if (obj3d != null) {t3dname = obj3d.name;  }
		if (obj2d != null) {t2dname = obj2d.name;}
	}
	#endregion


	#region ◆◆◆ 画面移動ボタンを押した際の処理 ◆◆◆
	/// <summary> √画面移動ボタンを押した際の処理 </summary>
	public override void LocationEvent(int screen_num) {
		base.LocationEvent(screen_num);
	}
	#endregion


	#region ◆◆◆ 調べるボタンを押した際の処理 ◆◆◆
	/// <summary> √調べるボタンを押した際の処理 </summary>
	public override void TapBtnAction(string text_gimmic = "") {
		base.TapBtnAction(text_gimmic);

	}
	#endregion


	#region ◆◆◆ 戻るボタンを押した際の処理（状況に応じて振り分けをすること） ◆◆◆
	/// <summary> √戻るボタンを押した際の処理 </summary>
	public override void BackBtnAction() {
		// The shelf, dresser and clear blocks each react to one odd counter value and bump it to
		// the next even one, so a step runs only once; e.g. shelfcnt 1 (bottle taken) becomes 2
		// and reopens the shelf close-up.
		base.BackBtnAction();

		//棚
		if(shelfcnt == 1)
		{
			shelfcnt++;
			UpscreenClose(true);
			UpscreenShow("Up_Scr00_Shelf", "upscreen", true);
			// Up-screen events stay stopped until IBottleAfter calls UpEventStop(false) 0.5
			// seconds later.
			UpEventStop(true);
			StartCoroutine(IBottleAfter());
		}else if(shelfcnt == 3)
		{
			// shelfcnt reaches 3 after IUseBrush, so this back press hands over item_1_key and
			// leaves the count at 4.
			shelfcnt++;
			ItemGet("item_1_key", false,true);
			UpscreenShow("item_1_key", "upscreen", false);
			TextShow("共通セリフ", 4, true);
		}

		//タンス
		if(dressercnt == 1)
		{
			// dressercnt 1 is set by IDresserAfter; moving to 2 opens the dresser top, which
			// OnDresserTop also allows from then on.
			dressercnt++;
			OnUpCommonScr00DresserTop();
		}else if(dressercnt == 3)
		{
			// dressercnt 3 follows OnItemBrush, and 4 matches neither dresser branch.
			dressercnt++;
			TextShow("ステージ01セリフ", 22, true);
		}

		//クリア時
		if(clearcnt==1)
		{
			// clearcnt 1 comes from OnUpDoor using the key; this plays the door tween, hides the
			// move tool and starts StageClear.
			AudioController.Play("dooropen");
			clearcnt++;
			UpscreenClose(true);
			UpEventStop(true);
			ui.tool.move.obj.SetActive(false);
			st01tween.cleardoor.PlayForward();
			StartCoroutine(StageClear());
		}
	}
	private IEnumerator IBottleAfter()
	{
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("shelf");
		AudioController.Play("shelf");
		st01up.st01shelfbtm.SetActive(false);
		TextShow("ステージ01セリフ",16, true);
		UpEventStop(false);
	}
	#endregion


	#region ◆◆◆ 棚に関して ◆◆◆
	/// <summary> √棚に関して </summary>
	public void Onscr01Shelf()
	{
		// Only after the key is handed over (shelfcnt 4 or more) does the shelf give this line.
		if(shelfcnt >= 4)
		{
			TextShow("ステージ01セリフ",24, true);
		}
	}
	public void OnSt01ShelfUp()
	{
		// With the brush in use it is spent and the brush animation starts; otherwise the hint
		// only shows until the key has been earned.
		if (item.item_state.Contains ("item_1_brush_u")) {
			ItemUse ("item_1_brush");
			UpEventStop (true);
			st01up.usebrush1.SetActive (true);
			StartCoroutine(IUseBrush ());
		} else if (!iskeyget) {
			TextShow ("ステージ01セリフ", 24, true);
		}
	}
	private IEnumerator IUseBrush()
	{
		// Five rounds of 0.6 seconds plus the 0.3 seconds after them give 3.3 seconds of brushing
		// before the laugh objects appear.
		for(int i=0; i<5; i++){
			yield return new WaitForSeconds (0.2f);
			st01up.usebrush1.SetActive (false);
			st01up.usebrush2.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			st01up.usebrush1.SetActive (true);
			st01up.usebrush2.SetActive (false);
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (0.3f);
		st01up.usebrush1.SetActive (false);
		st01up.usebrush2.SetActive (false);
		st01up.laughtop.SetActive (true);
		st01up.laughbtm.SetActive (true);
		// Moves shelfcnt from 2 to 3 so the next back press gives the key.
		shelfcnt++;
		iskeyget = true;
		yield return new WaitForSeconds (0.5f);
		TextShow ("ステージ01セリフ", 8, true);
		AudioController.Stop ("shelf");
		AudioController.Play ("shelf");
		UpEventStop (false);
	}
	#endregion


	#region ◆◆◆ 瓶の蓋を拾う ◆◆◆
	/// <summary> √瓶の蓋を拾う </summary>
	public void OnItemCap()
	{
		ItemGet ("item_1_cap_1", false, true);
		st01up.itemcap.SetActive (false);
		UpscreenShow("item_1_cap_1", "upscreen", false);
		TextShow ("アイテムゲット時St01", 0, true);

	}
	#endregion


	#region ◆◆◆ 瓶を拾う ◆◆◆
	/// <summary> √瓶を拾う </summary>
	public void OnItemBottle()
	{
		ItemGet ("item_1_bottle_1", false, true);
		st01up.itembottle.SetActive (false);
		st01col.shelfcol.enabled = true;
		UpscreenShow("item_1_bottle_1", "upscreen", false);
		TextShow ("アイテムゲット時St01", 6, true);
		// From 0 this makes shelfcnt 1, which the next back press handles.
		shelfcnt++;
	}
	#endregion


	#region ◆◆◆ 瓶と蓋を合わせる ◆◆◆
	/// <summary> √瓶と蓋を合わせる </summary>
	public void OnUpItemBottleCap()
	{
		// && binds tighter than ||, so either the bottle is in use while the cap is shown, or the
		// cap is in use while the bottle is shown.
		if (item.item_state.Contains ("item_1_bottle_1_u") && up_screen.now_up == "item_1_cap_1" ||
		    item.item_state.Contains ("item_1_cap_1_u") && up_screen.now_up == "item_1_bottle_1") {
			ItemUse ("item_1_cap_1");
			ItemUse ("item_1_bottle_1");
			ItemGet ("item_1_bottle_2", false, true);
			UpscreenClose (true);
			UpscreenShow ("item_1_bottle_2", "upscreen", false);
			TextShow ("アイテムゲット時St01", 2, true);
		}
	}
	#endregion


	#region ◆◆◆ タンスのアップ ◆◆◆
	/// <summary> √タンスのアップ </summary>
	public void OnUpDresser()
	{
		// The combined bottle is spent here; the plain bottle only gets a hint line.
		if (item.item_state.Contains ("item_1_bottle_2_u")) {
			ItemUse ("item_1_bottle_2");
			st01up.usebottle.SetActive (true);
			UpEventStop (true);
			StartCoroutine (IDresserAfter ());
		} else if (item.item_state.Contains ("item_1_bottle_1_u")) {
			TextShow ("ステージ01セリフ", 14, true);
		}
	}
	private IEnumerator IDresserAfter()
	{
		yield return new WaitForSeconds(0.8f);
		UpscreenBack ();
		yield return new WaitForSeconds(0.5f);
		TextShow ("ステージ01セリフ", 12, true);
		dressercnt++;
		UpEventStop(false);
	}
	#endregion


	#region ◆◆◆ タンスの上を押した時 ◆◆◆
	/// <summary> √タンスの上を押した時 </summary>
	public void OnDresserTop()
	{
		// dressercnt 1 matches neither branch, so a tap before the back press does nothing.
		if (dressercnt == 0) {
			TextShow ("共通セリフ", 10, true);
		} else if (dressercnt > 1) {
			OnUpCommonScr00DresserTop ();
		} 
	}
	#endregion


	#region ◆◆◆ 塗るのアイテム ◆◆◆
	/// <summary> √塗るのアイテム </summary>
	public void OnItemBrush()
	{
		// Moves dressercnt from 2 to 3 for the back-press text.
		dressercnt++;//このカウントを終了の合図にする
		ItemGet ("item_1_brush", false, true);
		st01up.itembrush.SetActive (false);
		UpscreenShow ("item_1_brush", "upscreen", false);
		TextShow ("アイテムゲット時St01", 4, true);
	}
	#endregion

	#region ◆◆◆ ドアをタップ ◆◆◆
	/// <summary> √ドアをタップ </summary>
	public void OnUpDoor()
	{
		if (item.item_state.Contains ("item_1_key_u")) {
			AudioController.Play ("keyopen");
			ItemUse ("item_1_key");
			TextShow ("共通セリフ", 0, true);
			// Moves clearcnt from 0 to 1; the stage-clear sequence runs on the next back press.
			clearcnt++;
		}

	}
	#endregion

	#region ◆◆◆ Serializeしている変数をクラスでまとめる ◆◆◆
	[System.Serializable]
	public class St01Obj {

	}

	[System.Serializable]
	public class St01UpObj {
		public GameObject itemcap;
		public GameObject itembottle;
		public GameObject usebottle;
		public GameObject st01shelftop;
		public GameObject st01shelfbtm;
		public GameObject itembrush;
		public GameObject laughtop;
		public GameObject laughbtm;
		public GameObject usebrush1;
		public GameObject usebrush2;

	}

	[System.Serializable]
	public class St01ColObj {
		public Collider shelfcol;
	}

	[System.Serializable]
	public class St01TweenObj {
		public TweenAlpha cleardoor;
	}
	#endregion

}
