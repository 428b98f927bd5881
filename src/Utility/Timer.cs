using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    /// <summary>
    /// Counts a time down in scaled time and shows it on a text while running. Unless stopAtZero,
    /// it goes on below zero, so a late delivery reads negative.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        float remaining;
        bool running, stopAtZero;
        Text text;
        string prefix;

        public void StartTimer(float seconds, Text text, bool stopAtZero, string prefix)
        {
            remaining = seconds;
            this.text = text;
            this.stopAtZero = stopAtZero;
            this.prefix = prefix;
            running = true;
            Show();
        }

        /// <summary>Stops counting. keepText leaves the last time on the text, else the text is cleared.</summary>
        public void StopTimer(bool keepText)
        {
            running = false;
            if (!keepText && text) text.text = string.Empty;
        }

        public bool GetStatus()
        {
            return running;
        }

        /// <summary>Milliseconds left, below zero once the time is over.</summary>
        public float GetRemainingTime()
        {
            return remaining * 1000;
        }

        /// <summary>"mm:ss" of the time left, with a minus sign once it is over.</summary>
        public string GetRemainingTimeToString()
        {
            int seconds = (int)Mathf.Abs(remaining);
            return (remaining < 0 ? "-" : "") + (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }

        void Update()
        {
            if (!running) return;
            remaining -= Time.deltaTime;
            if (stopAtZero && remaining <= 0)
            {
                remaining = 0;
                running = false;
            }
            Show();
        }

        void Show()
        {
            if (text) text.text = prefix + GetRemainingTimeToString();
        }
    }
}
