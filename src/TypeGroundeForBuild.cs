/// <summary>
/// Kind of ground a tower is built on. No value is read anywhere yet.
/// </summary>
public enum TypeGroundeForBuild
{
}
