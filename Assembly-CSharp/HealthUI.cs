/// <summary>
/// Each value's number indexes GameDataManager.healthUIs, so Light selects element 0.
/// </summary>
public enum HealthUI
{
    Light
}
