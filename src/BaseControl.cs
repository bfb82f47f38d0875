/*
 * Base for network controllers that are singletons. The constructor calls the virtual NetListener,
 * and a subclass that calls InitCmdAttributes there binds each of its ListenCmd-tagged methods to
 * the command number in the attribute through NetManager.
 */
using Com.Net;
using System;
using System.Reflection;
using DORVOZA.Common;

public class BaseControl<T> : Singleton<T> where T : new()
{
	protected BaseControl()
	{
		// Because this virtual call runs inside the base constructor, an override runs before the
		// subclass's own constructor body and field setup.
		NetListener();
	}
	
	protected virtual void NetListener()
	{
		
	}
					
	/// 自动添加消息监听函数(通过特性)
	protected void InitCmdAttributes()
	{
		// Only non-public instance methods are scanned, so a public or static method with the
		// attribute is never registered.
		BindingFlags eBindFlags = BindingFlags.Instance | BindingFlags.NonPublic;
		MethodInfo[] arrcMethodInfo = this.GetType().GetMethods(eBindFlags);
		
		for (int i = 0; i < arrcMethodInfo.Length; ++i)
		{
			MethodInfo cMethodInfo = arrcMethodInfo[i];
			if (!cMethodInfo.IsDefined(typeof(ListenCmdAttribute), false))
			{
				continue;
			}
			
			object[] arrObjAtts = cMethodInfo.GetCustomAttributes(typeof(ListenCmdAttribute), false);
			// When an attribute is present, the first one found supplies the command number.
			int nCmd = (arrObjAtts[0] as ListenCmdAttribute).Cmd;
			
			// The delegate is bound to this instance. CreateDelegate throws if the method's
			// signature does not match NetDataCallback.
			NetDataCallback eCallBack = (NetDataCallback)Delegate.CreateDelegate(typeof(NetDataCallback), this, cMethodInfo) as NetDataCallback;
			
			NetManager.Instance.AddCmd(nCmd, eCallBack);
		}
	}	
}
