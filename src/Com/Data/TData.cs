/*
 * Base class for every table row type. GetDataMap finds the row type's fileName through reflection
 * and has TDataController parse the matching XML into a map keyed by id. SetData copies one parsed
 * row into an instance's properties. A missing fileName field or a failed parse yields an empty
 * map, so callers never receive null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Com.Data
{
    public class TData
    {
        private int _id;
        private string _name;
        private string _desc;

        public int id
        {
            get => _id;
            protected set => _id = value;
        }

        public string name
        {
            get => _name;
            set => _name = value;
        }

        public string desc
        {
            get => _desc;
            set => _desc = value;
        }

        protected static Dictionary<int, T> GetDataMap<T>() where T : TData, new()
        {
            Type type = typeof(T);
            // GetField without binding flags sees only public fields declared on T itself, so each
            // row type needs its own public static fileName.
            FieldInfo field = type.GetField("fileName");
            if (field != null)
            {
                var fileName = field.GetValue(null) as string;
                fileName = "AssetBundle/Data/xml/" + fileName;
                // The name is prefixed with the XML folder, so fileName holds only the bare name,
                // such as "broadcast".
                Dictionary<int, T> map = TDataController.Instance.FormatXmlData<T>(fileName);
                if (map == null)
                {
                    OutLog.Error(null, "can't find xml:" + fileName);
                    return new Dictionary<int, T>();
                }
                else
                {
                    return map;
                }
            }

            return new Dictionary<int, T>();
        }

        public virtual void SetData(PropertyInfo[] props, KeyValuePair<int, Dictionary<string, string>> item)
        {
            // The "id" property always takes the row's dictionary key. Every other property is set
            // only when the row has an attribute of the same name, converted by
            // CommonUtils.GetValue to the property type, so absent columns keep their defaults.
            foreach (PropertyInfo prop in props)
            {
                if (prop.Name == "id")
                {
                    prop.SetValue(this, item.Key, null);
                }
                else
                {
                    if (item.Value.ContainsKey(prop.Name))
                    {
                        var p1 = CommonUtils.GetValue(item.Value[prop.Name], prop.PropertyType);
                        prop.SetValue(this, p1, null);
                    }
                }
            }
        }
    }
}
