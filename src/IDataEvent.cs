/// <summary>
/// 数据上报通道. GameDataSender hands every event to the one it was given.
/// </summary>
public interface IDataEvent
{
    void Init();

    void Send(string str);
}
