/// <summary>
/// An empty UIBase subclass; all behaviour is inherited.
/// </summary>
public class UI_SplashScreen : UIBase
{
}
