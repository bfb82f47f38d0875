// The Unity player's part: points the engine stand-in at the Resources and a persistent-data folder,
// builds the boot scene (the "driver" object carrying Main, the UI root with ViewTree and UIRoot), runs frames
// and reads typed commands (click, type, screen, wait, quit) from stdin. PHONE=<raw platform id> (and
// PHONE_ACCOUNTS) starts the phone player on the phone platform's stand-in instead of the desktop player.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Com.SDK;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Init(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.GetFullPath(args.Length > 0 ? args[0] : "playerdata"));
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PHONE")))
            PhonePlayer(Environment.GetEnvironmentVariable("PHONE"), Environment.GetEnvironmentVariable("PHONE_ACCOUNTS"));
        BootScene();
        // stdin is read on its own thread so that frames keep running while nothing is typed
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string typed;
            while ((typed = Console.ReadLine()) != null)
                lines.Add(typed);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Console.WriteLine("commands: screen, click <path>, type <path> <text>, wait <seconds>, quit");
        while (!Host.QuitRequested && !lines.IsCompleted)
        {
            if (lines.TryTake(out string line))
            {
                string output = Host.Command(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
            }
            else
                Host.Wait(Host.FrameTime);
        }
    }

    /// The phone build on the phone platform's stand-in: Application.platform Android, the build's RunMode
    /// (2, the Fengniao SDK, which every platform call of Com/SDK has a case for).
    public static void PhonePlayer(string platformId, string accounts)
    {
        Phone.Select(platformId, accounts);
        Phone.Store = Environment.GetEnvironmentVariable("PHONE_STORE") ?? Phone.Store;
        Phone.Place = Environment.GetEnvironmentVariable("PHONE_PLACE") ?? Phone.Place;
        Phone.Photos = Environment.GetEnvironmentVariable("PHONE_PHOTOS") ?? Phone.Photos;
        AppStart.RunMode = 2;
    }

    /// The objects the boot scene holds; Main's Awake runs when it is added.
    public static void BootScene()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<ViewTree>();
        UnityEngine.Object.DontDestroyOnLoad(root);
        GameObject cam = new GameObject("Camera");
        cam.transform.parent = root.transform;
        World.cameraUI2 = cam.AddComponent<Camera>();
        ViewTree.mainui = new GameObject("MainUI");
        ViewTree.mainui.transform.parent = root.transform;
        // the slot the snakes' name boards hang in, seen through the UI camera
        GameObject billboards = new GameObject("Billboard");
        billboards.transform.parent = root.transform;
        BillboardManager.Instance.slotBillboard = billboards;
        BillboardManager.Instance.ViewCamera = World.cameraUI2;
        root.AddComponent<UIRoot>();

        GameObject driver = new GameObject("driver");
        driver.AddComponent<AudioListener>();
        foreach (string name in new[] { "sound_source", "music_source" })
        {
            GameObject source = new GameObject(name);
            source.transform.parent = driver.transform;
            source.AddComponent<AudioSource>();
        }
        driver.AddComponent<OutLog>();
        driver.AddComponent<SDKCallback>();
        driver.AddComponent<SDKManager>();
        driver.AddComponent<FPS>();
        driver.AddComponent<Main>();
    }
}
