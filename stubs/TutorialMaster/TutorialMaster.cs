// Stand-in for Tutorial Master (HardCodeLab.TutorialMaster): the scene's TutorialMasterScript holds
// the tutorials and their frames; `tutorial` plays one of them, a frame at a time. Nothing is drawn:
// the host reads the shown frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HardCodeLab.TutorialMaster
{
    public class TutorialMasterScript : MonoBehaviour
    {
        [Serializable] public class frameClass { public string descriptionText; }
        [Serializable] public class tutorialClass { public string tutorialName; public List<frameClass> myFrames = new List<frameClass>(); }

        public List<tutorialClass> myTutorials = new List<tutorialClass>();
    }

    public static class tutorial
    {
        static TutorialMasterScript playing;
        static int tutorialIndex, frameIndex;

        /// <summary>The scene's TutorialMasterScript.</summary>
        public static TutorialMasterScript tmObject { get { return Object.FindObjectOfType<TutorialMasterScript>(); } }

        /// <summary>True from Start until Stop or past the last frame, while the script is in the scene.</summary>
        public static bool isPlaying { get { return playing != null; } }

        /// <summary>The frame shown now, null when nothing plays.</summary>
        public static TutorialMasterScript.frameClass frame
        {
            get { return isPlaying ? playing.myTutorials[tutorialIndex].myFrames[frameIndex] : null; }
        }

        /// <summary>Shows the first frame of tmObject's tutorial at index (the callers pass false for flag).</summary>
        public static void Start(int index, bool flag)
        {
            playing = tmObject;
            tutorialIndex = index;
            frameIndex = 0;
        }

        /// <summary>The player taps on: the next frame, or the end after the last.</summary>
        public static void NextFrame()
        {
            if (isPlaying && ++frameIndex >= playing.myTutorials[tutorialIndex].myFrames.Count) Stop();
        }

        public static void Stop() { playing = null; }
    }
}
