/*
 * Widens a perspective camera's field of view on screens taller than the 750x1334 reference aspect
 * and keeps the factor in fieldScale for GetFieldScale.
 */
using UnityEngine;

public class CameraAdjust : MonoBehaviour
{
    public static float fieldScale = 1f;
    void Awake()
    {
        int defaultWidth = 750;
        int defaultHeight = 1334;
        int destHeight;

        if (System.Convert.ToSingle(Screen.height) / Screen.width > System.Convert.ToSingle(defaultHeight) / defaultWidth)
        {
        // For a 1080x2340 screen, round(750/1080*2340) = 1625, so scale = 1625/1334 ≈ 1.22; wider
        // screens keep a scale of 1.
        destHeight = Mathf.RoundToInt(System.Convert.ToSingle(defaultWidth) / Screen.width * Screen.height);
        }
        else
        {
        destHeight = defaultHeight;
        }

        Camera cam = GetComponent<Camera>();
        float scale = destHeight * 1.0f / defaultHeight;
        cam.fieldOfView = cam.fieldOfView * scale;
        fieldScale = scale;
    }

    public static float GetFieldScale(float field)
    {
        return field * fieldScale;
    }
}
