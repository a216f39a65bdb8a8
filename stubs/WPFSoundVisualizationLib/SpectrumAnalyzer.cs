// Stand-in for WPFSoundVisualizationLib: a spectrum analyser that draws BarCount bars from the
// registered player's FFT data while it plays, and the interfaces a player implements for it.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace WPFSoundVisualizationLib
{
    public enum FFTDataSize
    {
        FFT256 = 256,
        FFT512 = 512,
        FFT1024 = 1024,
        FFT2048 = 2048,
        FFT4096 = 4096
    }

    public interface ISoundPlayer : INotifyPropertyChanged
    {
        bool IsPlaying { get; }
    }

    public interface ISpectrumPlayer : ISoundPlayer
    {
        /// <summary>
        /// Fills the buffer with FFT magnitudes; false when nothing plays.
        /// </summary>
        bool GetFFTData(float[] fftDataBuffer);

        int GetFFTFrequencyIndex(int frequency);
    }

    public class SpectrumAnalyzer : Control
    {
        readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
        readonly float[] fftData = new float[(int)FFTDataSize.FFT2048];
        ISpectrumPlayer player;

        public SpectrumAnalyzer()
        {
            timer.Tick += (sender, e) => InvalidateVisual();
        }

        public int BarCount { get; set; } = 32;

        public void RegisterSoundPlayer(ISpectrumPlayer soundPlayer)
        {
            player = soundPlayer;
            timer.Start();
        }

        /// <summary>
        /// Each bar shows the loudest bin of its share of 20 Hz to 20 kHz.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (player == null || !player.GetFFTData(fftData) || BarCount < 1) return;
            var brush = Foreground ?? Brushes.SteelBlue;
            double width = ActualWidth / BarCount;
            int first = player.GetFFTFrequencyIndex(20), last = player.GetFFTFrequencyIndex(20000);
            for (int bar = 0; bar < BarCount; bar++)
            {
                float peak = 0;
                int from = first + (last - first) * bar / BarCount, to = first + (last - first) * (bar + 1) / BarCount;
                for (int i = from; i <= to && i < fftData.Length; i++) peak = Math.Max(peak, fftData[i]);
                double height = Math.Min(1, Math.Sqrt(peak) * 2) * ActualHeight;
                drawingContext.DrawRectangle(brush, null, new Rect(bar * width + 1, ActualHeight - height, Math.Max(1, width - 2), height));
            }
        }
    }
}
