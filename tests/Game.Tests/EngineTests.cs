using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in (Host, Time, the scene) is one static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules of the engine stand-in that the game's code rests on.
public class EngineTests
{
    public class Timed : MonoBehaviour
    {
        public List<string> log = new List<string>();
        void Start() { StartCoroutine(Run()); }
        IEnumerator Run()
        {
            log.Add("start@" + Time.frameCount);
            yield return null;
            log.Add("null@" + Time.frameCount);
            yield return new WaitForSeconds(0.3f);
            log.Add("wait@" + Time.frameCount);
            yield return Inner();
            log.Add("end@" + Time.frameCount);
        }
        IEnumerator Inner()
        {
            yield return null;
            log.Add("inner@" + Time.frameCount);
        }
    }

    public class Holder : MonoBehaviour
    {
        public Transform child;
        public GameObject outside;
        private int count;
        public bool awoken;
        public int Count { get { return count; } set { count = value; } }
        void Awake() { awoken = true; }
    }

    public class Clicker : MonoBehaviour
    {
        public static int clicks;
        void OnClick() { clicks++; }
    }

    [Fact]
    public void CoroutinesResumeOnTheirFrames()
    {
        GameObject go = new GameObject("timed");
        Timed t = go.AddComponent<Timed>();
        int f0 = Time.frameCount;
        for (int i = 0; i < 8; i++) Host.RunFrame(0.25f);
        Assert.Equal(new[] { "start@" + (f0 + 1), "null@" + (f0 + 2), "wait@" + (f0 + 4), "inner@" + (f0 + 5), "end@" + (f0 + 5) }, t.log);
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void InstantiateCopiesTreeAndRemapsReferences()
    {
        GameObject other = new GameObject("other");
        GameObject tpl = new GameObject("tpl");
        GameObject child = new GameObject("Label");
        child.transform.SetParent(tpl.transform);
        child.SetActive(false);
        Holder h = tpl.AddComponent<Holder>();
        h.child = child.transform;
        h.outside = other;
        h.Count = 7;
        h.awoken = false;

        GameObject copy = Object.Instantiate(tpl);
        Holder hc = copy.GetComponent<Holder>();
        Assert.Equal("tpl(Clone)", copy.name);
        Assert.NotSame(h, hc);
        Assert.Same(copy.transform.Find("Label"), hc.child);
        Assert.False(hc.child.gameObject.activeSelf);
        Assert.Same(other, hc.outside);
        Assert.Equal(7, hc.Count);
        Assert.True(hc.awoken);
        Object.DestroyImmediate(tpl);
        Object.DestroyImmediate(copy);
        Object.DestroyImmediate(other);
    }

    [Fact]
    public void LayoutPrefabLoadsAndClickReachesIt()
    {
        string dir = Path.Combine(Path.GetTempPath(), "enginetests-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "UI"));
        File.WriteAllText(Path.Combine(dir, "UI", "Panel.prefab"), "Panel: Holder\nPanel/Body/Btn: Clicker, BoxCollider\n");
        Host.Init(dir, Path.Combine(dir, "data"));

        GameObject prefab = Resources.Load<GameObject>("UI/Panel");
        GameObject view = (GameObject)Object.Instantiate(prefab);
        Assert.NotNull(view.transform.Find("Body/Btn").GetComponent<BoxCollider>());
        Clicker.clicks = 0;
        Host.Command("click Panel(Clone)/Body/Btn");
        Assert.Equal(1, Clicker.clicks);
        Assert.Contains("Panel(Clone)/Body/Btn", Host.Screen());
        Object.DestroyImmediate(view);
    }
}
