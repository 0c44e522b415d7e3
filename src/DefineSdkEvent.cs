/// <summary>
/// SDK 统计事件名: SDKConroller 以成员名 (ToString) 作为事件名上报
/// </summary>
public enum DefineSdkEvent
{
}
