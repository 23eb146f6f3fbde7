/// <summary>
/// 送信するデータの種類
/// </summary>
public enum DataType
{
	ログイン,
	ステージ別クリアカウント,
	ステージ別プレイカウント,
	武器所持ユーザーカウント
}
