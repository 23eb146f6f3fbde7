/*
 * Checks a three-dial lock: OnBtn advances one dial's index and shows it, then BtnCheck compares
 * all dials with answers and, on the first match, plays the unlock sound, disables the button
 * colliders and fires okevent once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BoxInputSt02 : MonoBehaviour {
	[SerializeField] private UnityEvent okevent;	//どの金庫か色々あるので、個別に設定したい

	public List<SpriteController> btns = new List<SpriteController>();
	public List<Collider> btncols = new List<Collider>();
	private List<int> btncnt = new List<int>{0,0,0};
	private List<int> answers = new List<int>{2,3,9};
	private bool isclear;


	#region ◆◆◆　ボタンを押された時 ◆◆◆
	public void OnBtn(int num)
	{
		AudioController.Play ("inputbtn");
		btncnt [num]++;
		// With 10 sprites, a dial at 9 reaches 10 here and wraps to 0.
		if (btncnt [num] == btns [num].sprite.Count) {
			btncnt [num] = 0;
		}
		btns [num].ChangeNum (btncnt [num]);
		BtnCheck ();
	}
	#endregion


	#region ◆◆◆　クリアの条件に達しているか ◆◆◆
	/// <summary>
	/// クリアの条件に達しているか判定する
	/// </summary>
	private void BtnCheck()
	{
		if (!isclear) {
			if (btncnt.ListEqual (answers)) {
				AudioController.Play ("keyopen");
				for (int i = 0; i < btncols.Count; i++) {
					btncols [i].enabled = false;
				}
				// isclear keeps later presses from firing okevent again.
				isclear = true;
				okevent.Invoke ();
			} else {
				for(int i=0; i<btncols.Count; i++){
					btncols[i].enabled = true;
				}
			}
		}
	}
	#endregion
}
