/*
 * Runs a wheel lottery unlocked by a rewarded video. The reward callback picks the stop angle up
 * front from a set chosen by the player's total red-packet money, then decrements the daily count
 * and saves. The per-frame update spins the pointer for ContinuousTime seconds at falling speed,
 * then tweens it onto the chosen angle. When the tween completes, __GetMoney maps that angle to an
 * amount and the result panel shows it. Player input through BSKPlayerCtrl.isCanPlay is off while
 * the panel is open and is restored on close.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using System;
using DG.Tweening;

namespace proParkingTycoon
{
    public partial class PanelLottery : BasePanel
    {
        public Button btnClose;

        private bool _isRotate;
        private HB_JsonData data;

        private float _time;
        private Transform ZhiZhen;

        /// <summary>
        /// Length of the free-spin phase in seconds. Speed starts each spin at 2000 degrees per
        /// second, and Angle holds the chosen stop angle that __GetMoney reads later.
        /// </summary>
        private float ContinuousTime = 2f;
        private float Speed = 2000;
        private float Angle = 500;
        /// <summary>
        /// Stop angles for each money bracket. Every value has a case in __GetMoney, so higher
        /// totals land on smaller amounts: Angle_1 gives 10, 5 or 1.5, and Angle_4 gives only 0.04
        /// or 0.08.
        /// </summary>
        private float[] Angle_1 = new float[] { 0, 180, -45 };
        private float[] Angle_2 = new float[] { -135, -45, 135 };
        private float[] Angle_3 = new float[] { 135, -90 };
        private float[] Angle_4 = new float[] { 45, 90 };
        private GameData _GameData;
        private Button btnLottery;
        private Text txtTip;
        private Text txtCount;
        private float money;
        private int _day;
        private int _hour;

        /// <summary>
        /// interactable follows the day's count and isOpenRedPacket, while enabled is toggled
        /// separately around an ad, so a click needs both.
        /// </summary>
        public void UpdateUI()
        {
            txtCount.text = "" + data.dayLotteryCount;
            if (data.isOpenRedPacket&&data.dayLotteryCount>0)
            {
                btnLottery.interactable = true;
            }
            else
            {
                btnLottery.interactable = false;
            }
        }
        public PanelLottery()
        {
            ABpath("Panel_New/PanelLottery");
        }

        protected override void _OnInit()
        {
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
            data = HB_DataManager.Instance.data;
            _GameData = global::DataManager.Instance.data;
            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            btnLottery= m_myGo.transform.Find("btnLottery").GetComponent<Button>();
            txtTip = m_myGo.transform.Find("txtTip").GetComponent<Text>();
            txtCount= m_myGo.transform.Find("txtCount").GetComponent<Text>();
            ZhiZhen = m_myGo.transform.Find("Bg/ZhiZhen").transform;
            MainManager.Instance.RegisterUpdate(__Update);
            // Days left out of 14 since first load, plus the hours left today; for example, 3 days
            // elapsed at 10:00 gives 11 days and 14 hours.
            _day = 14 - GameSign.getIntervalDay(data.firstLoadDate, GameSign.getCurrentDate());
            _hour = 24 - System.DateTime.Now.Hour;
            if (_day == 0 && _hour == 0)
            {
                txtTip.text = "";
            }
            else
            {
                txtTip.text = "该活动将于" + _day + "天" + _hour + "小时后结束";
            }
            UpdateUI();
            btnLottery.enabled = true;
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(__BackHome);
            btnLottery.onClick.AddListener(_BtnLottery);
        }

        private void __Update()
        {
            if (!_isRotate)
            {
                return;
            }
            // Speed falls by 800 per second, so over the 2 s phase it drops from 2000 to about 400
            // degrees per second before the tween takes over.
            if (Time.time < _time)
            {
                Speed -= Time.deltaTime * 800;
                ZhiZhen.transform.Rotate(Vector3.forward * Speed * Time.deltaTime);
            }
            else
            {
                // Adds a full turn plus the way on from the current rotation to Angle, easing out
                // over 1.5 s, so it stops on Angle. The reward is read when the tween completes.
                ZhiZhen.DORotate(new Vector3(0, 0, 360 + Mathf.Repeat(Angle - ZhiZhen.localEulerAngles.z, 360)), 1.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    btnLottery.enabled = true;
                    UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPackEnd>(panelLevel.Normal);
                    UIManager.Instance.GetPanel<proGiveMeALoop.PanelRedPackEnd>().Info(__GetMoney());
                });
                // Worked tween target: with Angle -45 and the pointer at 100, the tween adds 360 +
                // 215 = 575 and stops at 675, the same as -45. Clearing the flag makes later
                // frames return early, so only one tween starts per draw.
                _isRotate = false;
            }
        }

        private void __BackHome()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPacketMain>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelLottery>();
        }

        /// <summary>
        /// Matches the float Angle exactly against the wheel stops; an angle with no case returns
        /// the last stored money.
        /// </summary>
        private float __GetMoney()
        {
            switch (Angle)
            {
                case 0:
                    money = 10;
                    break;
                case 45:
                    money = 0.04f;
                    break;
                case 90:
                    money = 0.08f;
                    break;
                case 135:
                    money = 0.6f;
                    break;
                case 180:
                    money = 5;
                    break;
                case -45:
                    money = 1.5f;
                    break;
                case -90:
                    money = 0.3f;
                    break;
                case -135:
                    money = 0.8f;
                    break;
            }
            return money;
        }

        protected override void _RemoveAtAll()
        {
            MainManager.Instance.UnregisterUpdate(__Update);
        }

        void _BtnLottery()
        {
            LyAds.openAd("video", new OpenAdResultCallback(OnAdShown), new OnAdClosedCallback(OnLotteryAdReward));
        }

        /// <summary>
        /// A shown ad locks the button until the spin's completion handler, or a close without the
        /// reward, re-enables it.
        /// </summary>
        void OnAdShown(bool isSucces)
        {
            if (isSucces==false)
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
            else
            {
                btnLottery.enabled = false;
            }
        }
        /// <summary>
        /// On reward the whole draw is settled before any animation. Speed and the timer reset, and
        /// the stop angle is picked by bracket, so a total of 70 uses Angle_2. Then the daily count
        /// drops, the video count rises, the data is saved and the withdraw task is updated.
        /// Without the reward, the button is re-enabled and nothing spins.
        /// </summary>
        void OnLotteryAdReward(bool isReward)
        {
            if (isReward)
            {
                Speed = 2000;
                _time = Time.time + ContinuousTime;
                _isRotate = true;
                if (data.TotleRedMoney <= 65)
                {
                    Angle = Angle_1[UnityEngine.Random.Range(0, Angle_1.Length)];
                }
                else if (data.TotleRedMoney > 65 && data.TotleRedMoney <= 75)
                {
                    Angle = Angle_2[UnityEngine.Random.Range(0, Angle_2.Length)];
                }
                else if (data.TotleRedMoney > 75 && data.TotleRedMoney <= 85)
                {
                    Angle = Angle_3[UnityEngine.Random.Range(0, Angle_3.Length)];
                }
                else
                {
                   Angle = Angle_4[UnityEngine.Random.Range(0, Angle_4.Length)];
                }
                data.dayLotteryCount--;
                data.vedioCount++;
                HB_DataManager.Instance.SaveByJson();
                HB_DataManager.Instance.UpdateWithdrawTaskDate(TaskDateType.lottery);
                UpdateUI();
            }
            else
            {
                btnLottery.enabled = true;
            }
        }
    }
}
