/// <summary>
/// Names four biome kinds: grassland, forest, snow and desert.
/// </summary>
public enum BiomeType
{
    Grassland,
    Forest,
    Snow,
    Desert
}
