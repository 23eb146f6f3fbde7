#region using
using System.Runtime.CompilerServices;
using UnityEngine;
#endregion

/// <summary>
/// 定数定義用クラス
/// </summary>
public static class Constans
{

    /// <summary>
    /// バンドル名
    /// </summary>
    public const string バンドル名 = "jp.dorlero.nameless";

    /// <summary>
    /// アプリ名
    /// </summary>
    public const string アプリ名 = "ななしホテル";

    /// <summary>
    /// バンドルバージョン
    /// </summary>
    public const string バンドルバージョン = "1.0.3";

    /// <summary>
    /// バージョン
    /// </summary>
    public const string バージョン = "103";

    /// <summary>
    /// OS
    /// </summary>
    public const string OS = "android";

    /// <summary>
    /// アプリの種類
    /// </summary>
    public const string AppBundle = "nameless";

    /// <summary>
    /// アプリの識別番号(Android)
    /// </summary>
    public const string and_aid = "10237";

    /// <summary>
    /// アプリの識別番号(IOS)
    /// </summary>
    public const string ios_aid = "20225";

    /// <summary>
    /// サーバーのベースURL
    /// </summary>
    public const string baseurl = "https://game-portal.example/";

    /// <summary>
    /// サーバーの別ベースURL
    /// </summary>
    public const string subbaseurl = "http://sub-portal.example/";

    /// <summary>
    /// インストールチェック
    /// </summary>
    public const string AndroidInstalCheckURL = "access_a.php";

    /// <summary>
    /// インストールチェック
    /// </summary>
    public const string iOSInstalCheckURL = "access_i.php";

    /// <summary>
    /// パッケージURL
    /// </summary>
    public const string ActPackageURL = "api/escape/actpackage.php";

    /// <summary>
    /// シェア用URL
    /// </summary>
    public const string ShareURL = "share/str.php";

    /// <summary>
    /// サーバーからXMLファイルを
    /// </summary>
    public const string LoadXML_a_URL = "init_and.php";

    /// <summary>
    /// サーバーからXMLファイルを
    /// </summary>
    public const string LoadXML_i_URL = "init_ios.php";

    /// <summary>
    /// アプリ起動番号登録
    /// </summary>
    public const string RegistryURL = "api/escape/appli_log.php";

    /// <summary>
    /// インストールチェック
    /// </summary>
    public const string InstallCheck = "https://game-portal.example/api/escape/installcheck.php";

    /// <summary>
    /// 脱出バナーURL
    /// </summary>
    public const string EscapeBannerURL = "api/escape/escape_icon.php";

    /// <summary>
    /// Privacy Policy
    /// </summary>
    public const string PolicyURL = "https://game-portal.example/api/template/escape/privacypolicy.html";
    /// <summary>
    /// ダメージポップアップ(中)
    /// </summary>
    public const decimal DamagePopupMedium = 20M;
}
