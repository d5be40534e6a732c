using UnityEngine;
using UnityEngine.UI;

public class AutoSetAnchorPosForIphonex : MonoBehaviour {
    public Canvas mCanvas;
    void Awake()
    {
#if UNITY_EDITOR
        if (Screen.width == 1125 && Screen.height == 2436)
        {
            float mheight = mCanvas.GetComponent<CanvasScaler>().referenceResolution.y;

            float topBarRate = 0.054187194f;
            float topBar = topBarRate * mheight;
            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.offsetMin = new Vector2(0, topBar);
            rectTransform.offsetMax = new Vector2(0, -topBar);
        }
        else if (Screen.height == 1125 && Screen.width == 2436)
        {
            float mheight = mCanvas.GetComponent<CanvasScaler>().referenceResolution.y;

            float topBarRate = 0.056f;
            float topBar = topBarRate * mheight;
            float LeftBarRate = 132.0f / 1125.0f;
            float LeftBar = LeftBarRate * mheight;
            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.offsetMin = new Vector2(LeftBar, topBar);
            rectTransform.offsetMax = new Vector2(-LeftBar, 0);
        }
#else
        if (Screen.width == 1125 && Screen.height == 2436)
        {
            float mheight = mCanvas.GetComponent<CanvasScaler>().referenceResolution.y;

            float topBarRate = 0.054187194f;
            float topBar = topBarRate * mheight;
            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.offsetMin = new Vector2(0, topBar);
            rectTransform.offsetMax = new Vector2(0, -topBar);
        }
        else if (Screen.height == 1125 && Screen.width == 2436)
        {
            float mheight = mCanvas.GetComponent<CanvasScaler>().referenceResolution.y;

            float topBarRate = 0.056f;
            float topBar = topBarRate * mheight;
            float LeftBarRate = 132.0f / 1125.0f;
            float LeftBar = LeftBarRate * mheight;
            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.offsetMin = new Vector2(LeftBar, topBar);
            rectTransform.offsetMax = new Vector2(-LeftBar, 0);
        }
#endif
    }
}
