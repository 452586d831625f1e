namespace Example
{
    /// <summary>Scn_Shop.</summary>
    public static class ShopScene
    {
        public static void Build()
        {
            Persistent.Build();
        }
    }
}
