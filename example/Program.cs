// The host's part: the game's scene, loader, menu and frames.
using System.Reflection;
using BoneLib;
using BoneLib.BoneMenu.Elements;
using MelonLoader;
using SLZ.VRMK;
using UnityEngine;

// Load has to run before Menu and before any wait command, because it creates the mod that wait
// updates.
Host.Load();
Console.Write(Host.Menu());
// Runs commands until input ends, and after each prints every scene object's position, rotation
// and, for cameras, field of view.
for (string command; (command = Console.ReadLine()) != null;)
{
    Host.Run(command);
    GameObject.scene.ForEach(obj => Console.WriteLine($"  {obj} {obj.transform.position} {obj.transform.rotation} {obj.GetComponent<Camera>()?.fieldOfView}"));
}

public static class Host
{
    private static MelonMod mod;

    public static void Load()
    {
        // Clearing the scene and the menu first lets Load run again, as each test's constructor
        // does, without leftovers from an earlier load.
        GameObject.scene.Clear();
        MenuManager.categories.Clear();
        Player.playerHead = new GameObject("Head").transform;
        Player.playerHead.position = new(0, 1.7f, 0);
        Player.playerHead.rotation = new(0, 0.6f, 0, 0.8f);
        new GameObject("[RigManager (Blank)]").AddComponent<PlayerAvatarArt>();
        Transform rig = new GameObject("[ArtOutputRig (Marrow1)]").transform;
        rig.position = new(2, 0, 3);
        rig.rotation = new(0, 1, 0, 0);
        Player.currentAvatar = new GameObject("Avatar").AddComponent<Avatar>();
        // Creates the mod type named by the BLCinematicTools assembly's MelonInfo attribute and
        // initializes it, which builds the menu that Menu prints.
        mod = (MelonMod)Activator.CreateInstance(Assembly.Load("BLCinematicTools").GetCustomAttribute<MelonInfoAttribute>().SystemType);
        mod.OnInitializeMelon();
    }

    /// <summary>
    /// Each sub-panel is indented two spaces and its elements four, and sliders add value and
    /// range, as in "Field of View: 90 (0 to 180)".
    /// </summary>
    public static string Menu() => string.Concat(MenuManager.categories.Select(category => category.name + "\n" + string.Concat(category.elements.Cast<MenuCategory>().Select(panel => "  " + panel.name + "\n"
        + string.Concat(panel.elements.Select(element => "    " + element.name + (element is FloatElement slider ? $": {slider.value} ({slider.min} to {slider.max})" : "") + "\n"))))));

    public static void Run(params string[] commands) => Array.ForEach(commands, Run);

    private static void Run(string command)
    {
        // Trailing +, - and spaces are trimmed to find the element, so "Field of View +" finds the
        // slider "Field of View".
        MenuElement found = MenuManager.categories.SelectMany(category => category.elements.Cast<MenuCategory>()).SelectMany(panel => panel.elements)
            .FirstOrDefault(element => element.name == command.TrimEnd('+', '-', ' '));
        // Functions fire only on their exact name and sliders step only with a suffix, so a bare
        // slider name ends at "No such element".
        if (found is FunctionElement function && found.name == command)
        {
            function.Press();
        }
        else if (found is FloatElement slider && found.name != command)
        {
            slider.Step(command.EndsWith('+') ? 1 : -1);
            Console.WriteLine(slider.name + ": " + slider.value);
        }
        else if (command.Split(' ') is ["wait", var seconds])
        {
            // Simulates 50 frames per second at 0.02 s each: "wait 2" runs 100 updates, and the
            // 0.5 bound rounds, so "wait 0.03" (1.5 frames) runs one.
            for (float frame = float.Parse(seconds) * 50f; frame > 0.5f; frame--)
            {
                Time.deltaTime = 0.02f;
                mod.OnUpdate();
            }
        }
        else if (command.Split(' ') is ["move", var x, var y, var z])
        {
            Player.playerHead.position = new(float.Parse(x), float.Parse(y), float.Parse(z));
        }
        else
        {
            Console.WriteLine("No such element: " + command);
        }
    }
}
