/*
 * Settings panel that blocks play while open; its music and sound buttons run the same static
 * handlers as PanelRedPacketMain, and closing plays click sound 0, gives play back and hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using proParkingTycoon;

namespace proGiveMeALoop
{
    /// <summary>
    /// Music and sound switches, the same toggles as the main panel's.
    /// </summary>
    public class PanelSetting : BasePanel
    {
        Button btnClose;
        Button btnMusic;
        Button btnSound;

        public PanelSetting()
        {
            ABpath("Panel_New/PanelSetting");
        }

        protected override void _OnInit()
        {
            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            btnMusic = m_myGo.transform.Find("Bg/btnMusic").GetComponent<Button>();
            btnSound = m_myGo.transform.Find("Bg/btnSound").GetComponent<Button>();

            // __BtnClose sets it back; Close and _RemoveAtAll do not, so any other path to
            // HidePanel leaves it false.
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(this.__BtnClose);
            // These are method groups on the type itself, so no PanelRedPacketMain instance is
            // needed for these listeners.
            btnMusic.onClick.AddListener(PanelRedPacketMain.__MusicCol);
            btnSound.onClick.AddListener(PanelRedPacketMain.__SFXCol);
        }

        void __BtnClose()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelSetting>();
        }

        protected override void _RemoveAtAll()
        {

        }
    }
}
