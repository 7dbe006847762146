/// <summary>
/// Events handed to analytics through IntegrationManager.GameEvent.
/// </summary>
public enum EventName
{
    MoreAppRefuse,
    SettingsShown,
    ExitShown
}
