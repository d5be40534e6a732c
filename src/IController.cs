/// <summary>
/// A controller. GameManager creates every controller, calls Init in list order and finds them by type.
/// </summary>
public interface IController
{
    ControllerType GetControllerType();

    void Init();
}
