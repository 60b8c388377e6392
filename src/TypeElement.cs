/// <summary>
/// Element of a damage. none is the default and has no opposite element.
/// </summary>
public enum TypeElement
{
    none,
    physics,
    fire,
    water,
    air,
    earth,
    light,
    darkness
}
