public static partial class Scenes
{
    static void BuildMainMenu() { }
    static void BuildLevelMap() { }
    static void BuildLevel(int level) { }
}
