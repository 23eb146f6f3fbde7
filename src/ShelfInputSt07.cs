/*
 * Runs a three-button combination lock for the shelf: OnBtn advances one button's digit, wraps it
 * to zero at that button's sprite count, displays it via ChangeNum and calls BtnCheck. When every
 * digit equals answers for the first time, it plays a sound, disables all button colliders and
 * invokes okevent, and isclear blocks any repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ShelfInputSt07 : MonoBehaviour
{
    [SerializeField]
    private UnityEvent okevent;

    /// <summary>ボタンのリスト</summary>
    public List<SpriteController> btns;
    /// <summary>ボタンのコライダー</summary>
    public List<Collider> btncols;
    /// <summary>押下リスト</summary>
    private List<int> pushes;
    /// <summary>解答リスト</summary>
    private List<int> answers;
    /// <summary>クリアかどうか</summary>
    private bool isclear;

    public ShelfInputSt07()
    {
        //入力リストの作成
        pushes = new List<int>
        {
            0,0,0
        };

        //回答リストの作成
        // Each answers[i] must be below btns[i].sprite.Count, or the lists can never match.
        answers = new List<int>
        {
            4,4,7
        };
    }

    /// <summary>
    /// ボタンタップ時の処理
    /// </summary>
    /// <param name="num"></param>
    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        // num must be 0 to 2 to index pushes. Example: the target 7 on the third button needs
        // seven taps from zero, or more if the digit has wrapped past it.
        pushes[num]++;

        //最後まで入力していった場合
        if (pushes[num] == btns[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);

        BtnCheck();
    }

    /// <summary>
    /// ボタンの解答チェック
    /// </summary>
    private void BtnCheck()
    {
        if (!isclear)
        {
            //答えとリストが一致した場合
            if(MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("keyopen");

                isclear = true;
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                okevent.Invoke();
            }
        }
    }
}
