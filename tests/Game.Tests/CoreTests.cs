/*
 * Tests four shared static pieces: TimerHeap, EventDispatcher, XMLParser feeding TFlower rows, and
 * CommonUtils.GetValue. Timers fire only when Tick is called, so each timer test sleeps past the
 * due times first and then ticks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Com.Data;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TimersFireInDueOrderAndOneDeletedByAnEarlierHandlerNeverFires()
    {
        var calls = new List<string>();
        // The 10 ms handler captures this variable, so it deletes the id stored on the next line,
        // not the initial 0.
        uint late = 0;
        TimerHeap.AddTimer(30, 0, () => calls.Add("30"));
        TimerHeap.AddTimer(10, 0, () => { calls.Add("10"); TimerHeap.DelTimer(late); });
        late = TimerHeap.AddTimer(20, 0, () => calls.Add("20"));
        TimerHeap.AddTimer<int>(10, 0, n => calls.Add("10+" + n), 7);

        // After 60 ms all three delays are due. The second Tick adds nothing, because timers with
        // period 0 do not run again.
        Thread.Sleep(60);
        TimerHeap.Tick();
        TimerHeap.Tick();

        // The two 10 ms timers run in the order they were added. The 20 ms timer was deleted by
        // the first handler before its turn, and 30 runs last.
        Assert.Equal(new[] { "10", "10+7", "30" }, calls);
    }

    [Fact]
    public void RepeatingTimerRunsAgainUntilDeletedFromItsOwnHandler()
    {
        int count = 0;
        uint id = 0;
        // The id is assigned before any Tick, so the handler can delete its own timer on the
        // second run.
        id = TimerHeap.AddTimer(0, 5, () => { if (++count == 2) TimerHeap.DelTimer(id); });

        // Four ticks 15 ms apart would give four runs with a 5 ms period; a count of 2 proves the
        // in-handler delete stops it.
        for (int i = 0; i < 4; i++)
        {
            Thread.Sleep(15);
            TimerHeap.Tick();
        }

        Assert.Equal(2, count);
    }

    [Fact]
    public void TriggerReachesOnlyTheListenersOfItsArgumentTypes()
    {
        const string name = "CoreTests.Event";
        var calls = new List<string>();
        Action<ulong> onUlong = v => calls.Add("ulong " + v);
        EventDispatcher.AddEventListener(name, () => calls.Add("none"));
        EventDispatcher.AddEventListener<ulong>(name, onUlong);
        EventDispatcher.AddEventListener<bool, int>(name, (b, i) => calls.Add("pair " + b + " " + i));
        EventDispatcher.AddEventListener<object>(name, o => calls.Add("object " + o));

        // Listeners are picked by argument types: 7UL reaches only the ulong listener, "text" only
        // the object one, and the bare trigger only the parameterless one.
        EventDispatcher.TriggerEvent(name, 7UL);
        EventDispatcher.TriggerEvent(name, true, 3);
        EventDispatcher.TriggerEvent(name);
        EventDispatcher.TriggerEvent(name, "text");
        EventDispatcher.RemoveEventListener<ulong>(name, onUlong);
        // After removal, 8UL reaches no listener, so no "ulong 8" entry appears.
        EventDispatcher.TriggerEvent(name, 8UL);

        Assert.Equal(new[] { "ulong 7", "pair True 3", "none", "object text" }, calls);
    }

    [Fact]
    public void TableXmlLoadsIntoTDataRowsById()
    {
        // The rows are out of id order, include a comment and an entity, and one has an empty
        // phrase, which must read as 0.
        string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<flower>\n  <!-- levels -->\n"
            + "  <row><id>2</id><exp>100,249</exp><scale>1,1.5</scale><phrase>2</phrase><name>a &amp; b</name></row>\n"
            + "  <row><id>1</id><exp>0,99</exp><scale>1</scale><phrase></phrase></row>\n</flower>";

        var rows = new Dictionary<int, TFlower>();
        var props = typeof(TFlower).GetProperties();
        foreach (var item in XMLParser.LoadIntMap(XMLParser.LoadXML(xml), "flower"))
        {
            var row = new TFlower();
            row.SetData(props, item);
            rows.Add(item.Key, row);
        }

        // Keys keep document order, so 2 comes before 1.
        Assert.Equal(new[] { 2, 1 }, rows.Keys);
        Assert.Equal(2, rows[2].id);
        Assert.Equal(new List<uint> { 100, 249 }, rows[2].exp);
        Assert.Equal(new List<float> { 1f, 1.5f }, rows[2].scale);
        Assert.Equal(2u, rows[2].phrase);
        Assert.Equal("a & b", rows[2].name);
        Assert.Equal(0u, rows[1].phrase);
    }

    [Fact]
    public void GetValueConvertsSettingTextToThePropertyType()
    {
        // Surrounding spaces are ignored, and "1" reads as true for bool.
        Assert.Equal(30, CommonUtils.GetValue(" 30 ", typeof(int)));
        Assert.Equal(4000000000u, CommonUtils.GetValue("4000000000", typeof(uint)));
        Assert.Equal(0.25f, CommonUtils.GetValue("0.25", typeof(float)));
        Assert.Equal(true, CommonUtils.GetValue("1", typeof(bool)));
        Assert.Equal(false, CommonUtils.GetValue("false", typeof(bool)));
        Assert.Equal(ViewLayer.UIModel, CommonUtils.GetValue("UIModel", typeof(ViewLayer)));
        Assert.Equal(new List<int> { 1, -2, 3 }, CommonUtils.GetValue("1,-2,3", typeof(List<int>)));
        Assert.Equal(new List<uint> { 5, 6 }, CommonUtils.GetValue("5,6", typeof(List<uint>)));
        Assert.Equal(new List<float> { 0.5f, 2f }, CommonUtils.GetValue("0.5, 2", typeof(List<float>)));
        Assert.Equal(new List<string> { "a", "b" }, CommonUtils.GetValue("a,b", typeof(List<string>)));
        // Dictionaries are written as comma-separated key:value pairs.
        Assert.Equal(new Dictionary<int, int> { { 3, 2 }, { 8, 1 } }, CommonUtils.GetValue("3:2,8:1", typeof(Dictionary<int, int>)));
        // Text that does not fit gives null, so the setting keeps its old value.
        Assert.Null(CommonUtils.GetValue("abc", typeof(int)));
        Assert.Null(CommonUtils.GetValue("1,x", typeof(List<int>)));
    }
}
