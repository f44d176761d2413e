// Stand-in for Unity (UnityEngine): an in-memory scene.
namespace UnityEngine;

public record struct Vector3(float x, float y, float z);

public record struct Quaternion(float x, float y, float z, float w);

public enum Color { white }

public enum StereoTargetEyeMask { None, Both }

[Flags]
public enum DepthTextureMode { Depth = 1, MotionVectors }

public static class Time
{
    public static float deltaTime;
}

public class GameObject
{
    public static List<GameObject> scene = [];
    private List<Component> components = [];
    public string name;
    private bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => scene.Find(obj => obj.active && obj.name == name);
    /// <summary>
    /// Removes the object at once, unlike Unity, which destroys it at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj) => scene.Remove(obj);

    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name + "(Clone)");
        copy.components = original.components.ConvertAll(component => component with { gameObject = copy });
        return copy;
    }

    public static implicit operator bool(GameObject obj) => scene.Contains(obj);
    public override string ToString() => name;
}

public record Component
{
    public GameObject gameObject;
    public string name => gameObject.name;
    public Transform transform => gameObject.transform;
    public sealed override string ToString() => name;
}

public record Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public record Camera : Component
{
    public StereoTargetEyeMask stereoTargetEye = StereoTargetEyeMask.Both;
    public DepthTextureMode depthTextureMode;
    /// <summary>
    /// These fields start at zero here, unlike a new Unity camera, whose field of view is 60 and
    /// clip planes 0.3 and 1000.
    /// </summary>
    public float depth, fieldOfView, farClipPlane, nearClipPlane;
}
