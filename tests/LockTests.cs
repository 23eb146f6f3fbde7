/*
 * Builds a stage, finds a lock component by its type name, and counts how often its okevent fires
 * while taps run as one-line Host.Play scripts. The private fields okevent, btns, btncols and
 * highobj are read by reflection. Dial locks must wrap and open once. Sequence locks must show a
 * miss line on a wrong entry, lock briefly, re-enable, then open once. A last test pins down
 * ListEqual.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>The code locks in their stages' scenes, tapped as the host taps them.</summary>
public class LockTests
{
    /// <summary>
    /// Reads public and private instance fields; a wrong name makes GetField return null and the
    /// test fails with an exception.
    /// </summary>
    private static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    /// <summary>Builds the stage and counts the firings of the lock's okevent.</summary>
    private static Func<int> Open(string scene, string type, out Component input)
    {
        Host.Build(scene);
        // The type is looked up by name in the assembly that holds GameManager, and the first live
        // instance of it is used.
        input = (Component)UnityEngine.Object.FindObjectOfType(typeof(GameManager).Assembly.GetType(type));
        int fired = 0;
        ((UnityEvent)Field(input, "okevent")).AddListener(() => fired++);
        // The closure reads the counter at call time, so each call gives the firings so far.
        return () => fired;
    }

    private static void Tap(string type, int button, int times = 1)
    {
        // Each tap is its own script with a 0.3 s wait, so one press finishes before the next
        // starts.
        for (int i = 0; i < times; i++) Host.Play(new StringReader(type + " OnBtn " + button + "\nwait 0.3"));
    }

    /// <summary>
    /// Locked means every button collider is disabled.
    /// </summary>
    private static void AssertLocked(Component input) => Assert.All((List<Collider>)Field(input, "btncols"), c => Assert.False(c.enabled));

    [Theory]
    [InlineData("St02", "BoxInputSt02", new[] { 2, 3, 9 })]
    [InlineData("St05", "SofaInputSt05", new[] { 4, 5, 7, 6, 3, 1, 2 })]
    [InlineData("St05", "DoorInputSt05", new[] { 0, 1, 2, 3 })]
    [InlineData("St07", "ShelfInputSt07", new[] { 4, 4, 7 })]
    [InlineData("St07", "DoorInputSt07", new[] { 4, 4, 6, 0, 2, 8, 2 })]
    public void DialLocks_WrapAfterTheirLastSpriteAndOpenOnce(string scene, string type, int[] code)
    {
        Func<int> fired = Open(scene, type, out Component input);
        var dial = (SpriteController)((IList)Field(input, "btns"))[0];
        // Tapping the first dial once per sprite brings it back to its first sprite; with 10
        // sprites, 10 taps land on index 0.
        Tap(type, 0, dial.sprite.Count);
        Assert.Same(dial.sprite[0], dial.GetComponent<SpriteRenderer>().sprite);
        // Dial i turns code[i] times from its start; for the St02 box that is 2, 3 and 9 taps.
        for (int i = 0; i < code.Length; i++) Tap(type, i, code[i]);
        Assert.Equal(1, fired());
        AssertLocked(input);
        // Taps after opening must not fire okevent again.
        Tap(type, 0, dial.sprite.Count);
        Assert.Equal(1, fired());
    }

    [Fact]
    public void InputSt03_HeightsWrapAndTheCodeOpensOnce()
    {
        Func<int> fired = Open("St03", "InputSt03", out Component input);
        Transform first = ((List<Transform>)Field(input, "highobj"))[0];
        // Four taps wrap the first height back to a local y of -0.599.
        Tap("InputSt03", 0, 4);
        Assert.Equal(-0.599f, first.localPosition.y);
        int[] code = { 2, 1, 3, 2 };
        for (int i = 0; i < code.Length; i++) Tap("InputSt03", i, code[i]);
        Assert.Equal(1, fired());
        AssertLocked(input);
        Tap("InputSt03", 0, 4);
        Assert.Equal(1, fired());
    }

    [Theory]
    [InlineData("St02", "DoorInputSt02", new[] { 1, 4, 0, 2, 3 }, "ステージ02セリフ 20")]
    [InlineData("St04", "InputSt04", new[] { 2, 1, 0, 2, 1, 0, 2 }, "ステージ04セリフ 13")]
    [InlineData("St06", "InputSt06", new[] { 4, 0, 5, 6, 2 }, "ステージ06セリフ 17")]
    [InlineData("St08", "InputSt08", new[] { 8, 3, 6, 1, 8 }, "ステージ08セリフ 37")]
    public void SequenceLocks_StartOverAfterAWrongEntryAndOpenOnce(string scene, string type, int[] code, string miss)
    {
        Func<int> fired = Open(scene, type, out Component input);
        // Entering the code backwards is a wrong entry, e.g. 3, 2, 0, 4, 1 for the St02 door.
        for (int i = code.Length - 1; i >= 0; i--) Tap(type, code[i]);
        Assert.Equal(miss, Host.Get("ui.text.text"));
        Assert.Equal(0, fired());
        AssertLocked(input);
        // After 0.6 s the buttons must be enabled again so the right code can be entered.
        Host.Wait(0.6f);
        Assert.All((List<Collider>)Field(input, "btncols"), c => Assert.True(c.enabled));
        foreach (int button in code) Tap(type, button);
        Assert.Equal(1, fired());
        AssertLocked(input);
    }

    [Fact]
    public void ListEqual_NeedsTheSameCountItemsAndOrder()
    {
        // Equal only with the same count and the same items in the same order; shorter, longer and
        // reordered lists all fail, whether called as an extension or as a static method.
        var code = new List<int> { 2, 3, 9 };
        Assert.True(code.ListEqual(new List<int> { 2, 3, 9 }));
        Assert.False(code.ListEqual(new List<int> { 2, 3 }));
        Assert.False(MyExtention.ListEqual(code, new List<int> { 2, 3, 9, 0 }));
        Assert.False(code.ListEqual(new List<int> { 9, 3, 2 }));
    }
}
