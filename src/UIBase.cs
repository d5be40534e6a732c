/*
 * Base for UI panels: Init caches the CanvasGroup, OnShow calls Refresh, Hide deactivates the
 * object, and UIOnDestory hides it and removes it from UIManager.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public virtual void OnShow()
    {
        Refresh();
    }

    public virtual void Init()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public virtual void Refresh() 
    {
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void UIOnDestory()
	{
        Hide();
        UIManager.GetInstance().Remove(this);
    }

}
