/*
 * Gathers the string names under which game events are raised and listened for, so senders and
 * receivers share one spelling. Listeners match on the string value, not on the field name.
 */
using UnityEngine;

public static class GameEvent
{
    #region 事件
    /// <summary>
    /// The fields are static but not readonly, so any code may reassign one at runtime; listeners
    /// keyed on the old value then stop matching.
    /// </summary>
    public static string Myself_SpeedUp = "Myself_SpeedUp";
    public static string Myself_InitedBody = "Myself_InitedBody";
    public static string Snake_CanMove = "Snake_CanMove";
    /// <summary>
    /// The value drops the UI_ prefix of the field name, so code that writes the literal must use
    /// "Open_LoginView".
    /// </summary>
    public static string UI_Open_LoginView = "Open_LoginView";
    public static string UI_Gm_UseGm = "UI_Gm_UseGm";
    public static string UI_Gm_SelectGm = "UI_Gm_SelectGm";
    public static string UI_OpenFullUI = "UI_OpenFullUI";
    public static string Sound_UpdatePitch = "Sound_UpdatePitch";
    public static string Scene_Enter = "Scene_Enter";
    public static string Scene_Leave = "Scene_Leave";
    public static string Update_Follow = "Update_Follow";
    public static string Myself_Leave_Scene = "Myself_Leave_Scene";
    public static string Exit_Watch = "Exit_Watch";
    public static string Enter_Friend_Room = "Enter_Friend_Room";
    public static string Update_Theme = "Update_Theme";
    public static string BigLight_Eaten = "BigLight_Eaten";
    public static string Return_LoginView = "Return_LoginView";
    public static string Receive_New_Stamp = "Receive_New_Stamp";
    public static string Switch_User_Complete = "Switch_User_Complete";
    public static string Team_Point_Info = "Team_Point_Info";
    public static string Update_Like = "Update_Like";
    public static string UI_ClickEmptyClose = "UI_ClickEmptyClose";
    public static string Receive_VIP_Name = "Receive_VIP_Name";
    public static string Report_Player = "Report_Player";
    public static string ChatPm_AutoPlayVoice = "ChatPm_AutoPlayVoice";
    public static string ChatPm_PlayVoiceEnd = "ChatPm_PlayVoiceEnd";
    public static string DragOut_Event = "DragOut_Event";
    public static string Enter_Team_Room = "Enter_Team_Room";
    public static string Hide_Fx_View = "Hide_Fx_View";
    /// <summary>
    /// 玩家进充值房间
    /// </summary>
    public static string Enter_Recharge_Room = "Enter_Recharge_Room";
    /// <summary>
    /// 当收到心跳回复
    /// </summary>
    public static string ReceHeartbeat = "ReceHeartbeat";
    #endregion
    #region 设置

    /// <summary>
    /// The value has no underscore, unlike the field name.
    /// </summary>
    public static string Setting_Change = "SettingChange";
    #endregion

}
