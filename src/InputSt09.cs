/*
 * Runs a three-dial lock. Each button cycles its own digit through the frames of its
 * SpriteController. Once the digits read 3, 8, 1, every button's collider is disabled and the
 * dials stop responding.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputSt09 : MonoBehaviour {
    public Manager09 mana;
    public List<GameObject> btns;
    List<Collider> cols = new List<Collider>();
    List<SpriteController> sprites = new List<SpriteController>();
    List<int> pushes = new List<int>()
    {
        0,0,0
    };
    List<int> answers = new List<int>()
    {
        3,8,1
    };
    private void Awake()
    {
        // cols and sprites are filled in btns order, so index num means the same button in all
        // three lists.
        for (int i = 0; i < btns.Count; i++)
        {
            cols.Add(btns[i].GetComponent<Collider>());
            sprites.Add(btns[i].GetComponent<SpriteController>());
        }
    }

    public void OnBtn(int num)
    {
        AudioController.Play("btn");
        pushes[num]++;
        // Wraps around after the last frame: with 10 frames, the value goes from 9 back to 0.
        if(pushes[num] >= sprites[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        sprites[num].ChangeNum(pushes[num]);
        BtnCheck();
    }

    private void BtnCheck()
    {
        if (pushes.ListEqual(answers))
        {
            for (int i = 0; i < btns.Count; i++)
            {
                cols[i].enabled = false;
            }
        }
    }
}
