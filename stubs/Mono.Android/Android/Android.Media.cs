// Stand-in for Android.Media.MediaPlayer: it plays nothing. A played sound completes at once; the
// stand-in device counts the sounds played and the players still holding a sound.
using StandIn;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3,
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }

    public class MediaPlayer : Java.Lang.Object
    {
        IOnCompletionListener completionListener;
        Java.IO.FileDescriptor source;
        long length;
        bool prepared;

        public void SetAudioStreamType(Stream streamtype)
        {
        }

        public void SetOnCompletionListener(IOnCompletionListener listener)
        {
            completionListener = listener;
        }

        /// <summary>No errors come up in a player that plays nothing.</summary>
        public void SetOnErrorListener(IOnErrorListener listener)
        {
        }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
            source = fd;
            this.length = length;
        }

        public void SetVolume(float leftVolume, float rightVolume)
        {
        }

        public void Prepare()
        {
            if (source == null || length <= 0)
                throw new Java.Lang.RuntimeException("Prepare failed: no sound to play");
            prepared = true;
            Device.OpenPlayers++;
        }

        public void Start()
        {
            Device.SoundsPlayed++;
            // This stub calls the completion listener at once, inside Start. On Android, Start
            // begins playback and returns, and the listener is called later, when playback ends.
            completionListener?.OnCompletion(this);
        }

        public void SeekTo(int msec)
        {
        }

        public void Release()
        {
            if (prepared)
                Device.OpenPlayers--;
            prepared = false;
        }

        public interface IOnCompletionListener
        {
            void OnCompletion(MediaPlayer mp);
        }

        public interface IOnErrorListener
        {
            bool OnError(MediaPlayer mp, MediaError what, int extra);
        }
    }
}
