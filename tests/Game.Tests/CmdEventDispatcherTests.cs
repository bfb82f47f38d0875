/*
 * Checks the static CmdEventDispatcher: on each trigger, persistent listeners run before once
 * listeners, and each once listener runs a single time.
 */
using System.Collections.Generic;
using Xunit;

public class CmdEventDispatcherTests
{
    [Fact]
    public void PersistentListenersRunEveryTimeAndOnceListenersOnlyOnceAfterThem()
    {
        var calls = new List<string>();
        System.Action always = () => calls.Add("always");
        // This is added first, yet "once" is expected after "always", so the order of adding does
        // not set the order of running.
        CmdEventDispatcher.AddCmdListenerOnce(990001, () => calls.Add("once"));
        CmdEventDispatcher.AddCmdListener(990001, always);

        CmdEventDispatcher.TriggerCmd(990001);
        CmdEventDispatcher.TriggerCmd(990001);
        CmdEventDispatcher.RemoveCmdListener(990001, always);
        // No listener is left, so this trigger adds nothing.
        CmdEventDispatcher.TriggerCmd(990001);

        Assert.Equal(new[] { "always", "once", "always" }, calls);
    }

    [Fact]
    public void AOnceListenerAddedByAOnceListenerRunsOnTheNextTrigger()
    {
        var calls = new List<string>();
        CmdEventDispatcher.AddCmdListenerOnce(990002, () =>
        {
            calls.Add("first");
            // Registered during a trigger, it runs on the next trigger only.
            CmdEventDispatcher.AddCmdListenerOnce(990002, () => calls.Add("second"));
        });

        CmdEventDispatcher.TriggerCmd(990002);
        CmdEventDispatcher.TriggerCmd(990002);
        CmdEventDispatcher.TriggerCmd(990002);

        Assert.Equal(new[] { "first", "second" }, calls);
    }
}
