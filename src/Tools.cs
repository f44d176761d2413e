/*
 * Adds a BoneMenu category with two tools: a flat spectator camera spawned at the player's head
 * pose with a menu-set field of view, and a copy of the current avatar made after a delay. Menu
 * callbacks only change state; OnUpdate counts the delay down each frame and calls CloneAvatar
 * once it has run out. Spawn, destroy and the field-of-view update all look the camera up by the
 * name "CineTools_Camera", while cineCamera keeps the component set at the last spawn.
 */
using BoneLib;
using BoneLib.BoneMenu;
using BoneLib.BoneMenu.Elements;
using MelonLoader;
using SLZ.VRMK;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[assembly: MelonInfo(typeof(BLCinematicTools.Tools), "BLCinematicTools", "1.0.0", null)]

namespace BLCinematicTools
{
    public class Tools : MelonMod
    {
        public override void OnInitializeMelon()
        {
            base.OnInitializeMelon();
            MenuCategory mainCategory = MenuManager.CreateCategory("Cinematic Tools", Color.white);
            SubPanelElement cameraPanel = mainCategory.CreateSubPanel("Custom Camera", Color.white);
            // The slider moves in steps of 1 between 0 and 180, and each change goes through
            // UpdateCamera, which both stores the value and applies it to a live camera.
            cameraPanel.CreateFloatElement("Field of View", Color.white, cineCamFoV, 1f, 0f, 180f, (value) => UpdateCamera(value));
            cameraPanel.CreateFunctionElement("Spawn Camera", Color.white, () =>
            {
                // Destroying any earlier camera first means at most one object carries this name,
                // so later name lookups find the current camera.
                var oldCamera = GameObject.Find("CineTools_Camera");
                if (oldCamera)
                {
                    GameObject.Destroy(oldCamera);
                }
                var head = Player.playerHead.transform;
                var cameraObject = new GameObject("CineTools_Camera");
                if (cameraObject != null)
                {
                    // The object stays inactive while components and settings are added and is
                    // switched on only at the end.
                    cameraObject.SetActive(false);
                    cameraObject.transform.position = head.position;
                    cameraObject.transform.rotation = head.rotation;
                    Camera cam = cameraObject.AddComponent<Camera>();
                    cineCamera = cam;
                    UniversalAdditionalCameraData additionalCameraData = cameraObject.AddComponent<UniversalAdditionalCameraData>();
                    // Turning off XR rendering and the stereo eye target makes this a single
                    // non-VR view, and depth 100 draws it after cameras with lower depth.
                    additionalCameraData.allowXRRendering = false;
                    cam.stereoTargetEye = StereoTargetEyeMask.None;
                    cam.depth = 100f;
                    cam.depthTextureMode = DepthTextureMode.Depth;
                    cam.depthTextureMode |= DepthTextureMode.MotionVectors;
                    cam.fieldOfView = cineCamFoV;
                    cam.farClipPlane = 10000f;
                    cam.nearClipPlane = 0.01f;
                    cameraObject.SetActive(true);
                }
            }
        );
            cameraPanel.CreateFunctionElement("Destroy Camera", Color.white, () =>
            {
                var cameraObject = GameObject.Find("CineTools_Camera");
                if (cameraObject)
                {
                    GameObject.Destroy(cameraObject);
                }
            }
        );
            SubPanelElement clonePanel = mainCategory.CreateSubPanel("Clone Avatar", Color.white);
            // Each change stores the slider value plus 0.01, so a setting of 0 waits 0.01 seconds;
            // the starting value of 1 has no offset until the slider is moved.
            clonePanel.CreateFloatElement("Capture Delay", Color.white, avatarCloneWait, 1f, 0f, 999f, (value) => avatarCloneWait = value + 0.01f);
            clonePanel.CreateFunctionElement("Dupe Avatar", Color.white, () =>
            {
                avatarCloneWaitTimer = avatarCloneWait;
                bCloneTimerRunning = true;
            }
        );
        }
        public override void OnUpdate()
        {
            base.OnUpdate();
            if (bCloneTimerRunning)
            {
                // With a delay of 1.01 at 60 frames per second, about 61 frames subtract time, and
                // the clone happens on the first frame that sees the timer at or below zero.
                if (avatarCloneWaitTimer > 0f)
                {
                    avatarCloneWaitTimer -= Time.deltaTime;
                }
                else
                {
                    bCloneTimerRunning = false;
                    avatarCloneWaitTimer = avatarCloneWait;
                    CloneAvatar();
                    return;
                }
            }
        }
        private float avatarCloneWait = 1f;
        private float avatarCloneWaitTimer = 1f;

        private bool bCloneTimerRunning = false;

        private Camera cineCamera = null;
        private float cineCamFoV = 90f;

        public void CloneAvatar()
        {
            avatarCloneWaitTimer = avatarCloneWait;
            var rig = GameObject.Find("[ArtOutputRig (Marrow1)]").transform;

            var rigManager = GameObject.Find("[RigManager (Blank)]");
            // Hair is switched on only around the Instantiate call, so the copy is made while hair
            // is enabled, and it is switched off again afterward.
            PlayerAvatarArt pArt = rigManager.GetComponent<PlayerAvatarArt>();
            pArt.EnableHair();
            SLZ.VRMK.Avatar currentAvatar = Player.GetCurrentAvatar();
            // The avatar object is found by its name, so the first scene object with that name is
            // the one copied.
            GameObject avatarObject = GameObject.Find(currentAvatar.name);
            GameObject instantiatedAvatar = GameObject.Instantiate(avatarObject);
            instantiatedAvatar.transform.position = rig.position;
            instantiatedAvatar.transform.rotation = rig.rotation;
            Melon<Tools>.Logger.Msg("Found: " + avatarObject + " avatar and instantiated!");
            pArt.DisableHair();
        }
        public void UpdateCamera(float fov)
        {
            cineCamFoV = fov;
            var cameraObject = GameObject.Find("CineTools_Camera");
            if (cameraObject)
            {
                // The name lookup only checks that a camera exists; the change is applied through
                // the stored cineCamera reference.
                cineCamera.fieldOfView = cineCamFoV;
            }
        }
    }
}
