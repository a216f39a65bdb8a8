namespace MeltaDex.Reader.ViewModels
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows;
	using NAudio.Wave;
	using ReaderService.Common;
	using VarispeedDemo.SoundTouch;
	using WPFSoundVisualizationLib;

	/// <summary>
	/// Plays a file through WaveChannel32, optionally through a varispeed provider, into a WaveOut
	/// device. Every sample is fed to a SampleAggregator for the spectrum display.
	/// </summary>
	public class AudioPlayback : INotifyPropertyChanged, ISpectrumPlayer, ISoundPlayer, IDisposable
	{
		SampleAggregator sampleAggregator;
		WaveStream fileStream;
		VarispeedSampleProvider speedControl;

		/// <summary>
		/// Used as the device's DesiredLatency in milliseconds.
		/// </summary>
		const int desiredLatency = 200;

		readonly int fftDataSize = (int)FFTDataSize.FFT2048;

		/// <summary>
		/// Gets the FFT data.
		/// </summary>
		/// <param name="fftDataBuffer">The buffer to be filled with FFT data.</param>
		public bool GetFFTData(float[] fftDataBuffer)
		{
			this.sampleAggregator.GetFFTResults(fftDataBuffer);
			// The return value reports whether playback is running.
			return this.PlaybackDevice.PlaybackState == PlaybackState.Playing;
		}

		/// <summary>
		/// Gets the index of the FFT bin for a frequency.
		/// </summary>
		/// <param name="frequency">The frequency in Hz.</param>
		public int GetFFTFrequencyIndex(int frequency)
		{
			double maxFrequency;
			if (this.fileStream != null)
				maxFrequency = this.fileStream.WaveFormat.SampleRate / 2.0d;
			else
				maxFrequency = 22050; // Assume a default 44.1 kHz sample rate.
			// Half the FFT size (1024 bins) spans 0 Hz up to half the sample rate. At 44.1 kHz,
			// 1000 Hz maps to 1000/22050 × 1024 ≈ 46.
			return (int)((frequency / maxFrequency) * (this.fftDataSize / 2));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string info)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}


		/// <summary>
		/// Occurs when playback has stopped
		/// </summary>
		public event EventHandler<StoppedEventArgs> AudioPlaybackStopped;

		/// <summary>
		/// Currently opened file stream
		/// </summary>
		public WaveStream FileStream => this.fileStream;


		/// <summary>
		/// Opens a new file for playback
		/// </summary>
		/// <param name="fileName">Name of the file to open for playback</param>
		public void Load(string fileName)
		{
			// The old file is stopped and closed before the new one opens. The old device is
			// released too, because Init on a used device opens another output without closing it.
			Stop();
			CloseFile();
			this.PlaybackDevice?.Dispose();
			this.PlaybackDevice = null;
			EnsureDeviceCreated();
			OpenFile(fileName);
		}

		private void CloseFile()
		{
			if (this.FileStream != null)
			{
				this.FileStream.Dispose();
				this.fileStream = null;
			}
		}

		private void OpenFile(string fileName)
		{
			try
			{
				var inputStream = new AudioFileReader(fileName);
				this.fileStream = inputStream;
				// A new aggregator is made for each file.
				this.sampleAggregator = new SampleAggregator(this.fftDataSize);

				var waveChannel32 = new WaveChannel32(inputStream);
				waveChannel32.Sample += inputStream_Sample;

				InitPlayBack(waveChannel32);

			}
			catch (Exception e)
			{
				// On failure the partly opened stream is closed, so fileStream is null and Play
				// does nothing.
				MessageBox.Show(e.Message, "Problem opening file");
				CloseFile();
			}
		}

		public void InitPlayBack(WaveChannel32 inputStream)
		{
			// The speed setting is read only here, so switching speed control on or off takes
			// effect on the next Load.
			if (!SettingsController.IsSpeedControl)
			{
				PlaybackDevice.Init(inputStream);
			}
			else
			{
				// The previous varispeed provider is disposed before being replaced.
				speedControl?.Dispose();

				speedControl = new VarispeedSampleProvider(inputStream.ToSampleProvider(), 100, new SoundTouchProfile(false, false));
				speedControl.PlaybackRate = SettingsController.Speed;

				PlaybackDevice.Init(speedControl);
			}
		}

		public void SetSpeed()
		{
			// Has an effect only when the varispeed path was used at load.
			if (this.speedControl != null) this.speedControl.PlaybackRate = SettingsController.Speed;
		}

		void inputStream_Sample(object sender, SampleEventArgs e)
		{
			this.sampleAggregator.Add(e.Left, e.Right);
		}

		void EnsureDeviceCreated()
		{
			if (this.PlaybackDevice == null)
			{
				CreateDevice();
			}
		}

		void CreateDevice()
		{
			this.PlaybackDevice = new WaveOut { DesiredLatency = desiredLatency };
			this.PlaybackDevice.PlaybackStopped += PlaybackDevicePlaybackStopped;
		}

		void PlaybackDevicePlaybackStopped(object sender, StoppedEventArgs e)
		{
			NotifyPropertyChanged("IsPlaying");
			if (AudioPlaybackStopped != null)
			{
				AudioPlaybackStopped(this, e);
			}
		}

		/// <summary>
		/// Plays the currently loaded file
		/// </summary>
		public void Play()
		{
			// Requires a device and an open file, and does nothing when already playing.
			if ((this.PlaybackDevice != null) && (this.FileStream != null) && (this.PlaybackDevice.PlaybackState != PlaybackState.Playing))
			{
				this.PlaybackDevice.Play();
				NotifyPropertyChanged("IsPlaying");
			}
		}

		public IWavePlayer PlaybackDevice { get; private set; }

		public PlaybackState PlaybackState => this.PlaybackDevice?.PlaybackState ?? PlaybackState.Stopped;


		public bool IsPlaying
		{
			get
			{
				return this.PlaybackDevice != null && this.PlaybackDevice.PlaybackState == PlaybackState.Playing;
			}
		}

		/// <summary>
		/// Pauses playback
		/// </summary>
		public void Pause()
		{
			if (this.PlaybackDevice != null)
			{
				this.PlaybackDevice.Pause();
			}
			NotifyPropertyChanged("IsPlaying");
		}

		/// <summary>
		/// Stops playback
		/// </summary>
		public void Stop()
		{
			if (this.PlaybackDevice != null)
			{
				this.PlaybackDevice.Stop();
			}
			if (this.FileStream != null)
			{
				// Stopping also rewinds to the start.
				this.FileStream.Position = 0;
			}
			NotifyPropertyChanged("IsPlaying");
		}


		/// <summary>
		/// Disposes this playback
		/// </summary>
		public void Dispose()
		{
			// Playback stops first, then the file is closed before the device is released.
			Stop();
			CloseFile();
			this.PlaybackDevice?.Dispose();
			this.PlaybackDevice = null;
			this.speedControl?.Dispose();
			this.speedControl = null;
		}
	}
}
