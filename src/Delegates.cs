/*
 * Callback signatures for server selection, data-change notices, finished asset loads and head-URL
 * lookups.
 */
using System.Collections.Generic;

public delegate void ClickServerDelegate(ServerInfo info);

/// <summary>
/// IView.DataUpdate has this signature, so a view's method can be passed where this delegate is
/// expected.
/// </summary>
public delegate void DataUpdateHandler(object sender, int code);

public delegate void DataUpdateHandlerWithParam(object sender, int code, object param);

/// <summary>
/// Only Unity object types can be delivered here.
/// </summary>
public delegate void LoadAssetFinish<T>(T obj) where T : UnityEngine.Object;

public delegate void LoadHeadUrlFinish(Dictionary<ulong, string> obj);
