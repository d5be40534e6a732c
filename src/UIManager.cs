using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Scene component that owns the panels. A panel is instantiated under it the first time it is shown,
/// initialised once and kept by name until it is hidden with destroy.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager instance;

    public static UIManager GetInstance()
    {
        return instance;
    }

    private Dictionary<string, UIBase> uiDic = new Dictionary<string, UIBase>();
    //加载中的界面,及其加载完成后的回调
    private Dictionary<string, Action> loadingDic = new Dictionary<string, Action>();
    private Text textNotify;

    void Awake()
    {
        instance = this;
    }

    public void ShowUI(string name, Action cb = null)
    {
        Show(name, cb, true);
    }

    public void ShowUINoAni(string name, Action cb = null)
    {
        Show(name, cb, false);
    }

    private void Show(string name, Action cb, bool ani)
    {
        UIBase ui = GetUI(name);
        if (ui != null)
        {
            Open(ui, cb, ani);
            return;
        }
        // A second call while the panel is still loading waits for the same load.
        if (loadingDic.ContainsKey(name))
        {
            loadingDic[name] += () => Open(GetUI(name), cb, ani);
            return;
        }
        loadingDic.Add(name, null);
        ResManager.InsObj(name, transform, (GameObject obj) =>
        {
            ui = obj.GetComponent<UIBase>();
            ui.Init();
            uiDic[name] = ui;
            Open(ui, cb, ani);
            Action waiting = loadingDic[name];
            loadingDic.Remove(name);
            if (waiting != null)
            {
                waiting();
            }
        });
    }

    private void Open(UIBase ui, Action cb, bool ani)
    {
        ui.gameObject.SetActive(true);
        ui.OnShow();
        if (ani)
        {
            ui.transform.localScale = Vector3.one * 0.8f;
            ui.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
        if (cb != null)
        {
            cb();
        }
    }

    public UIBase GetUI(string name)
    {
        UIBase ui;
        if (uiDic.TryGetValue(name, out ui) && ui)
        {
            return ui;
        }
        return null;
    }

    public void Hide(string name, bool destroy)
    {
        UIBase ui = GetUI(name);
        if (ui != null)
        {
            Hide(ui, destroy);
        }
    }

    /// <summary>
    /// With destroy the panel runs UIOnDestory, which removes it, and its object goes; otherwise it is
    /// only hidden and kept.
    /// </summary>
    public void Hide(UIBase ui, bool destroy)
    {
        if (destroy)
        {
            ui.UIOnDestory();
            Destroy(ui.gameObject);
        }
        else
        {
            ui.Hide();
        }
    }

    public void Remove(UIBase ui)
    {
        foreach (var item in uiDic)
        {
            if (item.Value == ui)
            {
                uiDic.Remove(item.Key);
                return;
            }
        }
    }

    //提示信息,显示2秒
    public void ShowNotify(string text)
    {
        if (textNotify == null)
        {
            GameObject obj = new GameObject("Notify");
            obj.transform.SetParent(transform);
            textNotify = obj.AddComponent<Text>();
        }
        textNotify.text = Config.GetLanguague(text);
        textNotify.gameObject.SetActive(true);
        Invoke("HideNotify", 2f);
    }

    void HideNotify()
    {
        textNotify.gameObject.SetActive(false);
    }
}
