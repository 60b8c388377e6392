/// <summary>
/// Language index. The order matches AvtomaticTranslate.languages, because the value is cast to
/// an index into that list.
/// </summary>
public enum language
{
    Russian,
    English,
    German,
    French,
    Portuguese,
    Chinese,
    Japanese,
    Korean
}
