// Stand-in for BoneLib's BoneMenu.
using UnityEngine;

namespace BoneLib.BoneMenu.Elements;

public static class MenuManager
{
    public static List<MenuCategory> categories = [];

    /// <summary>
    /// The color argument is ignored in this stub, unlike BoneMenu, which shows each element in its
    /// given color.
    /// </summary>
    public static MenuCategory CreateCategory(string name, Color color)
    {
        categories.Add(new MenuCategory(name));
        return categories[^1];
    }
}

public class MenuElement(string name)
{
    public string name = name;
}

public class MenuCategory(string name) : MenuElement(name)
{
    public List<MenuElement> elements = [];

    public SubPanelElement CreateSubPanel(string name, Color color)
    {
        elements.Add(new SubPanelElement(name));
        return (SubPanelElement)elements[^1];
    }

    public void CreateFunctionElement(string name, Color color, Action action) => elements.Add(new FunctionElement(name, action));

    public void CreateFloatElement(string name, Color color, float value, float increment, float min, float max, Action<float> callback)
        => elements.Add(new FloatElement(name, value, increment, min, max, callback));
}

public class SubPanelElement(string name) : MenuCategory(name);

public class FunctionElement(string name, Action action) : MenuElement(name)
{
    public void Press() => action();
}

public class FloatElement(string name, float value, float increment, float min, float max, Action<float> callback) : MenuElement(name)
{
    public float value = value;
    public float min = min, max = max;
    public void Step(int direction) => callback(value = Math.Clamp(value + direction * increment, min, max));
}
