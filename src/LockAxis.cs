/// <summary>
/// Names one of three axes; implicit values are x=0, y=1, z=2.
/// </summary>
public enum LockAxis
{
    x,
    y,
    z,
}
