/*
 * Builds a request query from a static data kind, appends it to URL, and sends it as a GET request
 * with Unity's WWW, logging the response or the error. The static DataTransmission stores the kind
 * and a send flag in static fields, then starts the DataCreate coroutine on the singleton
 * instance. DataCreate writes data_url, which Transmission reads. The activity indicator wraps the
 * send step, and the request is made only when the flag is する.
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class AppliDataTransmission : Singleton<AppliDataTransmission>
{
    #region Header変数
    [SerializeField]
    [Header("アプリ情報データ送信")]
    private string header1;
    #endregion

    #region パブリック変数
    public string URL;
    #endregion

    #region プライベート変数
    private static DataType データの種類 = DataType.ログイン;
    private static TransmissionType データ送信;
    private string data_url;
    /// <summary>
    /// 送信するかしないかの種類
    /// </summary>
    public enum TransmissionType
    {
        する,
        しない
    };
    #endregion

    #region Awake関数
    /// <summary>
    /// Sets the send flag at startup, though each DataTransmission call overwrites it.
    /// </summary>
    new void Awake()
    {
        データ送信 = TransmissionType.する;
    }
    #endregion


    #region パブリック関数
    /// <summary>
    /// データ送信処理
    /// </summary>
    public static void DataTransmission(DataType type, bool transmission)
    {
        データの種類 = type;
        データ送信 = transmission == true ? TransmissionType.する : TransmissionType.しない;
        // StartCoroutine needs an instance, so the static entry point hands the work to the
        // singleton.
        Singleton<AppliDataTransmission>.Instance._DataTransmission();
    }
    #endregion


    #region プライベート関数
    /// <summary>
    /// データ送信処理前判定
    /// </summary>
    private void _DataTransmission()
    {
        // Starting the coroutine by name means renaming DataCreate fails only at runtime.
        StartCoroutine("DataCreate");
    }

    /// <summary>
    /// データ送信
    /// </summary>
    public IEnumerator DataCreate()
    {
        System.Text.StringBuilder データ = new System.Text.StringBuilder();
        // For example, the ステージ別プレイカウント kind yields URL + "?mode=play&key=" + the session stage
        // string + "&count=1". An unmatched kind yields "?mode=&key=&count=".
        データ.Append("?mode=");
        if (データの種類 == DataType.ログイン)
        {
            データ.Append("login");
        }
        else if (データの種類 == DataType.ステージ別クリアカウント)
        {
            データ.Append("goal");
        }
        else if (データの種類 == DataType.ステージ別プレイカウント)
        {
            データ.Append("play");
        }
        else if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            データ.Append("weapon");
        }

        データ.Append("&");
        データ.Append("key=");
        // This is today's local date as yyyyMMdd, used only as the ログイン key.
        string date = DateTime.Today.ToString("yyyyMMdd");
        if (データの種類 == DataType.ログイン)
        {
            データ.Append(date);
        }
        else if (データの種類 == DataType.ステージ別クリアカウント)
        {
            データ.Append("Goal");
            データ.Append(Session.GetString("プレイステージ"));
        }
        else if (データの種類 == DataType.ステージ別プレイカウント)
        {
            データ.Append(Session.GetString("プレイステージ"));
        }
        else if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            データ.Append(Session.GetString("武器購入"));
        }

        データ.Append("&");
        データ.Append("count=");
        if (データの種類 == DataType.ログイン)
        {
            データ.Append("1");
        }
        else if (データの種類 == DataType.ステージ別クリアカウント)
        {
            データ.Append("1");
        }
        else if (データの種類 == DataType.ステージ別プレイカウント)
        {
            データ.Append("1");
        }
        else if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            データ.Append("1");
        }

        data_url = string.Empty;
        data_url = URL + データ.ToString();

        // The indicator starts and stops even when the flag is しない and nothing is sent.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        if (データ送信 == TransmissionType.する)
        {
            Debug.Log(data_url);
            // The indicator stays up until Transmission has finished.
            yield return StartCoroutine("Transmission");
        }
        Handheld.StopActivityIndicator();
        yield return null;
    }


    /// <summary>
    /// アプリデータ送信処理
    /// </summary>
    private IEnumerator Transmission()
    {
        Debug.Log("DataTransmission::Transmission");
        using (WWW www = new WWW(data_url))
        {
            yield return www;

            // A failure is only logged as a warning and is not retried.
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                Debug.Log("成功 : " + www.text);
            }
            else
            {
                Debug.LogWarning("エラー : " + www.error);
            }
        }
    }
    #endregion
}
