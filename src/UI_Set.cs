/// <summary>
/// Adds no fields or methods; it relies entirely on UIBase.
/// </summary>
public class UI_Set : UIBase
{
}
