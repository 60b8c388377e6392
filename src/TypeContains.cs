/// <summary>
/// What a text field keeps. all filters nothing and is the default.
/// </summary>
public enum TypeContains
{
    all,
    onlyString,
    onyNumber
}
