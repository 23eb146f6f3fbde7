/*
 * A four-slot code lock. Each button press moves that slot's index through the heights in talls
 * and repositions its marker. Once every index matches answers, the lock plays a sound, disables
 * all button colliders and invokes okevent, and it does this only once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InputSt03 : MonoBehaviour
{
	public List<Collider> btncols;
	public List<Transform> highobj = new List<Transform>();
	[SerializeField]
	private UnityEvent okevent;
	List<int> pushes = new List<int>() { 0, 0, 0, 0 };
	List<int> answers = new List<int>() { 2, 1, 3, 2 };
	List<float> talls = new List<float>() { -0.599f, 0.01f, 0.62f, 1.25f };
	bool isclear;

	public void OnBtn(int num)
	{
		AudioController.Play("inputbtn");
		pushes[num]++;
		// The index wraps after the last height: with four heights, index 3 becomes 4 and is reset
		// to 0.
		if (pushes[num] >= talls.Count)
		{
			pushes[num] = 0;
		}
		highobj[num].localPosition = new Vector3(highobj[num].localPosition.x, talls[pushes[num]], 0);
		BtnCheck();
	}

	private void BtnCheck()
	{
		if (!isclear)
		{
			if (MyExtention.ListEqual(pushes, answers))
			{
				isclear = true;
				AudioController.Play("keyopen");
				for (int i = 0; i < btncols.Count; i++)
				{
					btncols[i].enabled = false;
				}
				okevent.Invoke();
			}
		}
	}
}
