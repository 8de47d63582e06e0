/// <summary>
/// Three gender values; UNKNOW is zero and so the enum default.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
}
