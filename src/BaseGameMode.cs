/*
 * Base MonoBehaviour for a game mode, driving its lifecycle through the game and level
 * controllers. Start registers with GameController, and its callback schedules Ready 0.1 s later;
 * Ready hands the mode to the level controller and switches the game to init. Per-frame hooks stay
 * off while pause is true, until LevelStart runs. EndGame shows the end panels after a delay and
 * plays an interstitial when one was requested.
 */
using UnityEngine;

public class BaseGameMode : MonoBehaviour
{
    public float PlayTime { get; private set; }
    protected GameLevelController levelController;
    protected GameController gameController;
    private void Start()
    {
        // Without a GameManager the mode runs standalone: it initializes, starts and unpauses at
        // once.
        if (GameManager.Instance == null)
        {
            OnInit();
            OnStart();
            pause = false;
            return;
        }
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        gameController.SetModeCallback(this, (BaseGameMode mode) =>
        {
            Invoke("Ready", 0.1f);
        });
    }

    private void Ready()
    {
        // Only the mode still current 0.1 s later proceeds, so a mode replaced in the meantime
        // does nothing.
        if (gameController.CurGameMode == this)
        {
            levelController.SetGameMode(this);
            gameController.SwithToInit(this);
        }
    }

    public void Init()
    {
        OnInit();
    }

    public void LevelStart()
    {
        pause = false;
        OnStart();
    }

    public virtual void FinishInit()
    {
        if(gameController != null)
        {
            gameController.SwithToReady();
        }
    }

    /// <summary>
    /// Starts true, so no update hook runs before LevelStart or the standalone path in Start.
    /// </summary>
    protected bool pause = true;

    private void Update()
    {
        if (pause)
        {
            return;
        }
        OnUpdate(Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (pause)
        {
            return;
        }
        OnFixedUpdate(Time.fixedDeltaTime);
    }

    private void LateUpdate()
    {
        if (pause)
        {
            return;
        }
        OnLatedUpdate(Time.deltaTime);
    }

    protected virtual void OnUpdate(float delta)
    {
        // Overrides must call the base to keep PlayTime counting.
        PlayTime += Time.deltaTime;
    }

    protected virtual void OnFixedUpdate(float delta)
    {

    }

    protected virtual void OnLatedUpdate(float delta)
    {

    }

    protected virtual void OnStart()
    {

    }

    protected virtual void OnInit()
    {

    }

    public virtual void Restart()
    {

    }

    public virtual void EndGame(bool isWin, float delay = 1f)
    {
        if (isWin)
        {
            // Invoke finds the method by name, so renaming GameWin or GameFailed silently stops
            // the end screen.
            Invoke("GameWin", delay);
        }
        else
        {
            Invoke("GameFailed", delay);
        }
    }

    private void GameWin()
    {
        ShowEnd(true);
    }

    private void GameFailed()
    {
        ShowEnd(false);
    }

    private void ShowEnd(bool isWin)
    {
        if (UIManager.GetInstance() != null)
        {
            UIManager.GetInstance().ShowUI(UIPanelMain.UIName, () =>
            {
                (UIManager.GetInstance().GetUI(UIPanelMain.UIName) as UIPanelMain).EndPlay();
            });
            UIManager.GetInstance().ShowUI(UIPanelShare.UIName, () =>
           {
               UIPanelShare uiShare = UIManager.GetInstance().GetUI(UIPanelShare.UIName) as UIPanelShare;
               if (uiShare != null)
               {
                   uiShare.OpenShare();
               }
           });
            UIManager.GetInstance().ShowUI("UIPanelLevelEnd", () =>
            {
                (UIManager.GetInstance().GetUI("UIPanelLevelEnd") as UIPanelLevelEnd).ShowEnd(isWin);
            });
            // The flag is cleared after one request, so each request yields at most one
            // interstitial; the empty callback means nothing waits on it.
            if (gameController.IsNeedFullAd)
            {
                AdManager.Instance.ShowFullAd(()=>{});
                gameController.IsNeedFullAd = false;
            }
        }
    }
}
