/*
 * Runs on the shared ToolsManager object: one AudioSource for effects and one for music, each
 * gated by a switch, plus a list of delayed calls that Update runs once their time comes.
 * DelayCall returns the entry, so a caller can cancel it with RemoveAllDelay before it fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace proParkingTycoon
{
    /// <summary>
    /// A call waiting for its time; RemoveAllDelay cancels it.
    /// </summary>
    public class strDelay
    {
        public float time;
        public Action action;
    }

    /// <summary>
    /// Sound effects, background music and delayed calls.
    /// </summary>
    public class ToolsManager : MonoSingleton<ToolsManager>
    {
        private AudioSource m_audio;
        private AudioSource m_bgAudio;
        private bool m_isAudio;
        private bool m_isBgAudio;
        private readonly List<strDelay> m_delays = new List<strDelay>();

        /// <summary>
        /// Sound and music start as PlayerPrefs left them; unset is off, as the switches read it.
        /// </summary>
        protected override void Init()
        {
            m_audio = gameObject.AddComponent<AudioSource>();
            m_bgAudio = gameObject.AddComponent<AudioSource>();
            m_isAudio = PlayerPrefs.GetString("FMouseSwitch") == "true";
            m_isBgAudio = PlayerPrefs.GetString("BGSoundSwitch") == "true";
        }

        void Update()
        {
            // A copy is walked so that an action may add or cancel delays; Remove must succeed
            // before the call, so an entry cancelled earlier in the same frame is skipped and no
            // entry runs twice.
            foreach (strDelay delay in m_delays.ToArray())
            {
                if (Time.time >= delay.time && m_delays.Remove(delay))
                {
                    delay.action();
                }
            }
        }

        public void PlayAudio(int id, bool isLoop = false)
        {
            if (!m_isAudio)
            {
                return;
            }
            // The clip is loaded on each call by id, so 0 loads "Audio/Sound_0"; while the switch
            // is off nothing is loaded.
            m_audio.clip = Resources.Load<AudioClip>("Audio/Sound_" + id);
            m_audio.loop = isLoop;
            m_audio.Play();
        }

        public void PlayBgAudio(int id, bool isLoop)
        {
            // The clip is set even while music is off, so a later SwitchBgAudio(true) plays it.
            m_bgAudio.clip = Resources.Load<AudioClip>("Audio/Music_" + id);
            m_bgAudio.loop = isLoop;
            if (m_isBgAudio)
            {
                m_bgAudio.Play();
            }
        }

        public void SwitchAudio(bool isOn)
        {
            // Turning sound back on does not replay anything; it only lets the next PlayAudio
            // through.
            m_isAudio = isOn;
            if (!isOn)
            {
                m_audio.Stop();
            }
        }

        public void SwitchBgAudio(bool isOn)
        {
            m_isBgAudio = isOn;
            if (isOn)
            {
                m_bgAudio.Play();
            }
            else
            {
                m_bgAudio.Stop();
            }
        }

        public strDelay DelayCall(float seconds, Action action)
        {
            // Example: 2 seconds asked at Time.time 10 is due at 12 and runs in the first Update
            // where Time.time is 12 or more.
            strDelay delay = new strDelay { time = Time.time + seconds, action = action };
            m_delays.Add(delay);
            return delay;
        }

        public void RemoveAllDelay(strDelay delay)
        {
            // Removes only this one entry; an entry that has already run, or null, leaves the list
            // unchanged.
            m_delays.Remove(delay);
        }
    }
}
