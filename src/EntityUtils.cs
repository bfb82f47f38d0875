/*
 * Static helpers shared by entity code, all judged against World.myself and the camera rect stored
 * in World. They classify entities as friend, enemy or self by camp and scene id, read an entity
 * id from a GameObject name, find terrain height with a vertical linecast, convert between facing
 * angles and directions, and test whether positions or snakes are on screen. The show and hide
 * helpers either toggle SetActive or park objects at a far position, chosen by the isHideByPos
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;
public static class EntityUtils
{
    /// <summary>
    /// Camp 0 is never a friend and always an enemy, even when the player's own camp is 0.
    /// </summary>
    public static bool IsMyFriend(this Com.Core.EntityParent entity)
    {
        return entity.camp != 0 && entity.camp == World.myself.camp;
    }

    public static bool IsMyEnemy(this Com.Core.EntityParent entity)
    {
        return entity.camp == 0 || entity.camp != World.myself.camp;
    }

    public static bool IsMyself(this Com.Core.EntityParent entity)
    {
        return entity.type == Com.Core.EntityType.Myself;
    }
    public static bool IsMyself(ulong id)
    {
        return id == World.myself.id;
    }

    /// <summary>
    /// Looks only at direct children, collecting those whose name passes IsHidePart or that carry a
    /// SkinnedMeshRenderer or MeshRenderer; a null transform gives an empty list.
    /// </summary>
    public static List<GameObject> GetHidePartList(Transform transform)
    {
        List<GameObject> list = new List<GameObject>();
        if (transform == null) return list;
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            SkinnedMeshRenderer meshR = child.gameObject.GetComponent<SkinnedMeshRenderer>();
            MeshRenderer mR = child.gameObject.GetComponent<MeshRenderer>();
            if (IsHidePart(child.name)) list.Add(child.gameObject);
            else if (meshR != null) list.Add(child.gameObject);
            else if (mR != null) list.Add(child.gameObject);
        }
        return list;
    }
    public static bool IsHidePart(string name)
    {
        // Lowercasing first makes the prefix test case-insensitive.
        string tmp = name.ToLower();
        return tmp.StartsWith("10") || tmp.StartsWith("slot_foot") || tmp.StartsWith("bullet");
    }


    public static Com.Core.Relationship GetRelationship(Com.Core.EntityParent entity)
    {
        return GetRelationship(entity.sceneId, entity.camp);
    }
	

	public static Com.Core.Relationship GetRelationship (ulong sceneId, byte camp) {

		// A matching scene id returns Myself whatever the camp; otherwise camp 0 is an enemy and
		// only a matching nonzero camp is a friend.
		if (sceneId == World.myself.sceneId) {
			return Com.Core.Relationship.Myself;
		} else {
			if (camp == 0) return Com.Core.Relationship.Enemy;
			else if (camp == World.myself.camp) return Com.Core.Relationship.Friend;
			else return Com.Core.Relationship.Enemy;
		}
	}

    public static ulong GetEntityId(GameObject go)
    {
        // Reads the text after the last underscore, so "snake_42" gives 42; a name without an
        // underscore gives 0, and a non-numeric or empty suffix makes ulong.Parse throw.
        string goName = go.name;
        int index = goName.LastIndexOf("_");
        if (index > -1)
        {
            string str = goName.Substring(index + 1, goName.Length - index - 1);
            return ulong.Parse(str);
        }
        else
        {
            return 0;
        }
    }

    public static bool GetPointInTerrian(float x, float z, out Vector3 point)
    {
        RaycastHit hit;
        // Casts straight down from y 1000 to y -1000 against layer mask 512; on a miss the point
        // gets y 0 and the method returns false.
        bool isIn = Physics.Linecast(new Vector3(x, 1000, z), new Vector3(x, -1000, z), out hit, 512);
        if (isIn)
        {
            point = hit.point;
            return true;
        }
        else
        {
            point = new Vector3(x, 0, z);
            return false;
        }
    }
	/// <summary>
	/// This overload raises a hit 0.1 above the surface and returns the input unchanged on a miss.
	/// </summary>
	public static Vector3 GetPointInTerrian(Vector3 point){
		RaycastHit hit;
		bool isIn = Physics.Linecast(new Vector3(point.x, 1000, point.z), new Vector3(point.x, -1000, point.z), out hit, 512);
		if (isIn)
		{
			return new Vector3(hit.point.x,hit.point.y+0.1f,hit.point.z);
		}
		else
		{
			return point;
		}
	}

    /// <summary>
    /// Face is in degrees with x = sin and y = cos, so face 0 gives (0, 1) and face 90 gives (1,
    /// 0).
    /// </summary>
    public static Vector2 GetDireByFace(float face)
    {
        Vector2 direction = Vector2.zero;
        float sin = Mathf.Sin(face * Mathf.PI / 180);
        float cos = Mathf.Cos(face * Mathf.PI / 180);
        direction.x = sin;
        direction.y = cos;
        return direction.normalized;
    }

    public static float GetEulerAngle(Vector2 direction)
    {
        // Vector2.Angle is unsigned (0 to 180), so the sign of x picks the side; (1, 0) gives 0,
        // (0, 1) gives 90, (-1, 0) gives 180 and (0, -1) gives 270.
        int symbol = direction.x > 0 ? 1 : -1;
        float eulerAngle = (symbol * Vector2.Angle(new Vector2(0, -1), direction) - 90 + 360) % 360;
        return eulerAngle;
    }

    public static Vector3 GetEulerAngleVector3(Vector2 direction)
    {
        int symbol = direction.x > 0 ? 1 : -1;
        // Same angle as GetEulerAngle, returned as a z rotation.
        float eulerAngle = (symbol * Vector2.Angle(new Vector2(0, -1), direction) - 90 + 360) % 360;
        return new Vector3(0, 0, eulerAngle);
    }

    public static bool CheckHeadInSnakeRect(Vector3 headPos, Com.Core.EntitySnake snake)
    {
        return MathUtils.CheckInRect(headPos, snake.minRectX, snake.minRectY, snake.maxRectX, snake.maxRectY);
    }

    public static bool CheckSnakeInScreen(Com.Core.EntitySnake snake)
    {
        // The player's own snake, snakes that have moved fewer than 30 times, and an unset camera
        // rect all count as visible without further checks.
        if (snake.type == Com.Core.EntityType.Myself || snake.moveCount < 30) return true;
        if (IsMainCameraRectError()) return true;
        if (CheckPosInScreen(snake.pos.x, snake.pos.y)) return true;
        // Intersects the snake's bounding rect with the camera rect; for snake x 5 to 15 and
        // screen x 10 to 20, rx is 10 and rw is 15, so the ranges overlap.
        float rx = Mathf.Max(snake.minRectX, World.mainCameraScreenMinX);
        float ry = Mathf.Max(snake.minRectY, World.mainCameraScreenMinY);
        float rw = Mathf.Min(snake.maxRectX, World.mainCameraScreenMaxX);
        float rh = Mathf.Min(snake.maxRectY, World.mainCameraScreenMaxY);
        bool flag = false;
        if (rx > rw || ry > rh)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }
        return flag;
    }

    private static bool IsMainCameraRectError()
    {
        // All four bounds at zero is treated as an unset camera rect, making every screen check
        // pass.
        if (World.mainCameraScreenMinX == 0 && World.mainCameraScreenMaxX == 0 && World.mainCameraScreenMinY == 0 && World.mainCameraScreenMaxY == 0) return true;
        return false;
    }

    public static bool CheckLightInScreen(Com.Core.EntityLight light)
    {
        return CheckPosInScreen(light.pos);
    }

    /// <summary>
    /// Parking spot used when hiding by position.
    /// </summary>
    private static Vector3 farPos = new Vector3(10000, 10000, 0);

    public static bool CheckPosInScreen(Vector3 pos)
    {
        return CheckPosInScreen(pos.x, pos.y);
    }

    public static bool CheckPosInScreen(float posX, float posY)
    {
        if (IsMainCameraRectError()) return true;
        return posX >= World.mainCameraScreenMinX && posX <= World.mainCameraScreenMaxX && posY >= World.mainCameraScreenMinY && posY <= World.mainCameraScreenMaxY;
    }

    /// <summary>
    /// Selects hiding by moving to farPos instead of deactivating.
    /// </summary>
    private static bool isHideByPos = false;
    public static void HideObjByPos(GameObject go)
    {
        if (isHideByPos) go.transform.localPosition = farPos;
        else
        {
            go.SetActive(false);
        }
    }
    public static void HideObjByPos(Transform tran)
    {
        HideObjByPos(tran.gameObject);
    }

    public static void ActiveByPos(GameObject go, bool show)
    {
        ActiveByPos(go.transform, show);
    }
    public static void ActiveByPos(Transform go, bool show)
    {
        ActiveByPos(go.gameObject, show, Vector3.zero);
    }
    public static void ActiveByPos(GameObject go, bool show, Vector3 resetPos)
    {
        if (show)
        {
            // In position mode, showing puts the object back at resetPos, which is the origin for
            // the shorter overloads.
            if (isHideByPos) go.transform.localPosition = resetPos;
            else go.SetActive(true);
        }
        else
        {
            if (isHideByPos) HideObjByPos(go);
            else go.SetActive(false);
        }
    }

    public static void ActiveByPos(GameObject go, bool show, bool currState, out bool outState)
    {
        ActiveByPos(go.transform, show, currState, out outState, Vector3.zero);
    }
    public static void ActiveByPos(Transform go, bool show, bool currState, out bool outState)
    {
        ActiveByPos(go, show, currState, out outState, Vector3.zero);
    }
    public static void ActiveByPos(GameObject go, bool show, bool currState, out bool outState, Vector3 resetPos)
    {
        ActiveByPos(go.transform, show, currState, out outState, resetPos);
    }
    public static void ActiveByPos(Transform go, bool show, bool currState, out bool outState, Vector3 resetPos)
    {
        // currState is the caller's last known visibility, so the object is touched only when the
        // state changes; outState returns the new state for the caller to store, e.g. show true
        // with currState true does nothing and yields true.
        if (show)
        {
            if (!currState)
            {
                if (isHideByPos) go.localPosition = resetPos;
                else go.gameObject.SetActive(true);
            }
            outState = true;
        }
        else
        {
            if (currState)
            {
                if (isHideByPos) HideObjByPos(go);
                else go.gameObject.SetActive(false);
            }

            outState = false;
        }
    }
}
