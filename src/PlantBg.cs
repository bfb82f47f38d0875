/*
 * Scrolls two screen-sized backgrounds side by side as the user drags, wrapping each one when it
 * moves more than a screen width away, and passes the horizontal drag to PlantSelectView and
 * PlantView to rotate the plant. After each drag, a repeating timer keeps replaying a shrinking
 * drag for inertia. TransColor fades both background tints between the colors that PlantModel
 * gives for two ticks, and disabling the component snaps to the target color and stops both
 * timers.
 */
using UnityEngine;
using DORVOZA.Common;

public class PlantBg : MonoBehaviour
{
    private Transform Bg1;
    private Transform Bg2;

    private UIWidget Wg1;
    private UIWidget Wg2;

    private Color color1 = Color.white;
    private Color color2 = Color.white;

    private uint timerID = 0;
    private uint dragTimerID = 0;

    private bool isBgActive = false;
    void Awake()
    {
        Bg1 = transform.FindChild("Bg1");
        Bg2 = transform.FindChild("Bg2");
        Bg1.transform.localPosition = new Vector2(0,0);
        // Bg2 starts one screen width to the right of Bg1, so the pair spans two screens side by
        // side.
        Bg2.transform.localPosition = new Vector2(World.screenWidth,0);
        Wg1 = Bg1.GetComponent<UIWidget>();
        Wg2 = Bg2.GetComponent<UIWidget>();
        Wg1.width = World.screenWidth;
        Wg1.height = World.screenHeight;
        Wg2.width = World.screenWidth;
        Wg2.height = World.screenHeight;
		isBgActive = true;
    }

    /// <summary>
    /// Returns whatever TryParseHtmlString writes, without checking its success result.
    /// </summary>
    Color GetColor(string str)
    {
        Color color;
        ColorUtility.TryParseHtmlString(str, out color);
        return color;
    }

    public void SetBgActive(bool active)
    {
		isBgActive = active;
    }

    /// <summary>
    /// Each tick maps to (tick / 60 + 480) % 1440, so it lands in 0 to 1439; for example, 3600
    /// gives 540. PlantModel.GetFlowerBg turns the two values into the start and end colors.
    /// </summary>
    public void TransColor(uint lastTick,ulong nowTick)
    {
        uint lastTime =(lastTick / 60 + 480) % 1440;
        uint nowTime = (uint)(nowTick / 60 + 480) % 1440;		
		color1 = Singleton<PlantModel>.Instance.GetFlowerBg((int)lastTime);
		color2 = Singleton<PlantModel>.Instance.GetFlowerBg((int)nowTime);
        float time = 0;
        // Each callback adds 30 to time and tints both widgets at the fraction time / 3000, so
        // 1500 gives the halfway color; from 3000 on, the callback changes nothing.
        timerID = TimerHeap.AddTimer(0,30,()=>
        {
            time += 30f;
            if (time >= 3000f)
                return;
            Wg1.color = Color.Lerp(color1, color2, time / 3000f);
            Wg2.color = Color.Lerp(color1, color2, time / 3000f);
        });
    }
    private float rotateSpd = -0.3f;
    void OnDrag(Vector2 vec)
    {
        if (!isBgActive)
            return;
        Bg1.localPosition = new Vector2(Bg1.localPosition.x - vec.x,0);
        Bg2.localPosition = new Vector2(Bg2.localPosition.x - vec.x,0);
        if (vec.x != 0)
        {
            // The plant turns at -0.3 times the drag, so a drag of 10 gives -3.
            Singleton<PlantSelectView>.Instance.UpdatePlant(rotateSpd * vec.x);
            Singleton<PlantView>.Instance.UpdatePlant(rotateSpd * vec.x);
            // Wrap example with a screenWidth of 1000: a layer at -1050 jumps to 950, which keeps
            // both layers within a screen width on either side.
            if (Bg1.localPosition.x < -World.screenWidth)
                Bg1.localPosition = new Vector2(Bg1.localPosition.x + World.screenWidth * 2, 0);
            else if (Bg1.localPosition.x > World.screenWidth)
                Bg1.localPosition = new Vector2(Bg1.localPosition.x - World.screenWidth * 2, 0);
            
            if (Bg2.localPosition.x < -World.screenWidth)
                Bg2.localPosition = new Vector2(Bg2.localPosition.x + World.screenWidth * 2, 0);
            else if (Bg2.localPosition.x > World.screenWidth)
                Bg2.localPosition = new Vector2(Bg2.localPosition.x - World.screenWidth * 2, 0);
            OnDragInertia(vec);
        }
    }

    /// <summary>
    /// Each call deletes the previous inertia timer. The new callback moves vec 10% toward zero x,
    /// keeping y, and calls OnDrag, which starts the next timer. So x shrinks by a factor of 0.9
    /// per step, for example 10, 9, 8.1, and once it is below 0.01 the callback does nothing.
    /// </summary>
    private void OnDragInertia(Vector2 vec)
    {
        var temp = new Vector2(0, vec.y);
        TimerHeap.DelTimer(dragTimerID);
        dragTimerID = TimerHeap.AddTimer(0, 30, () =>
        {
            if (Mathf.Abs(vec.x) < 0.01f)
				return;
            vec = Vector2.Lerp(vec, temp, 0.1f);
            this.OnDrag(vec);
		});
    }
    
    /// <summary>
    /// Snaps both widgets to the last target color and stops both the fade timer and the inertia
    /// timer.
    /// </summary>
    void OnDisable()
    {
        color1 = color2;
        Wg1.color = color1;
        Wg2.color = color1;
        TimerHeap.DelTimer(timerID);
        TimerHeap.DelTimer(dragTimerID);
    }
}
