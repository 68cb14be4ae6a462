/// <summary>
/// Declares no members of its own, so it behaves only as UIBase does.
/// </summary>
public class UI_Guide_Finger : UIBase
{
}
