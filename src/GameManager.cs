/*
 * Holds what every stage shares and gives each stage's subclass the common actions: switching
 * rooms, a stack of close-up screens, the text window, the list of held items and stage clear.
 * Start stores the open scene's name in Session, and StageSave later reads it back as its
 * PlayerPrefs key, so Start has to run before a clear. Open close-ups live only in the private
 * upscreens list. UpscreenSet copies the top of that list into up_screen and toggles the blocker,
 * so every change to the list goes through it. Items are plain strings, and a "_u" suffix marks
 * the selected one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 各ステージの管理クラスの基底。画面移動、アップ画面、テキスト、アイテム、クリアを受け持つ
/// </summary>
public abstract class GameManager : MonoBehaviour {

	#region ◆◆◆ 変数 ◆◆◆
	/// <summary> ツールボタンとテキストウィンドウ </summary>
	[Header("共通変数")]
	[SerializeField] protected UiObj ui;
	/// <summary> 部屋の画面 </summary>
	[SerializeField] protected ScreenObj screen;
	/// <summary> アップ画面 </summary>
	[SerializeField] protected UpScreenObj up_screen;
	/// <summary> 所持アイテム </summary>
	[SerializeField] protected ItemObj item;
	/// <summary> 共通のアップ画面のオブジェクト </summary>
	[SerializeField] protected CommonUpObj commonup;
	/// <summary> クリア時の送信と保存 </summary>
	protected ClearObj clear = new ClearObj();
	/// <summary> 開いているアップ画面（最後が一番上） </summary>
	private List<string> upscreens = new List<string>();
	#endregion


	#region ◆◆◆ 初期設定 ◆◆◆
	/// <summary> √初期設定：プレイ中のステージを覚えてプレイ数を送る </summary>
	protected virtual IEnumerator Start() {
		Session.SetString("プレイステージ", SceneManager.GetActiveScene().name);
		AppliDataTransmission.DataTransmission(DataType.ステージ別プレイカウント, true);
		yield break;
	}
	#endregion


	#region ◆◆◆ 更新処理 ◆◆◆
	/// <summary> √毎フレームの更新 </summary>
	private void Update() {
		// Each stage's own per-frame logic runs from here, so subclasses override StageUpdate
		// rather than Update.
		StageUpdate();
	}

	/// <summary> √ステージ別更新処理 </summary>
	protected abstract void StageUpdate();

	/// <summary> √タップされたコライダーに応じて処理を行う（各ステージが上書きする） </summary>
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null) {
	}
	#endregion


	#region ◆◆◆ ボタンを押した際の処理 ◆◆◆
	/// <summary> √画面移動ボタン：その部屋の画面を表示する </summary>
	public virtual void LocationEvent(int screen_num) {
		// Only room screen_num stays active; an index outside 0..Count-1 hides every room.
		for (int i = 0; i < screen.rooms.Count; i++) {
			screen.rooms[i].SetActive(i == screen_num);
		}
	}

	/// <summary> √調べるボタン：調べた物のテキストを表示する </summary>
	public virtual void TapBtnAction(string text_gimmic = "") {
		ui.text.text = text_gimmic;
		ui.textwindow.SetActive(true);
	}

	/// <summary> √戻るボタン：テキストと一番上のアップ画面を閉じる </summary>
	public virtual void BackBtnAction() {
		TextClose();
		UpscreenBack();
	}
	#endregion


	#region ◆◆◆ テキスト ◆◆◆
	/// <summary> √シートのnum行目をテキストウィンドウに表示する </summary>
	/// <param name="option"> 使われていない </param>
	public void TextShow(string sheet, int num, bool option = false) {
		// num counts from zero over the asset's text split at each '\n'.
		ui.text.text = Resources.Load<TextAsset>(sheet).text.Split('\n')[num];
		ui.textwindow.SetActive(true);
	}

	/// <summary> √テキストウィンドウを閉じる </summary>
	public void TextClose() {
		ui.textwindow.SetActive(false);
	}
	#endregion


	#region ◆◆◆ アップ画面 ◆◆◆
	/// <summary> √今のアップ画面の上にアップ画面を開く </summary>
	/// <param name="option"> 使われていない </param>
	public void UpscreenShow(string upname, string se = "upscreen", bool option = false) {
		upscreens.Add(upname);
		UpscreenSet();
		AudioController.Play(se);
	}

	/// <summary> √一番上のアップ画面を閉じる </summary>
	public void UpscreenBack() {
		// Going back with nothing open only refreshes the view, with no error.
		if (upscreens.Count > 0) {
			upscreens.RemoveAt(upscreens.Count - 1);
		}
		UpscreenSet();
	}

	/// <summary> √アップ画面をすべて閉じる </summary>
	/// <param name="option"> 使われていない </param>
	public void UpscreenClose(bool option = false) {
		upscreens.Clear();
		UpscreenSet();
	}

	/// <summary> √一番上のアップ画面を今の画面にする </summary>
	private void UpscreenSet() {
		// Example: after UpscreenShow("A") and UpscreenShow("B"), now_up is "B" and the blocker is
		// on. One UpscreenBack gives "A", and a second gives "" with the blocker off.
		up_screen.isUp = upscreens.Count > 0;
		up_screen.now_up = up_screen.isUp ? upscreens[upscreens.Count - 1] : "";
		screen.blocker.SetActive(up_screen.isUp);
	}

	/// <summary> √入力を止める／戻す </summary>
	public void UpEventStop(bool isstop) {
		up_screen.allblocker.SetActive(isstop);
	}

	public void OnUpCommonScr00DresserTop() { UpscreenShow("Up_Scr00_DresserTop"); }
	public void OnUpCommonScr02Shelf() { UpscreenShow("Up_Scr02_Shelf"); }
	public void OnUpCommonScr02Sofa() { UpscreenShow("Up_Scr02_Sofa"); }
	public void OnUpCommonScr03Shelf() { UpscreenShow("Up_Scr03_Shelf"); }
	public void OnUpCommonScr04Fountain() { UpscreenShow("Up_Scr04_Fountain"); }
	public void OnUpCommonScr04UpLion() { UpscreenShow("Up_Scr04_UpLion"); }
	#endregion


	#region ◆◆◆ アイテム ◆◆◆
	/// <summary> √アイテムを手に入れる </summary>
	/// <param name="option1"> 使われていない </param>
	/// <param name="option2"> 使われていない </param>
	public void ItemGet(string itemname, bool option1 = false, bool option2 = false) {
		// The same name can be added more than once.
		item.item_state.Add(itemname);
	}

	/// <summary> √アイテムを使う（選択中でも） </summary>
	public void ItemUse(string itemname) {
		// List.Remove drops only the first match, so both the plain and the selected form are
		// tried, covering the item whether or not it is selected.
		item.item_state.Remove(itemname);
		item.item_state.Remove(itemname + "_u");
	}

	/// <summary> √アイテム欄をタップ：選択（名前に_u）し、他は外す。選択中をもう一度タップするとアップで見る </summary>
	public void ItemSelect(string itemname) {
		// Example: with ["key","map_u"], ItemSelect("key") gives ["key_u","map"]; calling
		// ItemSelect("key") again opens the close-up named "key" and changes nothing. A name that
		// is not held leaves every item deselected.
		if (item.item_state.Contains(itemname + "_u")) {
			UpscreenShow(itemname);
			return;
		}
		for (int i = 0; i < item.item_state.Count; i++) {
			if (item.item_state[i].EndsWith("_u")) {
				item.item_state[i] = item.item_state[i].Substring(0, item.item_state[i].Length - 2);
			}
		}
		int index = item.item_state.IndexOf(itemname);
		if (index >= 0) {
			item.item_state[index] = itemname + "_u";
		}
	}
	#endregion


	#region ◆◆◆ クリア ◆◆◆
	/// <summary> √クリア：送信と保存をして次のステージへ </summary>
	protected IEnumerator StageClear() {
		// The send routine runs to its yield break at once, so the count goes out before the save
		// and before the wait.
		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		string stage = SceneManager.GetActiveScene().name;
		// The next scene is the current number plus one, zero-padded: "St08" gives 8, then "St09".
		yield return StartCoroutine(SceneMove("St" + (int.Parse(stage.Substring(2)) + 1).ToString("00")));
	}

	/// <summary> √扉のフェードを待ってシーンを読み込む </summary>
	protected IEnumerator SceneMove(string scene) {
		// The scene is requested only after this one-second wait.
		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene(scene);
	}
	#endregion


	#region ◆◆◆ Serializeしている変数をクラスでまとめる ◆◆◆
	[System.Serializable]
	public class UiObj {
		public ToolObj tool;
		public GameObject textwindow;
		public Text text;
	}

	[System.Serializable]
	public class ToolObj {
		public ToolBtn action;
		public ToolBtn move;
	}

	[System.Serializable]
	public class ToolBtn {
		public GameObject obj;
	}

	[System.Serializable]
	public class ScreenObj {
		public GameObject blocker;
		public List<GameObject> rooms;
	}

	[System.Serializable]
	public class UpScreenObj {
		public string now_up = "";
		public bool isUp;
		public GameObject allblocker;
	}

	[System.Serializable]
	public class ItemObj {
		public List<string> item_state = new List<string>();
	}

	[System.Serializable]
	public class CommonUpObj {
		public GameObject scr04lionface;
	}

	/// <summary> クリア時の送信と保存 </summary>
	public class ClearObj {
		/// <summary> クリア数を送る </summary>
		public IEnumerator ServerSend() {
			AppliDataTransmission.DataTransmission(DataType.ステージ別クリアカウント, true);
			yield break;
		}

		/// <summary> クリアしたステージを保存する </summary>
		public void StageSave() {
			// Marks the stage recorded by Start as cleared, with the value 1.
			PlayerPrefs.SetInt(Session.GetString("プレイステージ"), 1);
		}
	}
	#endregion
}
