namespace Play
{
    /// <summary>Scene 1, the game.</summary>
    public static class Scene1
    {
        public static void Build()
        {
        }
    }
}
