/// <summary>
/// How a spell is aimed: at one monster, at a point on the ground, or at once without aiming.
/// </summary>
public enum TypeScaleUsingSkill
{
    one,
    area,
    all
}
