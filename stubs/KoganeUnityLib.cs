// Stand-in for KoganeUnityLib's TMP_Typewriter: types a text at `speed` characters a second of
// scaled time and calls back when it is done.
using System;
using UnityEngine;

namespace KoganeUnityLib
{
    public class TMP_Typewriter : MonoBehaviour
    {
        string typing;
        float speed, start;
        Action onComplete;

        public void Play(string text, float speed, Action onComplete)
        {
            typing = text;
            this.speed = speed;
            this.onComplete = onComplete;
            start = Time.time;
        }

        // Ends the typing at once; does nothing when nothing is typing.
        public void Skip(bool withCallbacks = true)
        {
            if (typing == null) return;
            typing = null;
            if (withCallbacks) onComplete?.Invoke();
        }

        void Update()
        {
            if (typing != null && (Time.time - start) * speed >= typing.Length) Skip();
        }
    }
}
