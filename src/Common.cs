using UnityEngine;

/// <summary>
/// Level data is laid out in pixels of an 800x480 canvas, origin top left and y down; 100 pixels
/// make one unit and the canvas centre is the world origin.
/// </summary>
public class Common
{
    public static string GetLevelData()
    {
        return Resources.Load<TextAsset>("LevelData").text;
    }

    public static Vector3 GetUnityPos(float x, float y)
    {
        return new Vector3(ConvertJSPXtoUnityPoint(x, true), ConvertJSPXtoUnityPoint(y, false));
    }

    public static float ConvertJSPXtoUnityPoint(float p, bool isX)
    {
        return isX ? (p - 400f) / 100f : (240f - p) / 100f;
    }

    /// <summary>
    /// The collider's own tag gives its group; result is true when that group is one of types,
    /// with the collider's object and the group.
    /// </summary>
    public static ReturnSet CheckCollider(Collider2D col, params ColliderType[] types)
    {
        ReturnSet r = new ReturnSet();
        ColliderType group;
        switch (col.tag)
        {
            case "Player": group = ColliderType.Player; break;
            case "Enemy": group = ColliderType.Enemy; break;
            case "Box": group = ColliderType.Box; break;
            default: return r;
        }
        if (System.Array.IndexOf(types, group) >= 0)
        {
            r.result = true;
            r.resultObject = col.gameObject;
            r.extraObject = group;
        }
        return r;
    }
}
