/*
 * Daily sign-in panel: on opening it reads the saved data, shows the count and blocks play; the
 * sign button either records today and saves or shows a toast, and closing plays click sound 0,
 * gives play back and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using proParkingTycoon;

namespace proGiveMeALoop
{
    /// <summary>
    /// Daily sign-in: one sign per day, counted in signCount.
    /// </summary>
    public class PanelSign_New : BasePanel
    {
        Button btnClose;
        Button btnSign;
        Text txtCount;

        HB_JsonData data;

        public PanelSign_New()
        {
            ABpath("Panel_New/PanelSign_New");
        }

        protected override void _OnInit()
        {
            data = Singleton<HB_DataManager>.Instance.data;

            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            btnSign = m_myGo.transform.Find("Bg/btnSign").GetComponent<Button>();
            txtCount = m_myGo.transform.Find("Bg/txtCount").GetComponent<Text>();
            // Runs only after txtCount is found and data is read, since UpdateUI needs both.
            UpdateUI();

            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(this.__BtnClose);
            btnSign.onClick.AddListener(this.__BtnSign);
        }

        void UpdateUI()
        {
            // Example: a signCount of 3 gives "已签到3天".
            txtCount.text = "已签到" + data.signCount + "天";
        }

        void __BtnSign()
        {
            // Only a false answer from JudgeTime for the stored signDate lets a sign through; the
            // date is replaced before saving, so the next press sees today's date.
            if (!Singleton<HB_DataManager>.Instance.JudgeTime(data.signDate))
            {
                data.signDate = GameSign.getCurrentDate();
                data.signCount++;
                Singleton<HB_DataManager>.Instance.SaveByJson();
                UpdateUI();
            }
            else
            {
                LyGames.showToast("今天已经签到过了");
            }
        }

        void __BtnClose()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelSign_New>();
        }

        protected override void _RemoveAtAll()
        {

        }
    }
}
