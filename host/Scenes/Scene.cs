using System.Reflection;
using UnityEngine;

/// <summary>What a scene file holds, written as code: objects, their scripts and the references between them.</summary>
public static class Scene
{
    /// <summary>A new scene object with the given script, under the given parent.</summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static T Make<T>(string name, Component parent) where T : Component, new() => Make<T>(name, parent.transform);

    /// <summary>An empty object, e.g. a panel that holds others.</summary>
    public static Transform Node(string name, Component parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.transform;
    }

    /// <summary>A prefab: an object tree kept out of the scene, for the scripts to instantiate.</summary>
    public static T Prefab<T>(string name) where T : Component, new() => GameObject.Prefab(name).AddComponent<T>();

    /// <summary>Gives the script's empty engine fields blank objects under the given panel, as the scene loader would under the script.</summary>
    public static T Blanks<T>(T script, Transform under) where T : MonoBehaviour
    {
        Deserializer.Fill(script, under);
        return script;
    }

    /// <summary>Wires the button's click to the script's public handler, with the argument it passes, as the scene file does.</summary>
    public static T Wire<T>(T button, MonoBehaviour script, string handler, object argument = null) where T : Component
    {
        Click click = button.gameObject.AddComponent<Click>();
        click.script = script;
        click.handler = handler;
        click.argument = argument?.ToString();
        return button;
    }

    /// <summary>The UI parts a panel holds, each with its own object: expandables, icons, bars and button rows.</summary>
    static readonly System.Type[] partTypes =
    {
        typeof(Expandable), typeof(UICharacterIcon), typeof(ProgressBar), typeof(UpgradeButton), typeof(ResearchButton),
        typeof(ItemButton), typeof(AchievementButton), typeof(CheatButton), typeof(MineButton), typeof(ShopButton),
        typeof(SeasonalRewardButton), typeof(PerkButton), typeof(BundleHolder),
    };

    /// <summary>Gives each of the script's empty part fields its own object (named after the field) under the panel, and their parts theirs.</summary>
    public static void Parts(MonoBehaviour script, Transform under)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (System.Array.IndexOf(partTypes, field.FieldType) >= 0 && field.GetValue(script) == null)
            {
                MonoBehaviour part = (MonoBehaviour)new GameObject(field.Name).AddComponent(field.FieldType);
                part.transform.SetParent(under, false);
                field.SetValue(script, part);
                Parts(part, part.transform);
            }
    }
}
