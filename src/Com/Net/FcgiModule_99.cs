/*
 * Sends messages 9900 to 9911. Most methods write their scalar and string arguments through
 * NetUtils in parameter order, but some delegate serialization. PFile writes itself through its
 * instance Write method, PBanData lists go through PBanData.WriteLoop, and string lists go through
 * NetUtils.WriteLoopString. Every method finishes by passing msdata and its number to
 * NetUtils.Send, and the class holds no state.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class FcgiModule_99
{
	public static void Send_9900(MemoryStream msdata, string cs_account, string cs_md5key)
	{
		NetUtils.WriteString(msdata, cs_account);
		NetUtils.WriteString(msdata, cs_md5key);
		NetUtils.Send(msdata, 9900);
	}


	public static void Send_9901(MemoryStream msdata, string cs_shell_file)
	{
		NetUtils.WriteString(msdata, cs_shell_file);
		NetUtils.Send(msdata, 9901);
	}


	/// <summary>
	/// cs_file writes its own fields into msdata before the send, so the layout of this payload is
	/// decided by PFile.Write.
	/// </summary>
	public static void Send_9902(MemoryStream msdata, PFile cs_file)
	{
		cs_file.Write(msdata);
		NetUtils.Send(msdata, 9902);
	}


	public static void Send_9903(MemoryStream msdata, ulong cs_pid, string cs_account, string cs_old_md5key, string cs_new_md5key, string cs_server_name)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteString(msdata, cs_account);
		NetUtils.WriteString(msdata, cs_old_md5key);
		NetUtils.WriteString(msdata, cs_new_md5key);
		NetUtils.WriteString(msdata, cs_server_name);
		NetUtils.Send(msdata, 9903);
	}


	/// <summary>
	/// Two PBanData lists are written back to back, cs_roles before cs_imeis. Send_9905 keeps the
	/// same order but with plain string lists.
	/// </summary>
	public static void Send_9904(MemoryStream msdata, List<PBanData> cs_roles, List<PBanData> cs_imeis)
	{
		PBanData.WriteLoop(msdata, cs_roles);
		PBanData.WriteLoop(msdata, cs_imeis);
		NetUtils.Send(msdata, 9904);
	}


	public static void Send_9905(MemoryStream msdata, List<string> cs_roles, List<string> cs_imeis)
	{
		NetUtils.WriteLoopString(msdata, cs_roles);
		NetUtils.WriteLoopString(msdata, cs_imeis);
		NetUtils.Send(msdata, 9905);
	}


	public static void Send_9906(MemoryStream msdata, byte cs_type, string cs_content)
	{
		NetUtils.WriteUByte(msdata, cs_type);
		NetUtils.WriteString(msdata, cs_content);
		NetUtils.Send(msdata, 9906);
	}


	/// <summary>
	/// Nine fields. The old identity (a ulong role id and three strings) comes first, then the new
	/// identity in the same shape, then a byte level. The two groups mirror each other field for
	/// field.
	/// </summary>
	public static void Send_9907(MemoryStream msdata, ulong cs_role_id, string cs_uid, string cs_fnpid, string cs_server_id, ulong cs_new_role_id, string cs_new_uid, string cs_new_fnpid, string cs_new_server_id, byte cs_new_role_level)
	{
		NetUtils.WriteULong(msdata, cs_role_id);
		NetUtils.WriteString(msdata, cs_uid);
		NetUtils.WriteString(msdata, cs_fnpid);
		NetUtils.WriteString(msdata, cs_server_id);
		NetUtils.WriteULong(msdata, cs_new_role_id);
		NetUtils.WriteString(msdata, cs_new_uid);
		NetUtils.WriteString(msdata, cs_new_fnpid);
		NetUtils.WriteString(msdata, cs_new_server_id);
		NetUtils.WriteUByte(msdata, cs_new_role_level);
		NetUtils.Send(msdata, 9907);
	}


	/// <summary>
	/// cs_ballon is a signed int written with WriteInt, after the unsigned ulong id.
	/// </summary>
	public static void Send_9908(MemoryStream msdata, ulong cs_pid, int cs_ballon)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteInt(msdata, cs_ballon);
		NetUtils.Send(msdata, 9908);
	}


	public static void Send_9909(MemoryStream msdata, ulong cs_pid, string cs_gift_content)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteString(msdata, cs_gift_content);
		NetUtils.Send(msdata, 9909);
	}


	/// <summary>
	/// cs_result is signed and goes through WriteByte, not WriteUByte.
	/// </summary>
	public static void Send_9910(MemoryStream msdata, ulong cs_pid, sbyte cs_result)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteByte(msdata, cs_result);
		NetUtils.Send(msdata, 9910);
	}


	public static void Send_9911(MemoryStream msdata, string cs_request)
	{
		NetUtils.WriteString(msdata, cs_request);
		NetUtils.Send(msdata, 9911);
	}
}
}
