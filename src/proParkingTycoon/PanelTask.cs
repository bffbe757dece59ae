/*
 * Daily task panel: on opening it blocks play, finds a text and a claim button for each of four
 * task rows, and shows each day counter against its target. A claim button is enabled only for a
 * task in state 1; claiming turns the task to 2 and saves, and closing gives play back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace proParkingTycoon
{
    /// <summary>
    /// Daily tasks. A task at 1 (reached, set by the red-dot code) can be claimed and becomes 2.
    /// </summary>
    public class PanelTask : BasePanel
    {
        private Button btnClose;
        /// <summary>
        /// Row i matches Bg/task i in the prefab, names[i], targets[i], counts[i] in UpdateUI and
        /// data.tasks[i].
        /// </summary>
        private Text[] txtTasks = new Text[4];
        private Button[] btnGets = new Button[4];

        private HB_JsonData data;

        // In the order of data.tasks, with the targets the red-dot code uses.
        private string[] names = new string[] { "在线10分钟", "通关10关", "打开红包5次", "投篮50次" };
        private int[] targets = new int[] { 10, 10, 5, 50 };

        public PanelTask()
        {
            ABpath("Panel_New/PanelTask");
        }

        protected override void _OnInit()
        {
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;
            data = HB_DataManager.Instance.data;
            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            for (int i = 0; i < 4; i++)
            {
                txtTasks[i] = m_myGo.transform.Find("Bg/task" + i + "/txtTask").GetComponent<Text>();
                btnGets[i] = m_myGo.transform.Find("Bg/task" + i + "/btnGet").GetComponent<Button>();
            }
            UpdateUI();
        }

        protected override void _AddEvent()
        {
            base._AddEvent();
            btnClose.onClick.AddListener(__BtnClose);
            for (int i = 0; i < 4; i++)
            {
                // Copied on each pass because a lambda would otherwise capture the single loop
                // variable, which is 4 after the loop, so every button would claim data.tasks[4].
                int index = i;
                btnGets[i].onClick.AddListener(() => { __BtnGet(index); });
            }
        }

        private void UpdateUI()
        {
            int[] counts = new int[] { data.dayOnlineTime, data.dayPassLvCount, data.dayOpenHBCount, data.dayBallCount };
            for (int i = 0; i < 4; i++)
            {
                // Example: dayOnlineTime 3 gives "在线10分钟(3/10)"; a count past its target is shown
                // as it is, such as 12/10.
                txtTasks[i].text = names[i] + "(" + counts[i] + "/" + targets[i] + ")";
                btnGets[i].interactable = data.tasks[i] == 1;
            }
        }

        private void __BtnGet(int index)
        {
            // There is no state check here; only a button that UpdateUI enabled for state 1 can
            // call this.
            data.tasks[index] = 2;
            HB_DataManager.Instance.SaveByJson();
            UpdateUI();
        }

        private void __BtnClose()
        {
            ToolsManager.Instance.PlayAudio(0);
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelTask>();
        }

        protected override void _RemoveAtAll()
        {

        }
    }
}
