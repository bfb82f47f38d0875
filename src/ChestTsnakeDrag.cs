/*
 * Keeps the last horizontal drag delta and, on drag-out, broadcasts whether that movement was
 * leftward.
 */
using UnityEngine;

public class ChestTsnakeDrag : MonoBehaviour {

    public float deltaX = 0;
    void Awake()
    {

    }

    void OnDrag(Vector2 delta)
    {
        deltaX = delta.x;
    }

    void OnDragOut()
    {
        EventDispatcher.TriggerEvent<bool>(GameEvent.DragOut_Event, deltaX < 0);
    }
}
