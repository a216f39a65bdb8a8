// Stand-in for the varispeed sample provider over the native SoundTouch library: it plays the
// source faster or slower by stepping through its frames at PlaybackRate, interpolating between
// them, so the pitch changes with the speed (SoundTouch keeps it).
using System;
using NAudio.Wave;

namespace VarispeedDemo.SoundTouch
{
    public class SoundTouchProfile
    {
        public SoundTouchProfile(bool useTempo, bool useAntiAliasing)
        {
            UseTempo = useTempo;
            UseAntiAliasing = useAntiAliasing;
        }

        public bool UseTempo { get; }

        public bool UseAntiAliasing { get; }
    }

    public class VarispeedSampleProvider : ISampleProvider, IDisposable
    {
        readonly ISampleProvider source;
        readonly int channels;
        float[] frames = new float[0];
        int framesRead;
        double position;

        public VarispeedSampleProvider(ISampleProvider source, int readDurationMilliseconds, SoundTouchProfile profile)
        {
            this.source = source;
            channels = source.WaveFormat.Channels;
        }

        public WaveFormat WaveFormat => source.WaveFormat;

        public float PlaybackRate { get; set; } = 1f;

        public int Read(float[] buffer, int offset, int count)
        {
            int written = 0;
            while (written + channels <= count)
            {
                int frame = (int)position;
                if (frame + 1 >= framesRead && !Fill()) break;
                frame = (int)position;
                double fraction = position - frame;
                for (int c = 0; c < channels; c++)
                {
                    float a = frames[frame * channels + c], b = frames[(frame + 1) * channels + c];
                    buffer[offset + written++] = (float)(a + (b - a) * fraction);
                }
                position += PlaybackRate;
            }
            return written;
        }

        /// <summary>
        /// Keeps the last frame and appends the next block of the source; false at its end.
        /// </summary>
        bool Fill()
        {
            int keep = Math.Max(0, framesRead - (int)position);
            var next = new float[(keep + 4096) * channels];
            Array.Copy(frames, (framesRead - keep) * channels, next, 0, keep * channels);
            int read = source.Read(next, keep * channels, 4096 * channels) / channels;
            position -= framesRead - keep;
            frames = next;
            framesRead = keep + read;
            return read > 0 && (int)position + 1 < framesRead;
        }

        public void Dispose()
        {
        }
    }
}
