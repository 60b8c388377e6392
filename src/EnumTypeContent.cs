/// <summary>
/// Kind of content. The values are cast to int as list indices, so the numbers are fixed.
/// </summary>
public enum EnumTypeContent
{
    monster = 0,
    tower = 1,
    spell = 2
}
