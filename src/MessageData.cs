/*
 * Holds one message record received from the network, exposing each field as a plain get/set
 * property with no validation. SetData copies all seven fields from a PMessageItem through the
 * setters and overwrites whatever was there before, so one instance can be refilled for each new
 * item.
 */
using UnityEngine;

public class MessageData{

    #region 属性

    /// <summary>
    /// 消息Id
    /// </summary>
    private ulong _mid;
    public ulong mid
    {
        get { return _mid; }
        set { _mid = value; }
    }

    /// <summary>
    /// 发送者Id
    /// </summary>
    private ulong _pid;
    public ulong pid
    {
        get { return _pid; }
        set { _pid = value; }
    }

    /// <summary>
    /// 发送者名称
    /// </summary>
    private string _name;
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// 发送者性别
    /// </summary>
    private uint _sex;
    public uint sex
    {
        get { return _sex; }
        set { _sex = value; }
    }

    /// <summary>
    /// 发送内容
    /// </summary>
    private string _content;
    public string content
    {
        get { return _content; }
        set { _content = value; }
    }

    /// <summary>
    /// 发送时间
    /// </summary>
    private uint _time;
    /// <summary>
    /// Holds the item's timestamp unchanged as a uint; SetData does no conversion or formatting.
    /// </summary>
    public uint time
    {
        get { return _time; }
        set { _time = value; }
    }

    /// <summary>
    /// 是否新消息
    /// </summary>
    private int _isNew;
    /// <summary>
    /// Kept as the int delivered by the message item; nothing here turns it into a boolean.
    /// </summary>
    public int isNew
    {
        get { return _isNew; }
        set { _isNew = value; }
    }
    #endregion

	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(Com.Net.PMessageItem item){
		mid = item.message_id;
		pid = item.sender_pid;
		name = item.sender_name;
		sex = item.sender_gender;
		content = item.content;
		time = item.timestamp;
		isNew = item.is_new;
	}
}
