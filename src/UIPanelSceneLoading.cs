/*
 * Shows a level scene's load progress: StartLoading keeps the scene handle and turns polling on,
 * Update turns the handle's fraction into a percentage each frame, and EndLoading stops polling,
 * shows 100% and hides the panel. Nothing here watches the handle's completion, so the caller must
 * call EndLoading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

/// <summary>
/// The scene loading screen: shows a level scene's load progress until the level is ready.
/// </summary>
public class UIPanelSceneLoading : UIBase
{
    public static string resName = "UIPanelSceneLoading";

    public Text textProgress;

    private AsyncOperationHandle<SceneInstance> sceneHandle;
    private bool isLoading;

    public void StartLoading(AsyncOperationHandle<SceneInstance> handle)
    {
        sceneHandle = handle;
        isLoading = true;
        textProgress.text = "0%";
    }

    private void Update()
    {
        if (isLoading)
        {
            // PercentComplete runs from 0 to 1, so 0.456 gives RoundToInt(45.6), which shows as
            // 46%.
            textProgress.text = Mathf.RoundToInt(sceneHandle.PercentComplete * 100) + "%";
        }
    }

    public void EndLoading()
    {
        isLoading = false;
        textProgress.text = "100%";
        UIManager.GetInstance().Hide(this, false);
    }
}
