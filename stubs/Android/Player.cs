// Stand-in for ExoPlayer (Com.Google.Android.Exoplayer2): a player that keeps its media item, state and
// position (advancing with real time while playing) and calls its listeners back on the main thread.
// It plays nothing: no renderer can be had here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Android.Content;
using Android.Host;

namespace Com.Google.Android.Exoplayer2
{
    public interface IPlayer { }

    public interface IPlayerListener
    {
        void OnPlaybackStateChanged(int playbackState);
        void OnIsPlayingChanged(bool isPlaying);
    }

    public class MediaItem : Java.Lang.Object
    {
        MediaItem(string uri) { Uri = uri; }
        internal string Uri { get; }
        public static MediaItem FromUri(string uri) => new MediaItem(uri);
        public override string ToString() => Uri;
    }

    public class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        public const int StateIdle = 1, StateBuffering = 2, StateReady = 3, StateEnded = 4;
        // C.TIME_UNSET: the length of a stream that was never read.
        const long TimeUnset = long.MinValue + 1;

        public sealed class Builder
        {
            public Builder(Context context) { }
            public SimpleExoPlayer Build() => new SimpleExoPlayer();
        }

        readonly List<IPlayerListener> listeners = new List<IPlayerListener>();
        readonly Stopwatch clock = new Stopwatch();
        long position;
        bool playWhenReady;
        internal MediaItem Item { get; private set; }
        internal int State { get; private set; } = StateIdle;
        internal bool IsPlaying => State == StateReady && playWhenReady;

        public long CurrentPosition => position + clock.ElapsedMilliseconds;
        /// <summary>
        /// Always C.TIME_UNSET here, since no stream is ever read; ExoPlayer reports the length
        /// once the media is known, and CurrentPosition here is not capped by any length either.
        /// </summary>
        public long Duration => TimeUnset;

        public void AddListener(IPlayerListener listener) => listeners.Add(listener);

        public void SetMediaItem(MediaItem mediaItem)
        {
            Item = mediaItem;
            SeekTo(0);
        }

        /// <summary>
        /// Goes straight to ready; ExoPlayer passes through the buffering state first, so listeners
        /// here never see StateBuffering.
        /// </summary>
        public void Prepare() { if (Item != null) Change(() => State = StateReady); }
        public void Play() => Change(() => playWhenReady = true);
        public void Pause() => Change(() => playWhenReady = false);
        public void Stop() => Change(() => State = StateIdle);

        public void SeekTo(long positionMs)
        {
            position = Math.Max(0, positionMs);
            if (clock.IsRunning) clock.Restart(); else clock.Reset();
        }

        /// <summary>
        /// The item index is ignored here, unlike ExoPlayer, which moves to that item of its
        /// playlist before seeking.
        /// </summary>
        public void SeekTo(int mediaItemIndex, long positionMs) => SeekTo(positionMs);

        void Change(Action change)
        {
            var (state, playing) = (State, IsPlaying);
            position = CurrentPosition;
            change();
            clock.Reset();
            if (IsPlaying) clock.Start();
            var main = Phone.Current.Main;
            foreach (var l in listeners.ToArray())
            {
                if (State != state) { var s = State; main.Enqueue(() => l.OnPlaybackStateChanged(s)); }
                if (IsPlaying != playing) { var p = IsPlaying; main.Enqueue(() => l.OnIsPlayingChanged(p)); }
            }
        }

        public override string ToString() =>
            (IsPlaying ? "playing " : State == StateIdle ? "stopped " : "paused ") + Item + " at " + TimeSpan.FromMilliseconds(CurrentPosition).ToString(@"mm\:ss");
    }

    public class PlayerCommands : Java.Lang.Object { }
    public class DeviceInfo : Java.Lang.Object { }
    public class PlayerEvents : Java.Lang.Object { }
    public class MediaMetadata : Java.Lang.Object { }
    public class PlaybackParameters : Java.Lang.Object { }
    public class PlaybackException : Java.Lang.Exception { }
    public class Timeline : Java.Lang.Object { }
    public class Tracks : Java.Lang.Object { }
}

namespace Com.Google.Android.Exoplayer2.Video { public class VideoSize : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Audio { public class AudioAttributes : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Text { public class CueGroup : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Metadata { public class Metadata : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Trackselection { public class TrackSelectionParameters : Java.Lang.Object { } }

namespace Com.Google.Android.Exoplayer2.UI
{
    public class PlayerView : global::Android.Widget.FrameLayout
    {
        public PlayerView(Context context) : base(context) { }
        public IPlayer Player { get; set; }
    }
}
