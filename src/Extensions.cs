using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Destroys every child's GameObject; as with any Destroy, they go at the end of the frame.
    /// </summary>
    public static void DestroyChildren(this Transform transform)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The screen rectangle of the rect's world corners, seen through the camera.
    /// </summary>
    public static Rect GetScreenRect(this RectTransform rectTransform, Camera camera)
    {
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        Vector3 min = camera.WorldToScreenPoint(corners[0]);
        Vector3 max = camera.WorldToScreenPoint(corners[2]);
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
}
