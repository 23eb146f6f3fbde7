/*
 * Checks a five-press button sequence: each press is recorded, greyed and all colliders are
 * disabled, then 0.1 s later BtnCheck either reopens input, accepts the sequence and fires
 * okevent, or rejects it, clears the record and reopens input after a 0.5 s grey flash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public class InputSt06 : MonoBehaviour
{
    public Manager06 mana;
    bool isclear;
    [SerializeField]
    UnityEvent okevent;
    public List<SpriteRenderer> btns;
    public List<Collider> btncols;

    //　どのボタンが押されたか該当リスト
    List<int> pushes = new List<int>();
    /// <summary>
    /// Presses are compared to this only once exactly five are recorded, so a wrong press is not
    /// reported until the fifth.
    /// </summary>
    List<int> answers = new List<int> { 4, 0, 5, 6, 2 };

    /// <summary>
    /// Clears recorded presses only; isclear and button colours are left unchanged.
    /// </summary>
    public void Reset()
    {
        pushes.Clear();
    }

    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        mana.TextClose();
        pushes.Add(num);
        btns[num].color = Color.gray;
        // Disabling every collider blocks further presses until IBtnAfter has run BtnCheck.
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }

        StartCoroutine(IBtnAfter(num));

    }

    IEnumerator IBtnAfter(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].color = Color.white;
        BtnCheck();
    }

    void BtnCheck()
    {
        if (!isclear)
        {
            if (pushes.Count == answers.Count)
            {
                // On success the colliders are never re-enabled, and with isclear set later checks
                // do nothing, so the buttons stay locked.
                if (MyExtention.ListEqual(pushes, answers))
                {
                    AudioController.Play("keyopen");
                    isclear = true;
                    okevent.Invoke();
                }
                else
                {
                    mana.TextShow("ステージ06セリフ", 17);
                    pushes.Clear();
                    for (int i = 0; i < btns.Count; i++)
                    {
                        btns[i].color = Color.gray;
                    }
                    StartCoroutine(IPushNG());
                }
            }
            else
            {
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = true;
                }
            }
        }
    }

    IEnumerator IPushNG()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
