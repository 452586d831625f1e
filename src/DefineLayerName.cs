/// <summary>
/// Holds the parallax layer's name as one shared read-only string.
/// </summary>
public static class DefineLayerName
{
	public static readonly string ParallaxLayer = "Parallax";
}
