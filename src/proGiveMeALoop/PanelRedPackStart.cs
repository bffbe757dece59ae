/*
 * Shows a reward popup that plays a video ad and hands the reward amount to the follow-up panel.
 * _OnInit reads the shared HB_JsonData. It shows either imgXinRen or imgGongXi depending on
 * isXinRen, and it blocks player input. If the ad reports a reward, OnRedPackAdReward picks an
 * amount from a tier set by the running total, swaps this panel for PanelRedPackEnd, and saves the
 * updated counters. Closing instead counts a skip and re-enables play, and destroying the panel
 * clears isXinRen so later openings show imgGongXi.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using proParkingTycoon;


namespace proGiveMeALoop
{
    public partial class PanelRedPackStart : BasePanel
    {

        Button btnClose;
        Button btnLingQu;

        HB_JsonData data;

        float money;
        GameObject imgGongXi;
        GameObject imgXinRen;

        public PanelRedPackStart()
        {
            ABpath("Panel_New/PanelRedPackStart");
        }

        protected override void _OnInit()
        {
            data = Singleton<HB_DataManager>.Instance.data;

            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            btnLingQu = m_myGo.transform.Find("Bg/btnLingQu").GetComponent<Button>();
            imgGongXi = m_myGo.transform.Find("Bg/imgGongXi").gameObject;
            imgXinRen = m_myGo.transform.Find("Bg/imgXinRen").gameObject;
            // The two images are mutually exclusive, so exactly one is visible for any value of
            // isXinRen.
            imgXinRen.SetActive(data.isXinRen);
            imgGongXi.SetActive(!data.isXinRen);

            // Input stays blocked while the popup is open; __BtnClose is the path here that sets
            // it back to true.
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(this.__BtnClose);
            btnLingQu.onClick.AddListener(this.__BtnLingQu);
        }

        protected override void _OnDestroy()
        {
            base._OnDestroy();
            // Clearing the flag only on destroy keeps the first-time image for the whole life of
            // this instance, and saving makes the change persist.
            data.isXinRen = false;
            Singleton<HB_DataManager>.Instance.SaveByJson();
        }

        protected override void _RemoveAtAll()
        {

        }

        void __BtnLingQu()
        {
            // The ad result arrives later through the callback, and only a true argument produces
            // a reward.
            welvabex.LyAds.openAd("video", null, new welvabex.OnAdClosedCallback(OnRedPackAdReward));
        }

        void __BtnClose()
        {
            // Counts consecutive closes without a reward; a rewarded ad resets it to 0.
            data.closePageCount++;
            Singleton<HB_DataManager>.Instance.SaveByJson();
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelRedPackStart>();
        }

        void OnRedPackAdReward(bool isReward)
        {
            if (isReward)
            {
                // Example: with a total of 60, a draw from 5 to 12 over 6 would push the total
                // past 66, so it is redrawn from 0.8 to 1.5. At 70 the range is 0.8 to 1.5, at 80
                // it is 0.3 to 0.6, and above 85 it is 0.04 to 0.08.
                if (data.TotleRedMoney <= 65)
                {
                    money = UnityEngine.Random.Range(5f, 12f);
                    if (data.TotleRedMoney + money > 66)
                    {
                        money = UnityEngine.Random.Range(0.8f, 1.5f);
                    }
                }
                else if (data.TotleRedMoney > 65 && data.TotleRedMoney <= 75)
                {
                    money = UnityEngine.Random.Range(0.8f, 1.5f);
                }
                else if (data.TotleRedMoney > 75 && data.TotleRedMoney <= 85)
                {
                    money = UnityEngine.Random.Range(0.3f, 0.6f);
                }
                else
                {
                    money = UnityEngine.Random.Range(0.04f, 0.08f);
                }
                // The amount is only passed to PanelRedPackEnd through Info; TotleRedMoney is not
                // changed here.
                UIManager.Instance.HidePanel<PanelRedPackStart>();
                UIManager.Instance.ShowPanel<PanelRedPackEnd>(panelLevel.Normal);
                UIManager.Instance.GetPanel<PanelRedPackEnd>().Info(money);

                data.vedioCount++;
                data.closePageCount = 0;
                Singleton<HB_DataManager>.Instance.SaveByJson();
            }
        }
    }

}
