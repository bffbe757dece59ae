/*
 * Serves as the main menu panel: it shows the money total and the current level, and it opens the
 * feature panels from its buttons. _OnInit caches the HB_JsonData and GameData instances and finds
 * the child widgets. It registers __Update every frame and __CheckStatue every second, then starts
 * the badge refresh loop. The loop recomputes button animations and badges, promotes finished
 * daily tasks, saves, and schedules itself again. _RemoveAtAll undoes both registrations and
 * cancels the pending delay, so it must run before the panel goes away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using proParkingTycoon;
using DG.Tweening;
using proGiveMeALoop;


namespace proGiveMeALoop
{
    public class PanelRedPacketMain : BasePanel
    {
        Button startBtn;
        Text txtMoney;
        Button withdrawBtn;
        Button roundBtn;
        Button taskBtn;
        Button boxBtn;
        Button signBtn;
        Button setBtn;
        Button BtnPrivacy;
        GameObject imgPass;
        GameObject imgDengLu;
        Text lvTipTxt;

        HB_JsonData data;
        GameData _GameData;

        Text m_txtLevel;

        /// <summary>
        /// Holds the handle of the most recently scheduled badge refresh, so _RemoveAtAll can
        /// cancel it.
        /// </summary>
        strDelay strDe;

        /// <summary>
        /// Lets other code update the level label; it does nothing before _OnInit has found
        /// m_txtLevel.
        /// </summary>
        public void RefreshLevel()
        {
            __RefreshLevel();
        }

        public PanelRedPacketMain()
        {
            ABpath("Panel_New/PanelMain_New");
        }

        protected override void _OnInit()
        {
            data = Singleton<HB_DataManager>.Instance.data;
            _GameData = Singleton<DataManager>.Instance.data;

            startBtn = m_myGo.transform.Find("Bg/startBtn").GetComponent<Button>();
            txtMoney = m_myGo.transform.Find("Bg/txtMoney").GetComponent<Text>();
            m_txtLevel = m_myGo.transform.Find("Bg/txtLevel").GetComponent<Text>();
            withdrawBtn = m_myGo.transform.Find("Bg/withdrawBtn").GetComponent<Button>();
            roundBtn = m_myGo.transform.Find("Bg/roundBtn").GetComponent<Button>();
            taskBtn = m_myGo.transform.Find("Bg/taskBtn").GetComponent<Button>();
            boxBtn = m_myGo.transform.Find("Bg/boxBtn").GetComponent<Button>();
            signBtn = m_myGo.transform.Find("Bg/signBtn").GetComponent<Button>();
            setBtn = m_myGo.transform.Find("Bg/setBtn").GetComponent<Button>();
            BtnPrivacy = m_myGo.transform.Find("Bg/BtnPrivacy").GetComponent<Button>();

            // Both registrations are paired with unregistrations in _RemoveAtAll using the same
            // method groups.
            MainManager.Instance.RegisterUpdate(this.__Update);
            MainManager.Instance.RegisterOneSecond(this.__CheckStatue);

            _UpdateRedDotTip();
            __RefreshLevel();
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            withdrawBtn.onClick.AddListener(__OpenPanelWithdraw);
            roundBtn.onClick.AddListener(__OpenPanelTurntable);
            signBtn.onClick.AddListener(__OpenPanelSign);
            taskBtn.onClick.AddListener(__OpenPanelTask);
            boxBtn.onClick.AddListener(__OpenPanelBox);
            setBtn.onClick.AddListener(__OpenSetPage);
            BtnPrivacy.onClick.AddListener(__OpenPrivacyPolicy);
            startBtn.onClick.AddListener(__OpenPanelMain);
        }

        void _UpdateRedDotTip()
        {
            // The sign button animates and shows its badge only when JudgeTime returns false for
            // the stored sign date.
            signBtn.gameObject.GetComponent<Animator>().enabled = !Singleton<HB_DataManager>.Instance.JudgeTime(data.signDate);
            signBtn.transform.GetChild(0).gameObject.SetActive(!Singleton<HB_DataManager>.Instance.JudgeTime(data.signDate));
            // Each button's first child is its badge, shown together with the animator when a
            // count is above zero.
            boxBtn.gameObject.GetComponent<Animator>().enabled = data.dayBoxCount > 0;
            boxBtn.transform.GetChild(0).gameObject.SetActive(data.dayBoxCount > 0);
            roundBtn.gameObject.GetComponent<Animator>().enabled = data.dayLotteryCount > 0;
            roundBtn.transform.GetChild(0).gameObject.SetActive(data.dayLotteryCount > 0);

            bool isShow = false;

            // Task states go from not ready to 1 once a daily threshold is met, and a task already
            // at 2 is never changed. Thresholds are online time 10, levels passed 10, packs opened
            // 5, balls 50.
            if (data.tasks[0] != 2 && data.dayOnlineTime >= 10)
            {
                data.tasks[0] = 1;
            }

            if (data.tasks[1] != 2 && data.dayPassLvCount >= 10)
            {
                data.tasks[1] = 1;
            }
            if (data.tasks[2] != 2 && data.dayOpenHBCount >= 5)
            {
                data.tasks[2] = 1;
            }

            if (data.tasks[3] != 2 && data.dayBallCount >= 50)
            {
                data.tasks[3] = 1;
            }
            // The promoted states are saved before the badge check below reads them.
            Singleton<HB_DataManager>.Instance.SaveByJson();

            // Example: tasks {2,0,1,0} with dayBallCount 60 becomes {2,0,1,1}, and any 1 turns the
            // task badge on.
            for (int i = 0; i < data.tasks.Length; i++)
            {
                if (data.tasks[i] == 1)
                {
                    isShow = true;
                }
            }
            taskBtn.gameObject.GetComponent<Animator>().enabled = isShow;
            taskBtn.transform.GetChild(0).gameObject.SetActive(isShow);

            // Reschedules itself each run, so badges keep refreshing until _RemoveAtAll cancels
            // the latest handle.
            strDe = ToolsManager.Instance.DelayCall(5, () =>
            {
                _UpdateRedDotTip();
            });
        }

        void __Update()
        {
            // Runs every frame and formats with two decimals, so 12.5 shows as "12.50元".
            txtMoney.text = data.TotleRedMoney.ToString("f2") + "元";


        }

        void __RefreshLevel()
        {
            if (m_txtLevel != null)
            {
                int lv = _GameData.currentLv;
                // A level of 3 displays as "第3关".
                m_txtLevel.text = "第" + lv + "关";
            }
        }

        void __CheckStatue()
        {

        }

        void __OpenPanelWithdraw()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelWithdraw_New>(panelLevel.Normal);
        }

        void __OpenPanelTurntable()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelLottery>(panelLevel.Normal);
        }

        void __OpenPanelTask()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelTask>(panelLevel.Normal);
        }

        void __OpenPanelBox()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelRedBox>(panelLevel.Normal);
        }

        void __OpenPanelSign()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelSign_New>(panelLevel.Normal);
        }

        void __OpenPanelMain()
        {
            // Unlike the other buttons, this one plays no click sound. It shows the game panel
            // before hiding this one.
            UIManager.Instance.ShowPanel<PanelGame>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelRedPacketMain>();
        }

        void __OpenSetPage()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            UIManager.Instance.ShowPanel<PanelSetting>(panelLevel.Normal);
        }

        internal static void __MusicCol()
        {
            // Plays background track 0 before the toggle, which then switches background audio on
            // or off.
            ToolsManager.Instance.PlayBgAudio(0, false);
            // A missing key or any value other than "true" counts as off, so the first toggle
            // turns music on.
            if (PlayerPrefs.GetString("BGSoundSwitch") == "true")
            {
                PlayerPrefs.SetString("BGSoundSwitch", "false");
                ToolsManager.Instance.SwitchBgAudio(false);
            }
            else
            {
                PlayerPrefs.SetString("BGSoundSwitch", "true");
                ToolsManager.Instance.SwitchBgAudio(true);
            }
        }

        internal static void __SFXCol()
        {
            // Follows the same toggle rule as __MusicCol, using its own key for sound effects.
            if (PlayerPrefs.GetString("FMouseSwitch") == "true")
            {
                PlayerPrefs.SetString("FMouseSwitch", "false");
                ToolsManager.Instance.SwitchAudio(false);
            }
            else
            {
                PlayerPrefs.SetString("FMouseSwitch", "true");
                ToolsManager.Instance.SwitchAudio(true);
            }
        }

        void __OpenPrivacyPolicy()
        {
            ToolsManager.Instance.PlayAudio(0, false);
            welvabex.LyGames.openPrivacyPolicy();
        }

        protected override void _RemoveAtAll()
        {
            MainManager.Instance.UnregisterOneSecond(this.__CheckStatue);
            MainManager.Instance.UnregisterUpdate(this.__Update);

            // strDe stays null if no delay was ever scheduled, so the cancel is skipped in that
            // case.
            if (strDe != null)
            {
                ToolsManager.Instance.RemoveAllDelay(strDe);
            }
        }
    }
}
