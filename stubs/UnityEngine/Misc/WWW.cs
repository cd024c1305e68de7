// Stand-in for the engine's WWW download. There is no network here: a request is done at once with the
// error "no network" and no texture. Yielding on it resumes the coroutine on the next frame.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        public string error
        {
            get { return "no network"; }
        }

        public Texture2D texture
        {
            get { return null; }
        }

        public void Dispose()
        {
        }
    }
}
