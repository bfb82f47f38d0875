/*
 * Turns a server-list entry into a button that shows the server name in green when selected and
 * white otherwise, and passes the entry's server info to a click subscriber.
 */
using UnityEngine;

public class ServerInfoItem : ItemView
{
	private Button btn;

	private ServerInfo info;

	public ClickServerDelegate onClick;

	public ServerInfoItem(Transform parent, GameObject go)
	{
		transform = go.transform;
		transform.parent = parent;
		FillNameData(transform);
		btn = go.GetComponent<Button>();
		((UIWidgetContainer)btn).onClick = OnClickBtn;
	}

	public void SetData(ServerInfo info, bool isSelect)
	{
		this.info = info;
		btn.label.text = ((!isSelect) ? ColorUtils.GetColorStr(info.serverName, "[ffffff]") : ColorUtils.GetColorStr(info.serverName, "[89f64f]"));
	}

	/// <summary>
	/// SetData must run first, since this reads info.
	/// </summary>
	public void CheckSelect(int selectType)
	{
		btn.label.text = ((info.serverType != selectType) ? ColorUtils.GetColorStr(info.serverName, "[ffffff]") : ColorUtils.GetColorStr(info.serverName, "[89f64f]"));
	}

	private void OnClickBtn(GameObject go)
	{
		// Clicks that arrive before a handler is assigned are dropped.
		if (onClick != null)
		{
			onClick(info);
		}
	}
}
