//控制器类型
public enum ControllerType
{
    Game,
    Luanch,
    /// <summary>
    /// EnergyController.Init fetches the PlayerController by this value.
    /// </summary>
    Player,
    GameLevel,
    Energy,
}
