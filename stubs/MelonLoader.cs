// Stand-in for MelonLoader.
using System.Reflection;

namespace MelonLoader;

public abstract class MelonMod
{
    public virtual void OnInitializeMelon()
    {
    }

    public virtual void OnUpdate()
    {
    }
}

public class MelonInfoAttribute(Type type, string name, string version, string author) : Attribute
{
    public Type SystemType = type;
    public string Name = name, Version = version, Author = author;
}

public static class Melon<T>
{
    public static class Logger
    {
        /// <summary>
        /// Prints to the console only, without MelonLoader's timestamp and log file.
        /// </summary>
        public static void Msg(string text) => Console.WriteLine($"[{typeof(T).Assembly.GetCustomAttribute<MelonInfoAttribute>().Name}] {text}");
    }
}
