/*
 * Registers under ControllerType.Luanch; its Init does nothing.
 */
using UnityEngine;

public class LaunchController : IController
{
    public ControllerType GetControllerType()
    {
        return ControllerType.Luanch;
    }

    public void Init()
    {
        
    }
}
