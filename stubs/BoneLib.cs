// Stand-in for BoneLib's player.
namespace BoneLib;

public static class Player
{
    public static UnityEngine.Transform playerHead;
    public static SLZ.VRMK.Avatar currentAvatar;
    public static SLZ.VRMK.Avatar GetCurrentAvatar() => currentAvatar;
}
