// Stand-in for Unity's video player: nothing is decoded and no network is used. A clip reports the
// frame count and rate it was given; a URL source is never read, so it reports 0 frames at 0 fps.
// While playing, the frame advances at the frame rate; a sound-like line is printed when it starts.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public class VideoClip : Asset
    {
        public ulong frameCount;
        public double frameRate;
        public VideoClip(string name, ulong frameCount, double frameRate) : base(name)
        {
            this.frameCount = frameCount;
            this.frameRate = frameRate;
        }
    }

    public class VideoPlayer : Behaviour, ITicking
    {
        VideoClip source;
        string sourceUrl = "";
        double seconds;
        readonly Dictionary<ushort, float> volumes = new Dictionary<ushort, float>();

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public VideoClip clip { get => source; set { source = value; sourceUrl = ""; Reset(); } }
        public string url { get => sourceUrl; set { sourceUrl = value ?? ""; source = null; Reset(); } }
        public ulong frameCount => source ? source.frameCount : 0;
        public float frameRate => source ? (float)source.frameRate : 0;

        /// <summary>Setting it seeks; the same frame leaves the play position alone.</summary>
        public long frame
        {
            get => frameRate > 0 ? (long)System.Math.Floor(seconds * frameRate + 1e-6) : 0;
            set { if (value != frame && frameRate > 0) seconds = System.Math.Clamp(value, 0, (long)frameCount) / (double)frameRate; }
        }

        void Reset()
        {
            isPrepared = isPlaying = false;
            seconds = 0;
        }

        public void Prepare() => isPrepared = true;

        public void Play()
        {
            isPrepared = isPlaying = true;
            Engine.Say($"video {name}: {(source ? source.name : sourceUrl)}");
        }

        public void Pause() => isPlaying = false;
        public void SetDirectAudioVolume(ushort trackIndex, float volume) => volumes[trackIndex] = volume;
        public float GetDirectAudioVolume(ushort trackIndex) => volumes.TryGetValue(trackIndex, out float v) ? v : 1f;

        void ITicking.Tick()
        {
            if (!isPlaying || frameRate <= 0) return;
            seconds = System.Math.Min(seconds + Time.deltaTime, frameCount / (double)frameRate);
            if (frame >= (long)frameCount) isPlaying = false;
        }

        public override string Describe() =>
            $"VideoPlayer {(isPlaying ? "playing" : isPrepared ? "paused" : "idle")} {(source ? source.name : sourceUrl)} frame {frame} of {frameCount} volume {GetDirectAudioVolume(0)}";
    }
}
