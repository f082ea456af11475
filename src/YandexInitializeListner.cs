/*
 * Receives the Yandex ads SDK's initialization callback and only writes a console line when it
 * fires.
 */
using System;
using Com.Yandex.Mobile.Ads.Common;
using Android.Runtime;
using Java.Interop;
using Android.Widget;

namespace CysaVel
{
    public class YandexInitializeListner : Java.Lang.Object, IInitializationListener
    {
        public void Disposed()
        {
        }

        public void DisposeUnlessReferenced()
        {
        }

        public void Finalized()
        {
        }

        /// <summary>
        /// This is the only callback with code; the Jni and dispose members are left empty.
        /// </summary>
        public void OnInitializationCompleted()
        {
            Console.WriteLine("initialized");
        }

        public void SetJniIdentityHashCode(int value)
        {
        }

        public void SetJniManagedPeerState(JniManagedPeerStates value)
        {
        }

        public void SetPeerReference(JniObjectReference reference)
        {
        }
    }
}
