/*
 * Stage 02 controller built on GameManager, with handlers for taps on scene objects and for
 * finished tweens and animations. The counters clearcnt, lightcnt, boxcnt and btncnt act as
 * pending steps: a handler raises one to 1, and the next BackBtnAction advances it and runs the
 * follow-up once. Handlers that start an animation call UpEventStop(true). The matching end
 * callback passes false to resume input.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//--------ステージ02--------//
public class Manager02 : GameManager
{
	//オブジェクト格納用
	//St02
	[System.Serializable]
	public class St02Obj
	{
		public GameObject itemdoorplate;
	}
	//St02Up
	[System.Serializable]
	public class St02UpObj
	{
		public GameObject itemcloth;
		public GameObject boxopen;
		public GameObject itemlight;
		public GameObject lightwake;
		public GameObject lightsleep;
		public GameObject inputparts;
		public GameObject dooruse;
		public Animator doorbtn;
		public Animator lightpattern;
	}
	//StacCol
	[System.Serializable]
	public class St02ColObj
	{
		public GameObject btnusecol;
		public GameObject btns;
		public GameObject lightbefore;
		public GameObject lightafter;
	}
	//ObjTween
	[System.Serializable]
	public class St02TweenObj
	{
		public TweenAlpha cleardoor;
		public TweenAlpha beddirt;
	}
	//Obj管理
	[Header("St02変数")]
	[SerializeField]
	St02Obj st02;
	[SerializeField]
	St02UpObj st02up;
	[SerializeField]
	St02ColObj st02col;
	[SerializeField]
	St02TweenObj st02tween;

	private int clearcnt;
	private int lightcnt;
	private int boxcnt;
	private int btncnt;
	private bool islightuse;
	private bool isboxinput;

	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		UpscreenShow("Up_Text", "upscreen", false);
		TextShow("ステージ02セリフ", 0, true);
		AudioController.PlayMusic("bgm");
	}

	protected override void StageUpdate()
	{

	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);

		//各objのnameを入れる
		string obj3dname = string.Empty;
		string obj2dname = string.Empty;
		if (obj3d != null) { obj3dname = obj3d.name; }
		if (obj2d != null)
		{
			//背景のobj2dがnull参照になる場合がある
			obj2dname = obj2d.name; Debug.Log(obj2dname);
		}
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
	}

	/// <summary>
	/// ボタンが押された時に呼び出されるやつ
	/// </summary>
	public override void BackBtnAction()
	{
		base.BackBtnAction();

		// This check runs before the btncnt one. A lightcnt raised at btncnt 2 therefore plays the
		// light pattern only on the following back press.
		if (lightcnt == 1)
		{
			lightcnt++;
			UpscreenShow("Up_Scr01_Light", "upscreen", true);
			UpEventStop(true);
			st02up.lightpattern.enabled = true;
			st02up.lightpattern.Play("move");
		}
		if (btncnt == 1)
		{
			btncnt++;
			TextShow("ステージ02セリフ", 8, true);
		}
		else if (btncnt == 2)
		{
			btncnt++;
			TextShow("ステージ02セリフ", 14, true);
			lightcnt++;
		}

		// BoxInputAfter sets boxcnt to 1. Input stays stopped while IBoxAfter waits 0.5 seconds
		// and then shows the open box.
		if (boxcnt == 1)
		{
			boxcnt++;
			UpEventStop(true);
			StartCoroutine(IBoxAfter());
		}

		// DoorInputAfter sets clearcnt to 1. This closes the up-screen, hides the move tool, fades
		// the door and starts StageClear.
		if (clearcnt == 1)
		{
			clearcnt++;
			UpscreenClose(true);
			UpEventStop(true);
			ui.tool.move.obj.SetActive(false);
			st02tween.cleardoor.PlayForward();
			StartCoroutine(StageClear());
		}
	}

	private IEnumerator IBoxAfter()
	{
		yield return new WaitForSeconds(0.5f);
		st02up.boxopen.SetActive(true);
		UpEventStop(false);
	}
	public void LightAnimaEnd()
	{
		UpEventStop(false);
		TextShow("ステージ02セリフ", 16, true);
	}
	public void OnSt02Scr01Light()
	{
		if (!islightuse)
		{
			TextShow("ステージ02セリフ", 6, true);
		}
		else
		{
			TextShow("ステージ02セリフ", 8, true);
		}
	}

	public void OnItemCloth()
	{
		ItemGet("item_2_cloth", false, true);
		st02up.itemcloth.SetActive(false);
		UpscreenShow("item_2_cloth", "upscreen", false);
		TextShow("アイテムゲット時St02", 0, true);
	}

	/// <summary>
	/// While the dirt is active, having item_2_cloth_u wipes it with a tween, and DirtTweenFinished
	/// later hides the dirt. Once the dirt is gone, a tap shows the plate up-screen instead.
	/// </summary>
	public void OnUpBed_Dirt()
	{
		if (st02tween.beddirt.gameObject.activeSelf)
		{
			if (item.item_state.Contains("item_2_cloth_u"))
			{
				AudioController.Play("st_2_cloth");
				ItemUse("item_2_cloth");
				UpEventStop(true);
				st02tween.beddirt.PlayForward();
			}
			else
			{
				TextShow("共通セリフ", 16, true);
			}
		}
		else
		{
			UpscreenShow("Up_Scr00_Plate", "upscreen", true);
			TextShow("共通セリフ", 18, true);
		}
	}

	public void DirtTweenFinished()
	{
		UpEventStop(false);
		st02tween.beddirt.gameObject.SetActive(false);
	}

	public void OnItemDoorPlate()
	{
		ItemGet("item_2_door_plate", false, true);
		st02.itemdoorplate.SetActive(false);
		UpscreenShow("item_2_door_plate", "upscreen", false);
		TextShow("アイテムゲット時St02", 2, true);
	}

	/// <summary>
	/// Before the code has been entered, a tap opens the input screen. Afterwards each tap toggles
	/// the open box.
	/// </summary>
	public void OnUpCartBox()
	{
		if (!isboxinput)
		{
			UpscreenShow("St02_Box_Input", "upscreen", true);
		}
		else
		{
			st02up.boxopen.SetActive(!st02up.boxopen.activeSelf);
		}
	}

	public void BoxInputAfter()
	{
		isboxinput = true;
		TextShow("共通セリフ", 0, true);
		boxcnt++;
	}

	public void OnItemLight()
	{
		ItemGet("item_2_light_bulb", false, true);
		st02up.itemlight.SetActive(false);
		UpscreenShow("item_2_light_bulb", "upscreen", false);
		TextShow("アイテムゲット時St02", 4, true);
	}

	/// <summary>
	/// With the bulb, this lights the lamp and plays the door button animation, which
	/// DoorBtnAnimaEnd follows up. Once lit, a tap sets lightcnt to 1 so the next back press
	/// replays the light pattern.
	/// </summary>
	public void OnSleepLight()
	{
		if (!islightuse)
		{
			if (item.item_state.Contains("item_2_light_bulb_u"))
			{
				AudioController.Play("st_2_light");
				st02col.lightafter.SetActive(true);
				islightuse = true;
				ItemUse("item_2_light_bulb");
				st02up.lightsleep.SetActive(false);
				st02up.lightwake.SetActive(true);
				TextClose();
				UpEventStop(true);
				st02up.doorbtn.Play("move");
			}
			else
			{
				TextShow("ステージ02セリフ", 18, true);
			}
		}
		else
		{
			lightcnt = 1;
			TextShow("ステージ02セリフ", 14, true);
		}
	}

	public void DoorBtnAnimaEnd()
	{
		btncnt++;
		UpEventStop(false);
		ItemGet("item_2_door_btn", false, true);
		UpscreenShow("item_2_door_btn", "upscreen", false);
		TextShow("アイテムゲット時St02", 6, true);
	}

	/// <summary>
	/// Using the door button shows the input parts and swaps the single use collider for the button
	/// set.
	/// </summary>
	public void OnUpInputDoor()
	{
		if (item.item_state.Contains("item_2_door_btn_u"))
		{
			ItemUse("item_2_door_btn");
			st02up.inputparts.SetActive(true);
			st02up.dooruse.SetActive(true);
			st02col.btnusecol.SetActive(false);
			st02col.btns.SetActive(true);
			TextShow("ステージ02セリフ", 12, true);
		}
		else
		{
			TextShow("ステージ02セリフ", 10, true);
		}
	}

	/// <summary>
	/// Queues stage clear for the next back press.
	/// </summary>
	public void DoorInputAfter()
	{
		TextShow("共通セリフ", 0, true);
		clearcnt++;
	}
}
