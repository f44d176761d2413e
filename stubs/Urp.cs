// Stand-in for URP (UnityEngine.Rendering.Universal).
namespace UnityEngine.Rendering.Universal;

public record UniversalAdditionalCameraData : Component
{
    public bool allowXRRendering = true;
}
