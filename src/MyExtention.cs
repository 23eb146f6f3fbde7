using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 拡張メソッド用クラス
/// </summary>
public static class MyExtention
{
	/// <summary>
	/// 二つのリストが同じ数で、同じ値を同じ順に持つか
	/// </summary>
	public static bool ListEqual(this List<int> a, List<int> b)
	{
		return a.SequenceEqual(b);
	}
}
