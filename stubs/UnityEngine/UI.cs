// Stand-in for Unity's UI: buttons and their events, texts, images and mesh effects. Nothing is
// drawn; a click comes from the host through EngineHost.Click.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        /// <summary>Listeners added at run time stay with the object they were added to.</summary>
        internal override Component CloneComponent()
        {
            var copy = (Button)base.CloneComponent();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Text : UIBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : UIBehaviour
    {
        public float fillAmount = 1;
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>A text's mesh: a quad of 4 vertices and 6 indices a character.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();

        public int currentVertCount => m_verts.Count;
        public int currentIndexCount => m_indices.Count;

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = m_verts.Count;
            m_verts.AddRange(verts);
            m_indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => m_verts[i] = vertex;

        /// <summary>One vertex an index: six a quad.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_indices) stream.Add(m_verts[i]);
        }
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
    }
}
