/// <summary>
/// Three gender values, with UNKNOW first so it is the default.
/// </summary>
public enum TDGender
{
    UNKNOW,
    MALE,
    FEMALE
}
