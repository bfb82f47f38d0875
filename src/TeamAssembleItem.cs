/*
 * Plays a three-stage assembly effect on a scene object. Init caches the object and the alpha and
 * scale tweens of three child images. Play shows the object and replays the first pair at once. It
 * reveals and replays the second and third after timer delays, then hides everything. Init must
 * run before any other call.
 */
using Com.Data;
using UnityEngine;

public class TeamAssembleItem
{
    public GameObject gameObject;
    private Transform transform;
    private TweenAlpha twaAssemble0;
    private TweenScale twsAssemble0;
    private GameObject goAssemble1;
    private TweenAlpha twaAssemble1;
    private TweenScale twsAssemble1;
    private GameObject goAssemble2;
    private TweenAlpha twaAssemble2;
    private TweenScale twsAssemble2;

    public TeamAssembleItem()
    {
    }

    public void Init(GameObject go)
    {
        gameObject = go;
        transform = go.transform;

        // The first image is only tweened; the other two are also cached as objects so that Play
        // can show and hide them.
        twaAssemble0 = transform.FindChild("imgAssemble0").GetComponent<TweenAlpha>();
        twsAssemble0 = transform.FindChild("imgAssemble0").GetComponent<TweenScale>();
        goAssemble1 = transform.FindChild("imgAssemble1").gameObject;
        twaAssemble1 = transform.FindChild("imgAssemble1").GetComponent<TweenAlpha>();
        twsAssemble1 = transform.FindChild("imgAssemble1").GetComponent<TweenScale>();
        goAssemble2 = transform.FindChild("imgAssemble2").gameObject;
        twaAssemble2 = transform.FindChild("imgAssemble2").GetComponent<TweenAlpha>();
        twsAssemble2 = transform.FindChild("imgAssemble2").GetComponent<TweenScale>();
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetPosition(Vector3 vec)
    {
        transform.localPosition = vec;
    }

    public void Play()
    {
        SetActive(true);
        twaAssemble0.Replay(true);
        twsAssemble0.Replay(true);
        // Delays of 500 and 1000 stagger the second and third images after the first.
        TimerHeap.AddTimer(500, 0, () =>
        {
            goAssemble1.SetActive(true);
            twaAssemble1.Replay(true);
            twsAssemble1.Replay(true);
        });
        TimerHeap.AddTimer(1000, 0, () =>
        {
            goAssemble2.SetActive(true);
            twaAssemble2.Replay(true);
            twsAssemble2.Replay(true);
        });
        TimerHeap.AddTimer(2000, 0, () =>
        {
            // At 2000 the whole object is hidden and images 1 and 2 are deactivated. The next Play
            // therefore starts with only the first image visible until its timers fire.
            SetActive(false);
            goAssemble1.SetActive(false);
            goAssemble2.SetActive(false);
        });     
    }
}
