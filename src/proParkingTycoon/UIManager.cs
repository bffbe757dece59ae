/*
 * Keeps at most one open panel per type. ShowPanel builds the root and its Normal and Tips
 * children on first use, instantiates the panel's prefab from Resources under the child named by
 * the level, and opens it; HidePanel closes the panel, destroys its object and forgets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace proParkingTycoon
{
    /// <summary>
    /// Opens and closes panels under one root a level; Tips is drawn above Normal, and a panel shown
    /// later above the earlier ones.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private GameObject m_canvas;
        private readonly Dictionary<Type, BasePanel> m_panels = new Dictionary<Type, BasePanel>();

        protected override void Init()
        {
        }

        protected override void UnInit()
        {
            m_panels.Clear();
        }

        public T ShowPanel<T>(panelLevel level) where T : BasePanel, new()
        {
            // An open panel is returned as it is, even if a different level is asked for.
            T panel = GetPanel<T>();
            if (panel != null)
            {
                return panel;
            }
            // This test is also true after the root was destroyed, so a new root is built.
            if (!m_canvas)
            {
                m_canvas = new GameObject("Canvas");
                new GameObject(panelLevel.Normal.ToString()).transform.SetParent(m_canvas.transform);
                new GameObject(panelLevel.Tips.ToString()).transform.SetParent(m_canvas.transform);
            }
            panel = new T();
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(panel.AbPath));
            go.name = typeof(T).Name;
            // The level's name must match a child made above, and only Normal and Tips exist
            // there.
            go.transform.SetParent(m_canvas.transform.Find(level.ToString()));
            // Registered before Open, so GetPanel already finds the panel from inside its own
            // _OnInit.
            m_panels[typeof(T)] = panel;
            panel.Open(go);
            return panel;
        }

        public void HidePanel<T>() where T : BasePanel
        {
            T panel = GetPanel<T>();
            if (panel == null)
            {
                return;
            }
            panel.Close();
            // Close runs first, so the panel's steps still see its objects before they are
            // destroyed.
            UnityEngine.Object.Destroy(panel.MyGo);
            m_panels.Remove(typeof(T));
        }

        public T GetPanel<T>() where T : BasePanel
        {
            BasePanel panel;
            return m_panels.TryGetValue(typeof(T), out panel) ? (T)panel : null;
        }
    }
}
