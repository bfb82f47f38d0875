/*
 * Static front to one shared CmdEventController, so every caller registers and triggers commands
 * on the same tables. Handlers added with AddCmdListenerOnce are dropped after their first
 * trigger.
 */
using System;

public class CmdEventDispatcher
{
    private static CmdEventController m_eventController = new CmdEventController();

    #region Cmd

    public static void AddCmdListener(int cmd, System.Action handler)
    {
        m_eventController.AddCmdEventListener(cmd, handler, false);
    }

    public static void RemoveCmdListener(int cmd, System.Action handler)
    {
        m_eventController.RemoveCmdEventListener(cmd, handler);
    }

    public static void AddCmdListenerOnce(int cmd, System.Action handler)
    {
        m_eventController.AddCmdEventListener(cmd, handler, true);
    }

    public static void TriggerCmd(int cmd)
    {
        m_eventController.TriggerCmd(cmd);
    }

    #endregion Cmd
}
