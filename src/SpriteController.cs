using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 番号に応じて絵を切り替える
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteController : MonoBehaviour {
	/// <summary> 切り替える絵（番号順） </summary>
	public List<Sprite> sprite;

	/// <summary> num番の絵を表示する </summary>
	public void ChangeNum(int num) {
		GetComponent<SpriteRenderer>().sprite = sprite[num];
	}
}
