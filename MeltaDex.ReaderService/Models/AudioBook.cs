using System;
using System.IO;
using System.Text;
using MeltaDex.ReaderService.IModels;
using NAudio.Wave;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// One MP3 or WAV file. A WAV file is read by its header. An MP3 file is read frame by frame
    /// for its length, sample rate and average bitrate, and its ID3v2 tag gives the title, the
    /// artist and the track number.
    /// </summary>
    public class AudioBook : ReaderBook, IAudioBook
    {
        public AudioBook(string filePath)
            : base(filePath)
        {
            TempFolder = Path.GetDirectoryName(FilePath);
            if (FileType == "WAV")
            {
                using (var reader = new WaveFileReader(FilePath))
                {
                    Duration = reader.TotalTime;
                    AudioSampleRate = reader.WaveFormat.SampleRate;
                    AudioBitrate = reader.WaveFormat.AverageBytesPerSecond * 8 / 1000;
                }
            }
            else
            {
                using (var stream = File.OpenRead(FilePath))
                {
                    ReadId3(stream);
                    ReadFrames(stream);
                }
            }
        }

        public uint Track { get; private set; }

        public int AudioSampleRate { get; private set; }

        public int AudioBitrate { get; private set; }

        public TimeSpan Duration { get; private set; }

        public override int NumberOfContents => 1;

        void ReadFrames(Stream stream)
        {
            long samples = 0, bitrates = 0, frames = 0;
            Mp3Frame frame;
            while ((frame = Mp3Frame.LoadFromStream(stream, false)) != null)
            {
                AudioSampleRate = frame.SampleRate;
                samples += frame.SampleCount;
                bitrates += frame.BitRate;
                frames++;
            }
            if (frames == 0) return;
            Duration = TimeSpan.FromSeconds((double)samples / AudioSampleRate);
            AudioBitrate = (int)(bitrates / frames / 1000);
        }

        /// <summary>
        /// Reads the text frames TIT2, TPE1 and TRCK of an ID3v2.3 or v2.4 tag and leaves the
        /// stream after the tag; without a tag the stream goes back to the start.
        /// </summary>
        void ReadId3(Stream stream)
        {
            var header = new byte[10];
            if (stream.Read(header, 0, 10) < 10 || header[0] != 'I' || header[1] != 'D' || header[2] != '3')
            {
                stream.Position = 0;
                return;
            }
            int version = header[3];
            var tag = new byte[SyncSafe(header, 6)];
            stream.ReadAtLeast(tag, tag.Length, false);
            for (int i = 0; version >= 3 && i + 10 <= tag.Length && tag[i] != 0;)
            {
                var id = Encoding.ASCII.GetString(tag, i, 4);
                int size = version == 4 ? SyncSafe(tag, i + 4) : tag[i + 4] << 24 | tag[i + 5] << 16 | tag[i + 6] << 8 | tag[i + 7];
                if (size <= 0 || i + 10 + size > tag.Length) break;
                if (id == "TIT2") Title = Text(tag, i + 10, size);
                else if (id == "TPE1") Authors.Add(new BookAuthor(Text(tag, i + 10, size)));
                else if (id == "TRCK" && uint.TryParse(Text(tag, i + 10, size).Split('/')[0], out var track)) Track = track;
                i += 10 + size;
            }
        }

        static int SyncSafe(byte[] bytes, int offset)
        {
            return bytes[offset] << 21 | bytes[offset + 1] << 14 | bytes[offset + 2] << 7 | bytes[offset + 3];
        }

        /// <summary>
        /// A text frame: an encoding byte (Latin-1, UTF-16 with BOM, UTF-16BE, UTF-8), then the text.
        /// </summary>
        static string Text(byte[] bytes, int offset, int size)
        {
            var encoding = bytes[offset] == 1 ? Encoding.Unicode : bytes[offset] == 2 ? Encoding.BigEndianUnicode : bytes[offset] == 3 ? Encoding.UTF8 : Encoding.Latin1;
            int start = offset + 1, count = size - 1;
            if (bytes[offset] == 1 && count >= 2 && bytes[start] == 0xFE && bytes[start + 1] == 0xFF) encoding = Encoding.BigEndianUnicode;
            if (bytes[offset] == 1 && count >= 2) { start += 2; count -= 2; }
            return encoding.GetString(bytes, start, count).TrimEnd('\0').Trim();
        }
    }
}
