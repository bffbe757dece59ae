// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): no touch screen. The host reports a touch at a
// screen point over an object (or nothing) with EasyTouch.Touch.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public GameObject pickedObject;
        public int fingerIndex;
        public Vector2 position;

        /// <summary>The screen point at depth z, mapped 1:1.</summary>
        public Vector3 GetTouchToWorldPoint(float z) => new Vector3(position.x, position.y, z);
    }

    public class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event SimpleTapHandler On_SimpleTap;

        static readonly List<Camera> s_cameras = new List<Camera>();
        static bool s_autoSelect = true;
        static LayerMask s_pickableLayers = -1;

        public static void AddCamera(Camera cam, bool guiCam = false) { if (!s_cameras.Contains(cam)) s_cameras.Add(cam); }
        public static void RemoveCamera(Camera cam) => s_cameras.Remove(cam);
        public static void SetEnableAutoSelect(bool enable) => s_autoSelect = enable;
        public static void SetAutoUpdatePickedObject(bool value) { }
        public static LayerMask Get3DPickableLayer() => s_pickableLayers;
        public static void Set3DPickableLayer(LayerMask mask) => s_pickableLayers = mask;

        /// <summary>Host: a finger touches the screen point over an object seen by a camera, then lifts (a tap).
        /// The object is picked only with auto-select on, its layer pickable and its camera registered.</summary>
        public static void Touch(Vector2 position, GameObject over, Camera seenBy, int fingerIndex = 0)
        {
            bool picked = over != null && s_autoSelect && (s_pickableLayers & (1 << over.layer)) != 0 && s_cameras.Contains(seenBy);
            var gesture = new Gesture { position = position, fingerIndex = fingerIndex, pickedObject = picked ? over : null };
            On_TouchStart?.Invoke(gesture);
            On_SimpleTap?.Invoke(gesture);
        }

        internal static void ResetState()
        {
            On_TouchStart = null;
            On_SimpleTap = null;
            s_cameras.Clear();
            s_autoSelect = true;
            s_pickableLayers = -1;
        }
    }
}
