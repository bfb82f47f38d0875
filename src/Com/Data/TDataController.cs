/*
 * Loads config text at startup and turns it into typed objects. InitData first caches each
 * TextAsset in the bundle under its bare file name, then builds the system switch, word filters
 * and World.cfg, and at the end calls LoadAllCfg to fill every table. When AppStart.UseAssetbundle
 * is true, reads go to that cache, so InitData must run with the bundle first; otherwise text
 * comes through ResManager under AssetBundle/Data/xml. XML is mapped onto objects by matching
 * element tags to property names through reflection.
 */
using Com.Data;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using UnityEngine;

namespace Com.Data
{
    public class TDataController
    {
        /// <summary>
        /// Static cache of raw text keyed by file name without folder or extension, filled in
        /// InitData and read by UpdateCfg and FormatXmlData.
        /// </summary>
        private static Dictionary<string, string> dataTextDic = new Dictionary<string, string>();
        private static TDataController _Instance;
        public static TDataController Instance
        {
            get { return TDataController._Instance; }

            private set { TDataController._Instance = value; }
        }

        private UnityEngine.AssetBundle _assetbundle;
        public UnityEngine.AssetBundle assetbundle
        {
            get { return _assetbundle; }
            set { _assetbundle = value; }
        }

        private bool _isInitedData = false;
        public bool isInitedData
        {
            get { return _isInitedData; }
            private set { _isInitedData = value; }
        }

        static TDataController()
        {
            Instance = new TDataController();
        }

        public TDataController()
        {
        }

        public void InitData(AssetBundle ab)
        {
            // With a null bundle the loop is skipped and dataTextDic keeps whatever it already
            // held.
            string[] allAssetNames = ab != null ? ab.GetAllAssetNames() : new string[0];
            for (int i = 0; i < allAssetNames.Length; i++)
            {
                // For "assets/data/xml/family.xml", '/' is at 15 and '.' at 22, so Substring(16,
                // 6) gives "family". The name needs a '.' after its last '/', or the length is
                // negative and Substring throws.
                int index = allAssetNames[i].LastIndexOf('/');
                int point = allAssetNames[i].LastIndexOf('.');
                string fileName = allAssetNames[i].Substring(index + 1, point - index - 1);
                // An asset whose bare name repeats an earlier one overwrites that cache entry.
                TextAsset file = ab.LoadAsset<TextAsset>(fileName);
                dataTextDic[fileName] = file.text;
            }

            // A SystemSwitch.xml in the persistent data path, when LoadOutter returns it, is used
            // in place of the packaged switch.
            SecurityElement tbox = XMLParser.LoadOutter(Application.persistentDataPath + "/SystemSwitch.xml");

            if (tbox != null)
            {
                World.tswitch = LoadSwitch(tbox);
            }
            else
            {
                World.tswitch = new TSwitch();

                // The packaged switch is read from the cache under the lowercase key
                // "systemswitch", or through ResManager when bundles are off.
                if (AppStart.UseAssetbundle)
                {
                    World.tswitch = LoadSwitch(dataTextDic["systemswitch"]);
                }
                else
                {
                    World.tswitch = LoadSwitch((ResManager.Instance.Load("AssetBundle/Data/xml/SystemSwitch") as TextAsset).text);
                }
                // These settings are pushed to OutLog and the sockets only in this packaged-switch
                // branch. A zero or negative time leaves the OutLog tick unchanged.
                if (World.tswitch.reportLogTime > 0) OutLog.ReportLogTick = (ulong)World.tswitch.reportLogTime;
                if (World.tswitch.uploadLogTime > 0) OutLog.UploadLogTick = (ulong)World.tswitch.uploadLogTime;
                if (World.tswitch.isReportBug) OutLog.IsReportBug = true;
                if (World.tswitch.isPrintCmd)
                {
                    World.socket.IsPrintCmd = true;
                    World.fightSocket.IsPrintCmd = true;
                }
            }

            if (AppStart.UseAssetbundle)
            {
                // This path splits on ',' and '\n', the same as the Resources path below.
                // Either way, each entry is trimmed in SetWorldFilters.
                TFilter.SetWorldFilters(dataTextDic["filter_sub"].Split(new char[] { ',', '\n' }));
                // common_word is stored as raw text and is not split.
                TFilter.common_word = dataTextDic["common_word"];
            }
            else
            {
                TFilter.SetWorldFilters((ResManager.Instance.Load("AssetBundle/Data/xml/filter_sub") as TextAsset).text.Split(new char[] { ',', '\n' }));
                TFilter.common_word = (ResManager.Instance.Load("AssetBundle/Data/xml/common_word") as TextAsset).text;
            }

            // World.cfg must be filled here, before the branch below reads its frame fields.
            UpdateCfg("SystemCfg");
            if (SettingCfg.isOpenHighFrame)
            {
                World.TAGET_FRAME = World.cfg.highTargetFrame;
                Application.targetFrameRate = World.TAGET_FRAME;
            }
            else
            {
                World.TAGET_FRAME = World.cfg.targetFrame;
                Application.targetFrameRate = World.TAGET_FRAME;
            }
            // The flag turns true before LoadAllCfg runs, so it is already set while the tables
            // are still loading.
            isInitedData = true;
            TUITheme.InitUIThemeDic();
            SettingCfg.playTime = SettingCfg.playTime;

            LoadAllCfg();
        }

        /// <summary>
        /// Finds every type in the executing assembly in namespace Com.Data that has a public field
        /// named fileName, and calls GetData(0) on its direct base type. TFlower, for example,
        /// invokes TData&lt;TFlower&gt;.GetData, while TFilter, which has no fileName, is skipped.
        /// </summary>
        public void LoadAllCfg()
        {
            Assembly assemb = Assembly.GetExecutingAssembly();
            System.Type[] types = assemb.GetTypes();
            for (int i = 0; i < types.Length; i++)
            {
                System.Type type = types[i];
                if (type.Namespace == "Com.Data")
                {
                    object temp = type.GetField("fileName");
                    if (temp != null)
                    {
                        // Invoke with a null target calls GetData as a static method, with the
                        // single argument 0 boxed.
                        object[] objArray = { 0 };
                        MethodBase method = type.BaseType.GetMethod("GetData");
                        method.Invoke(null, objArray);
                    }
                }
            }
        }



        /// <summary>
        /// Copies each child element's text of a config file onto the World.cfg property that has
        /// the same name as the tag. Everything from the first '.' is dropped, so "SystemCfg.xml"
        /// becomes "SystemCfg"; the bundle lookup then lowercases it to "systemcfg", while the
        /// Resources path keeps its case.
        /// </summary>
        public void UpdateCfg(string fileName)
        {
            if (fileName.IndexOf(".") > -1)
            {
                fileName = fileName.Substring(0, fileName.IndexOf("."));
       
            }
            SecurityElement xml;

            if (AppStart.UseAssetbundle)
                xml = XMLParser.LoadXML(dataTextDic[fileName.ToLower()]);
            else
                xml = XMLParser.LoadXML((ResManager.Instance.Load("AssetBundle/Data/xml/" + fileName) as TextAsset).text);

            // An existing World.cfg is updated in place, so properties this file doesn't mention
            // keep their earlier values.
            if (World.cfg == null) World.cfg = new TCfg();

            PropertyInfo[] props = typeof(TCfg).GetProperties();
            object obj;
            foreach (SecurityElement item in xml.Children)
            {
                foreach (PropertyInfo prop in props)
                {
                    // Tags with no matching property and empty elements are ignored. When GetValue
                    // returns null, the property keeps its value.
                    if (prop != null && prop.Name == item.Tag && !String.IsNullOrEmpty(item.Text))
                    {
                        obj = CommonUtils.GetValue(item.Text, prop.PropertyType);
                        if (obj != null)
                            prop.SetValue(World.cfg, obj, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh TSwitch with the same tag-to-property mapping as UpdateCfg, so properties
        /// that aren't listed keep the defaults of a new TSwitch.
        /// </summary>
        private TSwitch LoadSwitch(SecurityElement xml)
        {
            TSwitch tswitch = new TSwitch();
            PropertyInfo[] props = typeof(TSwitch).GetProperties();
            object obj;
            foreach (SecurityElement item in xml.Children)
            {
                foreach (PropertyInfo prop in props)
                {
                    if (prop != null && prop.Name == item.Tag && !String.IsNullOrEmpty(item.Text))
                    {
                        obj = CommonUtils.GetValue(item.Text, prop.PropertyType);
                        if (obj != null) prop.SetValue(tswitch, obj, null);
                    }
                }
            }
            return tswitch;
        }

        /// <summary>
        /// Does the same as the overload above, but parses the XML text first.
        /// </summary>
        private TSwitch LoadSwitch(string xmlText)
        {
            SecurityElement xml = XMLParser.LoadXML(xmlText);
            TSwitch tswitch = new TSwitch();
            PropertyInfo[] props = typeof(TSwitch).GetProperties();
            object obj;
            foreach (SecurityElement item in xml.Children)
            {
                foreach (PropertyInfo prop in props)
                {
                    if (prop != null && prop.Name == item.Tag && !String.IsNullOrEmpty(item.Text))
                    {
                        obj = CommonUtils.GetValue(item.Text, prop.PropertyType);
                        if (obj != null) prop.SetValue(tswitch, obj, null);
                    }
                }
            }
            return tswitch;
        }

        /// <summary>
        /// Parses one table's XML into T objects keyed by int. When bundles are on, only the part
        /// after the last '/' is looked up, and a missing key is logged and returns an empty
        /// dictionary. Otherwise the full path goes to ResManager.
        /// </summary>
        public Dictionary<int, T> FormatXmlData<T>(string fileName) where T : TData, new()
        {
            Dictionary<int, T> dictionary = new Dictionary<int, T>();
            Dictionary<int, Dictionary<string, string>> formatData;
            string xmlData;

            if (AppStart.UseAssetbundle)
            {
                int index = fileName.LastIndexOf('/');
                // With no '/', index is -1 and the whole name is kept.
                // "AssetBundle/Data/xml/flower" gives "flower".
                string relFileName = fileName.Substring(index + 1, fileName.Length - 1 - index);
                if (dataTextDic.ContainsKey(relFileName))
                {
                    xmlData = dataTextDic[relFileName];
                }
                else
                {
                    OutLog.Error("null", "tdata not exist:" + relFileName);
                    return dictionary;
                }
            }
            else
            {
                xmlData = (ResManager.Instance.Load(fileName) as TextAsset).text;
            }

            SecurityElement xml = XMLParser.LoadXML(xmlData);

            // Each entry pairs an int key with a map of field names to text, which SetData applies
            // to the new object through the property list.
            formatData = XMLParser.LoadIntMap(xml, fileName);
            PropertyInfo[] props = typeof(T).GetProperties();
            foreach (var item in formatData)
            {
                T tt = new T();
                tt.SetData(props, item);
                // Add throws on a repeated key, but these keys come from a dictionary, so they are
                // unique.
                dictionary.Add(item.Key, tt);
            }
            return dictionary;
        }
    }
}
