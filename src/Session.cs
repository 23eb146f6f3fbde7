/*
 * Keeps string values in a static dictionary for as long as the process runs.
 */
using System.Collections.Generic;

/// <summary>
/// 起動中だけ保持する値
/// </summary>
public static class Session
{
	private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

	/// <summary>
	/// 値の取得（無い場合は空文字）
	/// </summary>
	public static string GetString(string key)
	{
		string value;
		// A missing key reads as an empty string instead of throwing.
		return values.TryGetValue(key, out value) ? value : string.Empty;
	}

	/// <summary>
	/// 値の設定
	/// </summary>
	public static void SetString(string key, string value)
	{
		values[key] = value;
	}
}
