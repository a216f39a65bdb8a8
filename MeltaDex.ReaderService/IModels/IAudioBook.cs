using System;

namespace MeltaDex.ReaderService.IModels
{
    /// <summary>
    /// One audio file. Its book data is read through IBaseBook.
    /// </summary>
    public interface IAudioBook
    {
        /// <summary>
        /// The track number of the file's tags, 0 when there is none.
        /// </summary>
        uint Track { get; }

        int AudioSampleRate { get; }

        /// <summary>
        /// Kilobits per second.
        /// </summary>
        int AudioBitrate { get; }

        TimeSpan Duration { get; }
    }
}
