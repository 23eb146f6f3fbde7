/*
 * Plays each stage from its build to its clear as a tap script. Each line of a script names a
 * method with an optional argument, or is "wait" with seconds. Play turns " | " into line breaks.
 * The last script of a stage is expected to return the name of the next scene. Checks in between
 * cover the text line shown after a wrong try, a sound's state, console output and a saved
 * PlayerPrefs key. The helpers at the end build repeated taps for dials, timed button presses and
 * art taps.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each stage played through the host's scene from its Start to its clear, as typed taps.</summary>
public class StageTests
{
    /// <summary>
    /// "BackBtnAction | wait 0.6" becomes "BackBtnAction\nwait 0.6", one tap per line.
    /// </summary>
    private static string Play(string taps) => Host.Play(new StringReader(taps.Replace(" | ", "\n")));

    private static string Text => (string)Host.Get("ui.text.text");

    [Fact]
    public void St01_BottleDresserBrushAndKeyOpenTheDoor()
    {
        Host.Build("St01");
        // The first script ends on a dresser tap that the stage answers with a text line, checked
        // before the clear.
        Play("BackBtnAction | OnItemCap | BackBtnAction | OnItemBottle | BackBtnAction | wait 0.6 | BackBtnAction"
            + " | ItemSelect item_1_bottle_1 | OnUpDresser");
        Assert.Equal("ステージ01セリフ 14", Text);
        // The trailing wait lets timed steps finish before Play returns the scene name.
        Assert.Equal("St02", Play("ItemSelect item_1_cap_1 | ItemSelect item_1_cap_1 | ItemSelect item_1_bottle_1 | OnUpItemBottleCap"
            + " | BackBtnAction | ItemSelect item_1_bottle_2 | OnUpDresser | wait 1.5 | BackBtnAction | OnItemBrush | BackBtnAction"
            + " | ItemSelect item_1_brush | OnSt01ShelfUp | wait 4 | BackBtnAction | ItemSelect item_1_key | OnUpDoor | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St02_ClothBoxBulbAndDoorCode()
    {
        Host.Build("St02");
        // The box dials get 2, 3 and 9 taps, the same code the lock tests use.
        Play("BackBtnAction | OnItemCloth | BackBtnAction | ItemSelect item_2_cloth | OnUpBed_Dirt | wait 1.2 | OnUpBed_Dirt"
            + " | OnItemDoorPlate | BackBtnAction | BackBtnAction | OnUpCartBox | BoxInputSt02 OnBtn 0 | BoxInputSt02 OnBtn 0"
            + " | BoxInputSt02 OnBtn 1 | BoxInputSt02 OnBtn 1 | BoxInputSt02 OnBtn 1" + Repeat(" | BoxInputSt02 OnBtn 2", 9)
            + " | BackBtnAction | wait 0.6 | OnItemLight | BackBtnAction | ItemSelect item_2_light_bulb | OnSleepLight | wait 0.6"
            + " | BackBtnAction | BackBtnAction | BackBtnAction | wait 0.6 | BackBtnAction | OnUpInputDoor");
        Assert.Equal("ステージ02セリフ 10", Text);
        // The door code 1, 4, 0, 2, 3 is tapped with 0.3 s after each press.
        Assert.Equal("St03", Play("ItemSelect item_2_door_btn | OnUpInputDoor | DoorInputSt02 OnBtn 1 | wait 0.3 | DoorInputSt02 OnBtn 4"
            + " | wait 0.3 | DoorInputSt02 OnBtn 0 | wait 0.3 | DoorInputSt02 OnBtn 2 | wait 0.3 | DoorInputSt02 OnBtn 3 | wait 0.3"
            + " | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St03_BroomShelfCodeAndKey()
    {
        Host.Build("St03");
        // The four heights get 2, 1, 3 and 2 taps.
        Play("BackBtnAction | OnBedUnder | BackBtnAction | ItemSelect item_3_broom | OnClockManDirt | wait 1.3 | OnScr00Shelf | wait 3.5"
            + " | BackBtnAction | OnScr00Shelf | BackBtnAction | OnScr02Shelf | InputSt03 OnBtn 0 | InputSt03 OnBtn 0 | InputSt03 OnBtn 1"
            + " | InputSt03 OnBtn 2 | InputSt03 OnBtn 2 | InputSt03 OnBtn 2 | InputSt03 OnBtn 3 | InputSt03 OnBtn 3 | BackBtnAction"
            + " | wait 0.6 | OnItemKey | BackBtnAction | BackBtnAction | ItemSelect item_3_broom | OnSt03Door");
        Assert.Equal("共通セリフ 2", Text);
        Assert.Equal("St04", Play("ItemSelect item_1_key | OnSt03Door | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St04_FountainCodeCrankAndKey()
    {
        Host.Build("St04");
        // The last press is 1 where the code needs 2, so the miss line shows; after 0.6 s the full
        // code is entered.
        Play("BackBtnAction | BackBtnAction | OnItemCrank | BackBtnAction | OnScr04Fountain" + Presses("InputSt04", 2, 1, 0, 2, 1, 0, 1));
        Assert.Equal("ステージ04セリフ 13", Text);
        Assert.Equal("St05", Play("wait 0.6" + Presses("InputSt04", 2, 1, 0, 2, 1, 0, 2) + " | BackBtnAction | wait 0.6"
            + " | ItemSelect item_4_crank | OnScr04UpFountainOpen | wait 5.2 | BackBtnAction | BackBtnAction | ItemSelect item_4_key"
            + " | OnSt04ClearDoor | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St05_DustNotesSofaCodeSandAndDoorCode()
    {
        Host.Build("St05");
        Play("BackBtnAction | OnDustBoxSt05 | BackBtnAction | BackBtnAction | ItemSelect item_5_vacuum_garbage | OnDustBoxSt05"
            + " | BackBtnAction | OnItemNote1 | OnUpItemNote1 | BackBtnAction | OnItemCussion | BackBtnAction | OnUpSofa");
        Assert.Equal("ステージ05セリフ 10", Text);
        // The sofa dials take 4, 5, 7, 6, 3, 1, 2 taps, then the scoop is used twice on garden
        // spot 2.
        Play("ItemSelect item_5_cushion | OnUpSofa | BackBtnAction | OnUpSofa" + Dials("SofaInputSt05", 4, 5, 7, 6, 3, 1, 2)
            + " | BackBtnAction | wait 1 | OnItemScoop | BackBtnAction | ItemSelect item_5_scoop | OnGardenSand 2 | OnGardenSand 2");
        // Console output is captured to find the printed sound line, and the old writer is
        // restored before the assert so a failure still prints normally.
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        Play("OnItemService");
        System.Console.SetOut(console);
        Assert.Contains("sound: upscreen", output.ToString());
        Assert.Equal("St06", Play("BackBtnAction | OnItemWrench | BackBtnAction | ItemSelect item_5_wrench | OnDoorUp | wait 1.6 | OnDoorUp"
            + Dials("DoorInputSt05", 0, 1, 2, 3) + " | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St06_ArtOrderPhotoAndCode()
    {
        Host.Build("St06");
        // The art order ends on 3 where 2 is needed, so the stage shows its miss line; the second
        // try ends on 2.
        Play("BackBtnAction | OnScr06Photo" + Arts(2, 4, 1, 0, 3, 3));
        Assert.Equal("ステージ06セリフ 15", Text);
        Assert.Equal("St07", Play("wait 0.6 | BackBtnAction | OnScr06Photo" + Arts(2, 4, 1, 0, 3, 2) + " | wait 3.2 | BackBtnAction"
            + " | OnUpItemArt | BackBtnAction" + Presses("InputSt06", 4, 0, 5, 6, 2) + " | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St07_BoardShelfCodePhoneBoxEraserAndDoorCode()
    {
        Host.Build("St07");
        Play("BackBtnAction | OnItemCuttingBoard | BackBtnAction | OnItemScissors | BackBtnAction | UpscreenShow Up_Scr03_Sink | OnUpSink");
        // The water sound starts at the sink tap and must be stopped by the time the door is
        // shown.
        Assert.True(AudioController.IsPlaying("st_7_water"));
        Play("ItemSelect item_7_cutting_board_1 | OnUpSink | wait 1.3 | BackBtnAction | BackBtnAction | OnKitchenShelf"
            + Dials("ShelfInputSt07", 4, 4, 7) + " | BackBtnAction | wait 0.6 | OnShelfCat | BackBtnAction | BackBtnAction"
            + " | ItemSelect item_7_coin | OnUpPhone | BackBtnAction | BackBtnAction | BackBtnAction | OnItemMemo | BackBtnAction"
            + " | ItemSelect item_7_scissors | OnScr05Box | OnScr05Box | OnItemErase | BackBtnAction | OnUpDoor");
        Assert.False(AudioController.IsPlaying("st_7_water"));
        Assert.Equal("ステージ07セリフ 30", Text);
        Assert.Equal("St08", Play("ItemSelect item_7_erase | OnUpDoor | wait 1.1 | OnUpDoor" + Dials("DoorInputSt07", 4, 4, 6, 0, 2, 8, 2)
            + " | BackBtnAction | wait 1.5"));
    }

    [Fact]
    public void St08_PaintingsKitchenRangeHomeworkAndLastDoor()
    {
        Host.Build("St08");
        // OnSt08Art takes the painting index as its argument, tapped 1, 2, 2 and 1 times for
        // paintings 0 to 3.
        Play("BackBtnAction | OnSt08Art 0 | OnSt08Art 1 | OnSt08Art 1 | OnSt08Art 2 | OnSt08Art 2 | OnSt08Art 3 | BackBtnAction"
            + " | BackBtnAction | LocationEvent 3 | BackBtnAction | OnItemKeyA | BackBtnAction | ItemSelect item_8_key_a | OnKitchenShelf"
            + " | OnKitchenShelf | OnItemGlove | BackBtnAction | OnKitchenShelf | OnItemPenCase | BackBtnAction | OnUpRange"
            + Presses("InputSt08", 8, 3, 6, 1, 1));
        Assert.Equal("ステージ08セリフ 37", Text);
        Assert.Equal("Ending", Play("wait 0.6" + Presses("InputSt08", 8, 3, 6, 1, 8) + " | BackBtnAction | wait 0.6"
            + " | ItemSelect item_8_gloves | OnItemCuisine | BackBtnAction | ItemSelect item_8_cuisine | OnUpTable | OnItemKeyB"
            + " | BackBtnAction | ItemSelect item_8_key_b | OnUpBedSideTable | OnUpBedSideTable | OnItemHomeWork | BackBtnAction"
            + " | ItemSelect item_8_homework | ItemSelect item_8_homework | ItemSelect item_8_pencil_case | OnPenandHomeWork"
            + " | BackBtnAction | ItemSelect item_8_homework | OnLastDoor | BackBtnAction | wait 1.5"));
        // Clearing the last stage leaves a PlayerPrefs key named after it.
        Assert.True(PlayerPrefs.HasKey("St08"));
    }

    [Fact]
    public void St09_DialsLockOn381()
    {
        Host.Build("St09");
        // After only two of three dials, the colliders must still be enabled.
        Play(Dials("InputSt09", 3, 8));
        var dials = Object.FindObjectOfType<InputSt09>().btns;
        Assert.True(dials[0].GetComponent<Collider>().enabled);
        // Zero taps on dials 0 and 1 and one on dial 2 complete 3, 8, 1, and every dial collider
        // is then disabled.
        Play(Dials("InputSt09", 0, 0, 1));
        Assert.All(dials, dial => Assert.False(dial.GetComponent<Collider>().enabled));
    }

    /// <summary>
    /// Joins the same tap the given number of times; zero times gives an empty string.
    /// </summary>
    private static string Repeat(string tap, int times) => string.Concat(System.Linq.Enumerable.Repeat(tap, times));

    /// <summary>Turns dial i answer[i] times.</summary>
    private static string Dials(string type, params int[] answer)
    {
        // Each tap segment starts with " | ", so it joins onto a tap already in the script.
        string taps = "";
        // Zero turns for a dial add nothing; Dials("X", 2, 1) gives " | X OnBtn 0 | X OnBtn 0 | X
        // OnBtn 1".
        for (int i = 0; i < answer.Length; i++) taps += Repeat(" | " + type + " OnBtn " + i, answer[i]);
        return taps;
    }

    /// <summary>Presses the buttons in order, letting each flash end.</summary>
    private static string Presses(string type, params int[] buttons)
    {
        string taps = "";
        // The 0.2 s wait after each press gives the press time to finish before the next one.
        foreach (int button in buttons) taps += " | " + type + " OnBtn " + button + " | wait 0.2";
        return taps;
    }

    private static string Arts(params int[] arts)
    {
        string taps = "";
        // Each art tap is followed by 0.6 s, as in " | OnArt 2 | wait 0.6".
        foreach (int art in arts) taps += " | OnArt " + art + " | wait 0.6";
        return taps;
    }
}
