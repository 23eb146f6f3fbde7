/*
 * Checks an ordered five-press code: OnBtn records the pressed index, flashes that button's object
 * and disables all colliders, and IBtnAfter runs BtnCheck 0.2 seconds later. Until five presses
 * are stored the colliders are re-enabled; at five the sequence is compared with answers, a match
 * fires okevent once, and a miss shows a message, clears the input and lights every button for 0.5
 * seconds before input returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DoorInputSt02 : MonoBehaviour {
	public Manager02 mana;
	[SerializeField] private UnityEvent okevent;	//どの金庫か色々あるので、個別に設定したい

	public List<GameObject> btns =new List<GameObject>();
	public List<Collider> btncols = new List<Collider>();
	private List<int> btncnt = new List<int>();
	private List<int> answers = new List<int>(){1,4,0,2,3,};
	private bool isclear;


	#region ◆◆◆　入力のリセット ◆◆◆
	public void Reset()
	{
		btncnt.Clear ();
	}
	#endregion


	#region ◆◆◆　ボタンを押された時 ◆◆◆
	public void OnBtn(int num)
	{
		mana.TextClose ();
		AudioController.Play ("inputbtn");
		btncnt.Add (num);
		btns [num].SetActive (true);
		for(int i=0; i<btncols.Count; i++){
			btncols[i].enabled = false;
		}
		StartCoroutine (IBtnAfter (num));
	}
	private IEnumerator IBtnAfter(int num)
	{
		yield return new WaitForSeconds (0.1f);
		btns[num].SetActive (false);
		yield return new WaitForSeconds (0.1f);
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
			// Fewer than five presses only re-enables input; a match leaves the colliders disabled
			// from OnBtn, so the code cannot be entered again.
			if (btncnt.Count == answers.Count) {
				if (btncnt.ListEqual (answers)) {
					AudioController.Play ("keyopen");
					isclear = true;
					okevent.Invoke ();
				} else {
					mana.TextShow ("ステージ02セリフ", 20, true);
					btncnt.Clear();
					for (int i = 0; i < btns.Count; i++) {
						btns [i].SetActive (true);
					}
					StartCoroutine (IInputMiss ());
				}
			} else {
				for (int i = 0; i < btncols.Count; i++) {
					btncols [i].enabled = true;
				}
			}
		}
	}
	private IEnumerator IInputMiss()
	{
		yield return new WaitForSeconds (0.5f);
		for(int i=0; i<btns.Count; i++){
			btns[i].SetActive(false);
		}
		for (int i = 0; i < btncols.Count; i++) {
			btncols [i].enabled = true;
		}
	}
	#endregion
}
