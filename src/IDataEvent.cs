/// <summary>
/// A channel that reports events. GameDataSender hands every event to the one it was given.
/// </summary>
public interface IDataEvent
{
    void Init();

    void Send(string str);
}
