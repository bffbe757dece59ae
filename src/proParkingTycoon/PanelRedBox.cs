/*
 * Grants a red-packet amount for watching a rewarded video, up to a daily count shown on the
 * panel, with the same 14-day countdown text as the lottery. The reward callback draws the amount
 * from a range set by the player's total red-packet money and shows it on the result panel. It
 * then decrements the daily box count, counts the video and saves. Player input through
 * BSKPlayerCtrl.isCanPlay stays off while the panel is open and is restored on close.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using System;
using DG.Tweening;

namespace proParkingTycoon
{
    public partial class PanelRedBox : BasePanel
    {
        public Button btnClose;

        private HB_JsonData data;

        private GameData _GameData;
        private Button btnLingQu;
        private float __money;
        private Text txtTip;
        private Text txtCount;
        private int _day;
        private int _hour;

        public void UpdateUI()
        {
            txtCount.text = "" + data.dayBoxCount;

        }
        public PanelRedBox()
        {
            ABpath("Panel_New/PanelRedBox");
        }

        protected override void _OnInit()
        {
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
            data = HB_DataManager.Instance.data;
            _GameData = global::DataManager.Instance.data;
            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            btnLingQu = m_myGo.transform.Find("Bg/btnLingQu").GetComponent<Button>();
            txtCount = m_myGo.transform.Find("Bg/txtCount").GetComponent<Text>();
            txtTip = m_myGo.transform.Find("Bg/txtTip").GetComponent<Text>();
            MainManager.Instance.RegisterUpdate(__Update);
            _day = 14 - GameSign.getIntervalDay(data.firstLoadDate, GameSign.getCurrentDate());
            _hour = 24 - System.DateTime.Now.Hour;
            if (_day == 0 && _hour == 0)
            {
                txtTip.text = "";
            }
            else
            {
                txtTip.text ="该活动将于" + _day + "天"+_hour+"小时后结束";
            }
            UpdateUI();

        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(__BackHome);
            btnLingQu.onClick.AddListener(_BtnLingQu);
        }

        /// <summary>
        /// Re-applies the input block every frame, so it overrides any change made elsewhere while
        /// this update is registered.
        /// </summary>
        private void __Update()
        {
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
        }

        private void __BackHome()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPacketMain>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelRedBox>();
        }

        protected override void _RemoveAtAll()
        {
            MainManager.Instance.UnregisterUpdate(__Update);
        }

        void _BtnLingQu()
        {
            // No shown callback is passed, so only the close result decides anything here.
            LyAds.openAd("video", null, new OnAdClosedCallback(OnBoxAdReward));
        }

        void OnBoxAdReward(bool isReward)
        {
            if (isReward)
            {
               
                // At a total of 65 or less, a large draw of 5 to 12 is kept only if it leaves the
                // total at most 66. For example, a total of 60 drawing 8 would reach 68, so the
                // amount is redrawn from 0.8 to 1.5. Higher brackets use smaller ranges, down to
                // 0.04 to 0.08 above 85.
                if (data.TotleRedMoney <= 65)
                {
                    __money = UnityEngine.Random.Range(5f, 12);
                    if (data.TotleRedMoney + __money > 66)
                    {
                        __money = UnityEngine.Random.Range(0.8f, 1.5f);
                    }
                }
                else if (data.TotleRedMoney > 65 && data.TotleRedMoney <= 75)
                {
                    __money = UnityEngine.Random.Range(0.8f, 1.5f);
                }
                else if (data.TotleRedMoney > 75 && data.TotleRedMoney <= 85)
                {
                    __money = UnityEngine.Random.Range(0.3f, 0.6f);
                }
                else
                {
                    __money = UnityEngine.Random.Range(0.04f, 0.08f);
                }
                // The result panel is shown with the amount before the count drops and the data is
                // saved.
                UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPackEnd>(panelLevel.Normal);
                UIManager.Instance.GetPanel<proGiveMeALoop.PanelRedPackEnd>().Info(__money);
                data.dayBoxCount--;
                 data.vedioCount++;
                HB_DataManager.Instance.SaveByJson();
                HB_DataManager.Instance.UpdateWithdrawTaskDate(TaskDateType.boxLottery);
                UpdateUI();
            }
        }
    }
}
