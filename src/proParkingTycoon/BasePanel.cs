/*
 * Base of every panel UIManager opens: a subclass sets its Resources path in its constructor with
 * ABpath, Open hands it the instantiated root and then runs _OnInit before _AddEvent, and Close
 * runs _RemoveAtAll before _OnDestroy.
 */
using UnityEngine;

namespace proParkingTycoon
{
    /// <summary>
    /// A UI panel: its prefab's Resources path, its instantiated root, and the steps UIManager runs.
    /// </summary>
    public abstract class BasePanel
    {
        protected GameObject m_myGo;
        private string m_abPath;

        protected void ABpath(string path)
        {
            m_abPath = path;
        }

        internal string AbPath => m_abPath;

        internal GameObject MyGo => m_myGo;

        internal void Open(GameObject go)
        {
            // Set first, because subclasses find their children through m_myGo in _OnInit.
            m_myGo = go;
            _OnInit();
            _AddEvent();
        }

        internal void Close()
        {
            _RemoveAtAll();
            _OnDestroy();
        }

        protected virtual void _OnInit()
        {
        }

        protected virtual void _AddEvent()
        {
        }

        protected virtual void _OnDestroy()
        {
        }

        protected abstract void _RemoveAtAll();
    }
}
