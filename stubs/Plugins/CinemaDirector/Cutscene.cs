// Stand-in for the cutscene plug-in's (Cinema Director's) Cutscene component: it starts playing when it starts, as
// a cutscene set to start on Start does, runs on the frame loop for Duration seconds and then stops and raises
// CutsceneFinished. Skip ends it at once. Nothing is shown: the cutscene's tracks are not here.
using UnityEngine;

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public enum CutsceneState
        {
            Inactive,
            Playing
        }

        /// <summary>The length of the cutscene in seconds.</summary>
        public float Duration;

        private float runningTime;

        public event CutsceneHandler CutsceneFinished;

        public CutsceneState State { get; private set; }

        void Start()
        {
            Play();
        }

        public void Play()
        {
            runningTime = 0f;
            State = CutsceneState.Playing;
        }

        void Update()
        {
            if (State != CutsceneState.Playing)
            {
                return;
            }
            runningTime += Time.deltaTime;
            if (runningTime >= Duration)
            {
                Finish();
            }
        }

        /// <summary>Ends a playing cutscene at once.</summary>
        public void Skip()
        {
            if (State == CutsceneState.Playing)
            {
                Finish();
            }
        }

        private void Finish()
        {
            State = CutsceneState.Inactive;
            if (CutsceneFinished != null)
            {
                CutsceneFinished(this, new CutsceneEventArgs());
            }
        }
    }
}
