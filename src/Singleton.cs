using UnityEngine;

/// <summary>
/// シーンに一つだけ置くコンポーネントの基底
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// 今のシーンで生きている T
	/// </summary>
	public static T Instance
	{
		get { return FindObjectOfType<T>(); }
	}
}
