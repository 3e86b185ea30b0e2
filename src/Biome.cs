/*
 * Holds one biome's art set and hands out random backgrounds and clouds from it.
 */
using UnityEngine;

public class Biome : GameClass
{
    public BiomeType biomeType;
    public Background blendBackground;

    public Background[] backgrounds;
    public double backgroundDistance;
    public Sprite sky;
    public Cloud[] clouds;

    public Background GetRandomBackground()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length - 1
        // can be picked.
        return backgrounds[Random.Range(0, backgrounds.Length)];
    }

    public Cloud GetRandomCloud()
    {
        return clouds[Random.Range(0, clouds.Length)];
    }
}
