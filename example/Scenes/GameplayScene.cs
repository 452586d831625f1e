namespace Example
{
    /// <summary>Scn_Gameplay.</summary>
    public static class GameplayScene
    {
        public static void Build()
        {
            Persistent.Build();
        }
    }
}
