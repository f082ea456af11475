/*
 * Listens to an ExoPlayer instance and passes two kinds of player state to the rest of the app.
 * The interface requires every callback, but only OnIsPlayingChanged and OnPlaybackStateChanged
 * contain code. Play and pause changes are copied into the static AnimeEpisodes.IsVideoPlaying
 * flag, so other code can check it without a player reference. When playback ends, the listener
 * checks that the position has reached the duration, that AnimeEpisodes says a next episode
 * exists, and that the stored user status is not the ordinary one. The default shared preferences
 * are read once, at construction.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CysaVel.Fragments;
using AndroidX.Core.Content;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Audio;
using Com.Google.Android.Exoplayer2.Video;
using Square.Picasso;
using System;
using Com.Google.Android.Exoplayer2.Metadata;
using Android.App;
using Android.Preferences;

namespace CysaVel
{
    /// <summary>
    /// Inherits Java.Lang.Object so the Java player can hold and call it.
    /// </summary>
    public class PlayerListener : Java.Lang.Object, IPlayerListener
    {
        SimpleExoPlayer player;
        /// <summary>
        /// Read from Application.Context when the listener is created, so it does not depend on any
        /// activity's lifetime.
        /// </summary>
        public ISharedPreferences _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

        public PlayerListener(SimpleExoPlayer player)
        {
            this.player = player;
        }

        public void OnAudioAttributesChanged(
            AudioAttributes audioAttributes)
        {
        }

        public void OnAudioSessionIdChanged(int audioSessionId)
        {
        }

        public void OnAvailableCommandsChanged(
            PlayerCommands availableCommands)
        {
        }

        public void OnCues(Com.Google.Android.Exoplayer2.Text.CueGroup cueGroup)
        {
        }

        public void OnDeviceInfoChanged(DeviceInfo deviceInfo)
        {
        }

        public void OnDeviceVolumeChanged(int volume, bool muted)
        {
        }

        public void OnEvents(IPlayer player, PlayerEvents events)
        {
        }

        public void OnIsLoadingChanged(bool isLoading)
        {
        }

        /// <summary>
        /// Called on each play/pause transition; the static flag always holds the most recent
        /// value.
        /// </summary>
        public void OnIsPlayingChanged(bool isPlaying)
        {
            AnimeEpisodes.IsVideoPlaying = isPlaying;
        }

        public void OnLoadingChanged(bool isLoading)
        {
        }

        public void OnMaxSeekToPreviousPositionChanged(long maxSeekToPreviousPositionMs)
        {
        }

        public void OnMediaItemTransition(MediaItem mediaItem, int reason)
        {
        }

        public void OnMediaMetadataChanged(MediaMetadata mediaMetadata)
        {
        }

        public void OnMetadata(Com.Google.Android.Exoplayer2.Metadata.Metadata metadata)
        {
        }

        public void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
        {
        }

        /// <summary>
        /// Only StateEnded is handled; buffering, ready and idle states pass through the switch
        /// unchanged.
        /// </summary>
        public void OnPlaybackStateChanged(int playbackState)
        {
            switch (playbackState)
            {
                case SimpleExoPlayer.StateEnded: // ready_to_end
                    // Reads the static AnimeEpisodes.player, and treats the end as real only when
                    // the position has reached or passed the duration.
                    if (AnimeEpisodes.player.CurrentPosition >= AnimeEpisodes.player.Duration)
                    { 
                        // A missing user_status reads as "user". The comparison is done in upper
                        // case, so "user", "User" and "USER" all count as the ordinary status and
                        // fail this test.
                        if (AnimeEpisodes.IsNextEpisodeAvailable && _settings.GetString("user_status", "user").ToUpper() != "USER")
                        {
                        }
                    }
                    break;
            }
        }

        public void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason)
        {
        }

        public void OnPlayerError(PlaybackException error)
        {
        }

        public void OnPlayerErrorChanged(PlaybackException error)
        {
        }

        public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
        {
        }

        public void OnPlaylistMetadataChanged(MediaMetadata mediaMetadata)
        {
        }

        public void OnPlayWhenReadyChanged(bool playWhenReady, int reason)
        {
        }

        public void OnPositionDiscontinuity(int reason)
        {
        }

        public void OnRenderedFirstFrame()
        {
        }

        public void OnRepeatModeChanged(int repeatMode)
        {
        }

        public void OnSeekBackIncrementChanged(long seekBackIncrementMs)
        {
        }

        public void OnSeekForwardIncrementChanged(long seekForwardIncrementMs)
        {
        }

        public void OnSeekProcessed()
        {
        }

        public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
        {
        }

        public void OnSkipSilenceEnabledChanged(bool skipSilenceEnabled)
        {
        }

        public void OnSurfaceSizeChanged(int width, int height)
        {
        }

        public void OnTimelineChanged(Timeline timeline, int reason)
        {
        }

        public void OnTracksChanged(Tracks tracks)
        {
        }

        public void OnTrackSelectionParametersChanged(
            Com.Google.Android.Exoplayer2.Trackselection.TrackSelectionParameters parameters)
        {
        }

        public void OnVideoSizeChanged(
            VideoSize videoSize)
        {
        }

        public void OnVolumeChanged(float volume)
        {
        }
    }
}
