/// <summary>
/// Targets by tag. Each name is compared with GameObject tags through ToString(), so a name must
/// be spelled exactly as its tag.
/// </summary>
public enum EnumTargetsTag
{
    enemy,
    I_Tower
}
