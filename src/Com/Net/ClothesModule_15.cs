/*
 * Builds outgoing messages numbered 1500 to 1526. Each static method appends its arguments to the
 * caller's MemoryStream through the NetUtils writers, then hands the stream and its fixed number
 * to NetUtils.Send. The class keeps no state, and the caller owns msdata and supplies it to every
 * call. Methods that take only msdata write nothing themselves, so whatever the stream already
 * holds goes out under that number. The order of the write calls fixes the field layout, so
 * reordering them changes what the receiver reads.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ClothesModule_15
{
	public static void Send_1500(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1500);
	}


	public static void Send_1501(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1501);
	}


	public static void Send_1502(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1502);
	}


	public static void Send_1503(MemoryStream msdata, uint clothe_id)
	{
		NetUtils.WriteUInt(msdata, clothe_id);
		NetUtils.Send(msdata, 1503);
	}


	public static void Send_1504(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1504);
	}


	/// <summary>
	/// The uint fight_model goes before the byte type, and the receiver must read them in that
	/// order.
	/// </summary>
	public static void Send_1505(MemoryStream msdata, uint fight_model, byte type)
	{
		NetUtils.WriteUInt(msdata, fight_model);
		NetUtils.WriteUByte(msdata, type);
		NetUtils.Send(msdata, 1505);
	}


	public static void Send_1506(MemoryStream msdata, string clothes_shop_info)
	{
		NetUtils.WriteString(msdata, clothes_shop_info);
		NetUtils.Send(msdata, 1506);
	}


	public static void Send_1507(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1507);
	}


	public static void Send_1508(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1508);
	}


	public static void Send_1509(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1509);
	}


	/// <summary>
	/// Same uint-then-byte shape as Send_1505, here clothes_id followed by currency_type.
	/// </summary>
	public static void Send_1510(MemoryStream msdata, uint clothes_id, byte currency_type)
	{
		NetUtils.WriteUInt(msdata, clothes_id);
		NetUtils.WriteUByte(msdata, currency_type);
		NetUtils.Send(msdata, 1510);
	}


	public static void Send_1511(MemoryStream msdata, uint box_id)
	{
		NetUtils.WriteUInt(msdata, box_id);
		NetUtils.Send(msdata, 1511);
	}


	/// <summary>
	/// recharge_type is signed, so it is written with WriteByte rather than the WriteUByte used for
	/// the unsigned byte fields in this class.
	/// </summary>
	public static void Send_1512(MemoryStream msdata, sbyte recharge_type)
	{
		NetUtils.WriteByte(msdata, recharge_type);
		NetUtils.Send(msdata, 1512);
	}


	/// <summary>
	/// Two uint fields, recharge_amount first and cur_amount second, are placed only by position,
	/// so swapping the arguments still compiles but swaps their meaning.
	/// </summary>
	public static void Send_1513(MemoryStream msdata, uint recharge_amount, uint cur_amount)
	{
		NetUtils.WriteUInt(msdata, recharge_amount);
		NetUtils.WriteUInt(msdata, cur_amount);
		NetUtils.Send(msdata, 1513);
	}


	public static void Send_1514(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1514);
	}


	/// <summary>
	/// The ulong id is written first and the string content after it.
	/// </summary>
	public static void Send_1515(MemoryStream msdata, ulong cs_pid, string cs_content)
	{
		NetUtils.WriteULong(msdata, cs_pid);
		NetUtils.WriteString(msdata, cs_content);
		NetUtils.Send(msdata, 1515);
	}


	public static void Send_1516(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1516);
	}


	public static void Send_1517(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1517);
	}


	public static void Send_1518(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1518);
	}


	/// <summary>
	/// Unlike Send_1505 and Send_1510, the byte field comes first here, ahead of the uint.
	/// </summary>
	public static void Send_1519(MemoryStream msdata, byte round, uint product_id)
	{
		NetUtils.WriteUByte(msdata, round);
		NetUtils.WriteUInt(msdata, product_id);
		NetUtils.Send(msdata, 1519);
	}


	public static void Send_1520(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1520);
	}


	/// <summary>
	/// The ushort parameter limits cs_num to the range 0 to 65535, and it is written with
	/// WriteUShort.
	/// </summary>
	public static void Send_1521(MemoryStream msdata, ushort cs_num)
	{
		NetUtils.WriteUShort(msdata, cs_num);
		NetUtils.Send(msdata, 1521);
	}


	public static void Send_1522(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1522);
	}


	public static void Send_1523(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1523);
	}


	public static void Send_1524(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1524);
	}


	public static void Send_1525(MemoryStream msdata, byte type)
	{
		NetUtils.WriteUByte(msdata, type);
		NetUtils.Send(msdata, 1525);
	}


	public static void Send_1526(MemoryStream msdata)
	{
		NetUtils.Send(msdata, 1526);
	}
}
}
