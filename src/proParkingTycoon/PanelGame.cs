/*
 * Drives the in-game HUD panel. On init it finds its widgets, marks the game as running, hides the
 * pass overlay and fills the level text from GameCtrl's goal counters. A per-frame update
 * registered with MainManager refreshes the money readout and the two ball icons. A delayed call
 * that keeps rescheduling itself recomputes daily task states and the task button's red dot.
 * Buttons open the task or withdraw panels or return to the red-packet main panel. _RemoveAtAll
 * undoes both the update registration and the pending delay.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using DG.Tweening;

namespace proParkingTycoon
{
    public class PanelGame : BasePanel
    {

        public void CheckIsGetGod()
        {
        }

        public Button m_btnBack;

        private HB_JsonData data;
        private GameData _GameData; 

        private GameObject panelPass;
        private Text m_txtLevel;
        private GameObject JinDu;
        private Image ImgJinDu;

        private Image imgFireBall;
        private Image imgGoldBall;
        private Text txtMoney;
        private Button withdrawBtn;
        private Button btnTask;
        /// <summary>
        /// Handle of the most recent red-dot delay; each run of _UpdateRedDotTip overwrites it, so
        /// only the latest pending call is kept for removal.
        /// </summary>
        private strDelay strDe;


        public void RefreshLevel()
        {
            __RefreshLevel();
        }

        public void Pass(bool isPass)
        {
            _Pass(isPass);
        }

        /// <summary>
        /// The text depends on GameCtrl.goalType. The first two types show a count against a
        /// maximum and hide the JinDu bar. JinShu shows gold goals and fills the bar in thirds, so
        /// CurrentGoal 2 gives 2/3f, about 0.67. Any other goal type leaves the text as it was.
        /// </summary>
        public void UpdateUI()
        {
            int lv = _GameData.currentLv;
            switch (MonoSingleton<GameCtrl>.Instance.goalType)
            {
                case GoalType.LeiJi:
                    JinDu.SetActive(false);
                    m_txtLevel.text = "第" + lv + "关\n累计进球：" + MonoSingleton<GameCtrl>.Instance.CurrentGoal + "/" + MonoSingleton<GameCtrl>.Instance.MaxPassCount;
                    break;
                case GoalType.ShunXu:
                    JinDu.SetActive(false);
                    m_txtLevel.text = "第" + lv + "关\n顺序进球：" + MonoSingleton<GameCtrl>.Instance.BallIndex + "/" + MonoSingleton<GameCtrl>.Instance.MaxIndex;
                    break;
                case GoalType.JinShu:
                    JinDu.SetActive(true);
                    m_txtLevel.text = "第" + lv + "关\n累计进入金球：" + MonoSingleton<GameCtrl>.Instance.CurrentGoldGoal + "/" + MonoSingleton<GameCtrl>.Instance.MaxPassGoldCount;
                    ImgJinDu.fillAmount = MonoSingleton<GameCtrl>.Instance.CurrentGoal / 3f;
                    break;
                default:
                    break;
            }
        }

        public PanelGame()
        {
            ABpath("Panel_New/PanelGame");
        }

        protected override void _OnInit()
        {
            data = HB_DataManager.Instance.data;
            _GameData = global::DataManager.Instance.data;
            txtMoney = m_myGo.transform.Find("panel/txtMoney").GetComponent<Text>();
            withdrawBtn = m_myGo.transform.Find("panel/withdrawBtn").GetComponent<Button>();
            m_btnBack = m_myGo.transform.Find("panel/backBtn").GetComponent<Button>();
            btnTask = m_myGo.transform.Find("panel/btnTask").GetComponent<Button>();
            m_txtLevel = m_myGo.transform.Find("panel/TxtLevel").GetComponent<Text>();
            imgFireBall = m_myGo.transform.Find("panel/imgFireBall").GetComponent<Image>();
            imgGoldBall = m_myGo.transform.Find("panel/imgGoldBall").GetComponent<Image>();
            panelPass = m_myGo.transform.Find("pass").gameObject;
            JinDu = m_myGo.transform.Find("panel/JinDu").gameObject;
            // The bar fill is the second child of JinDu, so the prefab's child order matters.
            ImgJinDu = JinDu.transform.GetChild(1).GetComponent<Image>();
            MainManager.Instance.State = GameState.Runtime;
            // Shows the HUD and hides the pass overlay before the first text refresh.
            _Pass(false);
            UpdateUI();
            // Paired with UnregisterUpdate in _RemoveAtAll; without that, __Update would keep
            // running after the panel is removed.
            MainManager.Instance.RegisterUpdate(__Update);
            _UpdateRedDotTip();
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            m_btnBack.onClick.AddListener(__BackHome);
            withdrawBtn.onClick.AddListener(__WithdrawBtn);
            btnTask.onClick.AddListener(__BtnTask);
        }

        private void _Pass(bool isPass)
        {
            panelPass.gameObject.SetActive(isPass);
            // The overlay and the HUD are exclusive: true shows only the pass object, false only
            // "panel".
            m_myGo.transform.Find("panel").gameObject.SetActive(!isPass);
            __RefreshLevel();
        }

        private void __RefreshLevel()
        {

        }

        private void __BtnTask()
        {
            ToolsManager.Instance.PlayAudio(0);
            UIManager.Instance.ShowPanel<PanelTask>(panelLevel.Normal);
        }

        private void __Update()
        {
            // Money is formatted to two decimals, so 12.5 shows as 12.50元; the fire-ball icon
            // shows only on level 19 and the gold-ball icon only on level 26.
            txtMoney.text = data.TotleRedMoney.ToString("f2") + "元";
            if (_GameData.currentLv == 19)
            {
                imgFireBall.gameObject.SetActive(true);
            }
            else
            {
                imgFireBall.gameObject.SetActive(false);
            }
            if (_GameData.currentLv == 26)
            {
                imgGoldBall.gameObject.SetActive(true);
            }
            else
            {
                imgGoldBall.gameObject.SetActive(false);
            }
        }
        private void _UpdateRedDotTip()
        {
            // A task not already at 2 becomes 1 once its daily counter reaches its threshold:
            // online time 10, passed levels 10, opened packets 5 or balls 50. The data is then
            // saved, and the red dot shows if any task is at 1. The code reads tasks[0] to
            // tasks[3], so tasks needs at least four entries.
            bool isShow = false;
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
            HB_DataManager.Instance.SaveByJson();
            for (int i = 0; i < data.tasks.Length; i++)
            {
                if (data.tasks[i] == 1)
                {
                    isShow = true;
                }
            }
            btnTask.transform.GetChild(0).gameObject.SetActive(isShow);
            // Reschedules itself after a delay of 5, so task states keep refreshing while the
            // panel is open.
            strDe = ToolsManager.Instance.DelayCall(5, _UpdateRedDotTip);
        }
        private void __WithdrawBtn()
        {
            ToolsManager.Instance.PlayAudio(0);
            UIManager.Instance.ShowPanel<proGiveMeALoop.PanelWithdraw_New>(panelLevel.Normal);
        }

        private void __BackHome()
        {
            ToolsManager.Instance.PlayAudio(0);
            // Reloads the level before switching back to the main red-packet panel and hiding this
            // one.
            MonoSingleton<GameCtrl>.Instance.LoadLV();
            UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPacketMain>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelGame>();
        }

        protected override void _RemoveAtAll()
        {
            MainManager.Instance.UnregisterUpdate(__Update);
            if (strDe != null)
            {
                ToolsManager.Instance.RemoveAllDelay(strDe);
            }
        }
    }
}
