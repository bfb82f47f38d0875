/*
 * Declares an attribute that carries one integer command code, and a UIEvent class holding string
 * keys for opening and closing full-screen UI.
 */
using System;
using Com.Data;

public class ListenCmdAttribute : Attribute
{
    private int cmd;
    public int Cmd { get { return cmd; } }
    public ListenCmdAttribute(int cmd)
    {
        this.cmd = cmd;
    }
}
#region 原生事件

public class UIEvent
{
    public static string OpenFullUI = "UIEvent.OpenFullUI";
    public static string CloseFullUI = "UIEvent.CloseFullUI";
}

#endregion
