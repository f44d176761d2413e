// Stand-in for the game's own classes (SLZ.VRMK).
using UnityEngine;

namespace SLZ.VRMK;

public record Avatar : Component;

public record PlayerAvatarArt : Component
{
    public bool hairShown;
    public void EnableHair() => hairShown = true;
    public void DisableHair() => hairShown = false;
}
