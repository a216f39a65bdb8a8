/*
 * Mixes each stereo sample pair to mono, applies a Hamming window and fills a buffer. Each full
 * buffer is transformed in place and turned into magnitudes, which readers copy out under the same
 * lock the writer holds.
 */
using System;
using NAudio.Dsp;

namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// Collects played samples into blocks of the FFT length and keeps the magnitudes of the last
    /// full block for the spectrum display.
    /// </summary>
    public class SampleAggregator
    {
        readonly Complex[] buffer;
        readonly float[] magnitudes;
        readonly int exponent;
        int position;

        public SampleAggregator(int fftLength)
        {
            // The FFT takes its length as a power of two, so 1024 gives exponent 10.
            exponent = (int)Math.Log(fftLength, 2.0);
            buffer = new Complex[fftLength];
            magnitudes = new float[fftLength];
        }

        public void Add(float left, float right)
        {
            buffer[position].X = (float)((left + right) / 2 * FastFourierTransform.HammingWindow(position, buffer.Length));
            buffer[position].Y = 0;
            // Returns until the block is full; the position then wraps to 0 for the next block.
            if (++position < buffer.Length) return;

            position = 0;
            FastFourierTransform.FFT(true, exponent, buffer);
            lock (magnitudes)
            {
                for (int i = 0; i < buffer.Length; i++)
                    magnitudes[i] = (float)Math.Sqrt(buffer[i].X * buffer[i].X + buffer[i].Y * buffer[i].Y);
            }
        }

        public void GetFFTResults(float[] fftBuffer)
        {
            lock (magnitudes)
            {
                Array.Copy(magnitudes, fftBuffer, Math.Min(magnitudes.Length, fftBuffer.Length));
            }
        }
    }
}
