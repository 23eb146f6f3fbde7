/*
 * Checks the base GameManager on a freshly built first stage: one selected item at a time, stacked
 * close-ups with back and close, and the play-count request a stage start sends. State is read
 * back through Host.Get by dotted path, not through manager members. The send test points Host.Url
 * at a local listener and resets it to empty in a finally block, so later builds run with an empty
 * Url.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The rules of the base GameManager that every stage rests on, and its analytics sends.</summary>
public class GameManagerTests
{
    private static GameManager Open()
    {
        Host.Build("St01");
        Host.Manager.BackBtnAction();
        return Host.Manager;
    }

    /// <summary>
    /// A trailing "_u" on a name marks the selected item, as the first test asserts.
    /// </summary>
    private static List<string> Items => (List<string>)Host.Get("item.item_state");

    private static string NowUp => (string)Host.Get("up_screen.now_up");

    [Fact]
    public void Items_SelectOneAtATime_SelectedAgainOpensItsCloseUp_UseSelectedOrNot()
    {
        GameManager manager = Open();
        manager.ItemGet("item_1_key");
        manager.ItemGet("item_1_brush", false, true);
        // Selecting one item drops the mark from the other, and selecting the marked item again
        // opens its close-up in NowUp.
        manager.ItemSelect("item_1_key");
        Assert.Equal(new[] { "item_1_key_u", "item_1_brush" }, Items);
        manager.ItemSelect("item_1_brush");
        Assert.Equal(new[] { "item_1_key", "item_1_brush_u" }, Items);
        Assert.Equal("", NowUp);
        manager.ItemSelect("item_1_brush");
        Assert.Equal("item_1_brush", NowUp);
        // Use removes an item whether or not it carries the mark.
        manager.ItemUse("item_1_brush");
        manager.ItemUse("item_1_key");
        Assert.Empty(Items);
    }

    [Fact]
    public void CloseUps_StackAndBackGoesToTheOneUnder_CloseShutsThemAll()
    {
        GameManager manager = Open();
        manager.UpscreenShow("Up_Scr00_Shelf");
        manager.TextShow("共通セリフ", 4);
        Assert.Equal("共通セリフ 4", Host.Get("ui.text.text"));
        manager.OnUpCommonScr00DresserTop();
        Assert.Equal("Up_Scr00_DresserTop", NowUp);
        // Back pops one close-up back to the shelf; the text window closes but the blocker stays
        // while a close-up is still up.
        manager.BackBtnAction();
        Assert.Equal("Up_Scr00_Shelf", NowUp);
        Assert.False((bool)Host.Get("ui.textwindow.activeSelf"));
        Assert.True((bool)Host.Get("screen.blocker.activeSelf"));
        manager.BackBtnAction();
        manager.BackBtnAction();
        Assert.Equal("", NowUp);
        Assert.False((bool)Host.Get("up_screen.isUp"));
        Assert.False((bool)Host.Get("screen.blocker.activeSelf"));
        manager.UpscreenShow("Up_Scr00_Shelf");
        manager.UpscreenShow("item_1_key");
        // Close with true drops the item close-up and the shelf under it in one call.
        manager.UpscreenClose(true);
        Assert.Equal("", NowUp);
    }

    [Fact]
    public void StageStartSendsItsPlayCount_AndNothingWhenSendingIsOff()
    {
        // Binding port 0 lets the OS pick a free port; the TcpListener is stopped so the
        // HttpListener can take that port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        var received = new ConcurrentQueue<string>();
        // Records each request's query string and answers with the body "1"; the loop ends only
        // when Stop makes GetContext throw.
        Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                received.Enqueue(context.Request.Url.Query);
                context.Response.Close(new byte[] { (byte)'1' }, false);
            }
        });
        Host.Url = url;
        try
        {
            Host.Build("St01");
            Assert.Equal(new[] { "?mode=play&key=St01&count=1" }, received);
            // With false nothing may be sent; the short wait gives a stray request time to arrive
            // before the count is checked.
            AppliDataTransmission.DataTransmission(DataType.ステージ別プレイカウント, false);
            Host.Wait(0.1f);
            Assert.Single(received);
        }
        finally
        {
            Host.Url = "";
            listener.Stop();
        }
    }
}
