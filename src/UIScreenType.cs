/// <summary>
/// Names the menu's screens; each UIScreen's screenID holds one.
/// </summary>
public enum UIScreenType
{
    MainMenu,
    Settings,
    LevelSelection,
    WeaponSelection,
    Loading,
    Store
}
