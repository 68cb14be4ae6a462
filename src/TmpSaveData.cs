/// <summary>
/// Values kept for this session only, not saved.
/// </summary>
public static class TmpSaveData
{
    public static int buyRandomProp = 0;
}
