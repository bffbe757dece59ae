using System;
using UnityEngine;

namespace proParkingTycoon
{
    /// <summary>
    /// Starts the UI, runs the callbacks registered for every frame and for every second, and counts
    /// the minutes played today.
    /// </summary>
    public class MainManager : MonoSingleton<MainManager>
    {
        public GameState State;

        private Action m_update;
        private Action m_oneSecond;
        private float m_second;
        private int m_onlineSeconds;

        void Start()
        {
            UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPacketMain>(panelLevel.Normal);
            if (HB_DataManager.Instance.data.isXinRen)
            {
                UIManager.Instance.ShowPanel<proGiveMeALoop.PanelRedPackStart>(panelLevel.Normal);
            }
        }

        void Update()
        {
            m_update?.Invoke();
            m_second += Time.deltaTime;
            while (m_second >= 1)
            {
                m_second -= 1;
                m_oneSecond?.Invoke();
                __OnlineSecond();
            }
        }

        /// <summary>
        /// Each full minute online counts toward today's online time and the withdraw tasks.
        /// </summary>
        void __OnlineSecond()
        {
            m_onlineSeconds++;
            if (m_onlineSeconds % 60 == 0)
            {
                HB_DataManager.Instance.data.dayOnlineTime++;
                HB_DataManager.Instance.UpdateWithdrawTaskDate(TaskDateType.onLineTime);
            }
        }

        public void RegisterUpdate(Action action)
        {
            m_update += action;
        }

        public void UnregisterUpdate(Action action)
        {
            m_update -= action;
        }

        public void RegisterOneSecond(Action action)
        {
            m_oneSecond += action;
        }

        public void UnregisterOneSecond(Action action)
        {
            m_oneSecond -= action;
        }
    }
}
