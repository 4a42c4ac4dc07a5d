/// <summary>
/// Message kinds for MessageEventSystem.Notify, which logs the value and passes it to the callback.
/// </summary>
public enum EventMessageType
{
    TEST_SHOW_DFP_MOBILE_APP_OPEN_ADS
}
