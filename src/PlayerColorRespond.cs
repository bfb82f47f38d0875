/// <summary>
/// Argument of the BatchGetPlayerColorResult delegate: the 1326 reply with the players' name colours.
/// </summary>
public class PlayerColorRespond : Com.Net.BatchGetNameColorMsg_1326
{
}
