/*
 * Base for list entries inside a view. It holds one root transform, indexes its descendants by
 * name and offers the same lookup helpers as BaseView. It also has setters for position and
 * visibility. A subclass either sets transform and calls FillNameData itself, or calls Init with
 * an existing transform, before using FindTransform or FindComponent.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
/// <summary>
/// Item子项
/// </summary>
public class ItemView
{
	/// <summary>
	/// Null until a subclass constructor or Init assigns it. SetLocalPos and SetPos assume it is
	/// set.
	/// </summary>
	public Transform transform;
   protected Dictionary<string, Transform> m_name2transform = new Dictionary<string, Transform>();
   protected void FillNameData(Transform rootTransform)
   {
      for (int i = 0; i < rootTransform.childCount; i++)
      {
          Transform childTransform = rootTransform.GetChild(i);
          string name = childTransform.name;
          // The first node visited keeps a repeated name, as in BaseView's index.
          if (!m_name2transform.ContainsKey(name))
          {
              m_name2transform.Add(name, childTransform);
          }
          FillNameData(childTransform);
      }
   }
	 protected Transform FindTransform(string transformName)
    {
        if (m_name2transform.ContainsKey(transformName))
        {
            return m_name2transform[transformName];
        }
        else
        {
            OutLog.Error(this, "cannot find " + transformName);
            return null;
        }
    }
    
    protected V FindComponent<V>(string name) where V : Component
    {
        Transform trans = FindTransform(name);
        if (trans == null)
            return default(V);
        return trans.GetComponent<V>();
    }
    protected V FindComponentInChildren<V>(string name) where V : Component
    {
        Transform trans = FindTransform(name);
        if (trans == null)
            return default(V);
        // The search includes inactive objects and the root node itself.
        V[] vs = trans.GetComponentsInChildren<V>(true);
        if (vs.Length == 0)
            return default(V);
        return vs[0];

    }
  
    public void SetName(ulong pid, UILabel lblName, int outlineDis = 1)
    {
        Singleton<PersonCenterModule>.Instance.SetVIPName(pid, lblName, outlineDis);
    }

    public void SetLocalPos(float x, float y)
    {
        // Only x and y change, and the current z is kept.
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }

    public void SetPos(float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
    }

    public void SetActive(bool active)
    {
        // A call before the transform is assigned does nothing.
        if (transform == null) return;
        transform.gameObject.SetActive(active);
    }

    public virtual void Init(Transform rootTransform)
    {
        transform = rootTransform;
        // Entries already in the index are kept, so calling Init again with another root only adds
        // names not yet present.
        FillNameData(rootTransform);
    }
}
