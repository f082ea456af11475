/*
 * Wraps two delegates as a Picasso ICallback so a load's success or failure runs plain C# code.
 */
using Android.Graphics.Drawables;
using Square.Picasso;
using System;

namespace CysaVel
{
    public class PicassoCallback : Java.Lang.Object, ICallback
    {
        private Action Success;
        private Action Error;

        public PicassoCallback(Action success, Action error)
        {
            Success = success;
            Error = error;
        }
        /// <summary>
        /// Either delegate may be null; the null-conditional call then does nothing.
        /// </summary>
        public void OnError(Java.Lang.Exception p0)
        {
            Error?.Invoke();
        }
        public void OnSuccess()
        {
            Success?.Invoke();
        }
    }
}
