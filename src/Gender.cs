/// <summary>
/// UNKNOW is 0, the default value; MALE is 1, FEMALE 2.
/// </summary>
public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}
