/// <summary>
/// Kinds of popup: one button, two buttons, or loading.
/// </summary>
public enum UIPopupType
{
    OneButtonPopup,
    TwoButtonPopup,
    LoadingPopup
}
