/*
 * Result panel for an opened red packet: showing it blocks play, Info displays the amount and
 * credits it to the saved data, and the close button plays click sound 0, gives play back and
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using proParkingTycoon;

namespace proGiveMeALoop
{
    /// <summary>
    /// Reward result: shows the amount won and adds it to the balance.
    /// </summary>
    public class PanelRedPackEnd : BasePanel
    {
        Button btnClose;
        Text txtMoney;

        HB_JsonData data;

        public PanelRedPackEnd()
        {
            ABpath("Panel_New/PanelRedPackEnd");
        }

        /// <summary>
        /// Call only after the panel is shown, since _OnInit sets data and txtMoney; each call
        /// counts one more opening in both counters and saves at once. Example: 1.5 is shown as
        /// "1.50元".
        /// </summary>
        public void Info(float money)
        {
            txtMoney.text = money.ToString("f2") + "元";
            data.TotleRedMoney += money;
            data.dayOpenHBCount++;
            data.openHBCount++;
            data.isOpenRedPacket = true;
            Singleton<HB_DataManager>.Instance.SaveByJson();
        }

        protected override void _OnInit()
        {
            data = Singleton<HB_DataManager>.Instance.data;

            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            txtMoney = m_myGo.transform.Find("Bg/txtMoney").GetComponent<Text>();

            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(this.__BtnClose);
        }

        void __BtnClose()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelRedPackEnd>();
        }

        protected override void _RemoveAtAll()
        {

        }
    }
}
