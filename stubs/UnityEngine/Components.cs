// Stand-in for UnityEngine's data-only components and assets: no renderer, physics, cloth or
// audio device runs behind them; they keep the values the scripts set.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;

        /// <summary>A renderer without one gets a default material, as in Unity.</summary>
        public Material material { get => m_material ??= new Material { name = "Default-Material" }; set => m_material = value; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class SphereCollider : Component { }

    public struct ClothSphereColliderPair
    {
        public SphereCollider first;
    }

    public class Cloth : Component
    {
        public ClothSphereColliderPair[] sphereColliders = new ClothSphereColliderPair[0];
    }

    public class Camera : Behaviour { }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying stays true from Play until Stop, even for a clip that does not loop; in
        /// Unity it turns false once the clip has played out.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
