/// <summary>
/// Declares no members of its own, so it behaves only as UIBase does.
/// </summary>
public class UI_Loading : UIBase
{
}
