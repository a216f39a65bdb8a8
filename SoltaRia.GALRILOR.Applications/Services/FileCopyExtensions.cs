using System.IO;

namespace SoltaRia.GALRILOR
{
    /// <summary>
    /// What a copy does after a progress report: go on, stop and delete the part copied, stop and
    /// keep it, or go on without further reports.
    /// </summary>
    public enum CopyFileCallbackAction
    {
        Continue,
        Cancel,
        Stop,
        Quiet
    }

    public delegate CopyFileCallbackAction CopyFileCallback(FileInfo source, FileInfo destination, object state, long totalFileSize, long totalBytesTransferred);

    public static class FileCopyExtensions
    {
        private const int BlockSize = 1 << 16;

        /// <summary>
        /// Copies the file block by block, reporting the progress after each block. Returns
        /// whether the whole file was copied. An existing destination, unless overwritten, throws.
        /// </summary>
        public static bool CopyTo(this FileInfo source, FileInfo destination, CopyFileCallback callback, object state, bool overwrite)
        {
            CopyFileCallbackAction action = CopyFileCallbackAction.Continue;
            using (FileStream input = source.OpenRead())
            {
                using (var output = new FileStream(destination.FullName, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                {
                    var buffer = new byte[BlockSize];
                    long copied = 0;
                    int read;
                    do
                    {
                        read = input.Read(buffer, 0, buffer.Length);
                        output.Write(buffer, 0, read);
                        copied += read;
                        if (callback != null && action != CopyFileCallbackAction.Quiet)
                        {
                            action = callback(source, destination, state, input.Length, copied);
                        }
                    }
                    while (read > 0 && (action == CopyFileCallbackAction.Continue || action == CopyFileCallbackAction.Quiet));
                }
            }
            if (action == CopyFileCallbackAction.Cancel)
            {
                destination.Delete();
            }
            destination.Refresh();
            return action == CopyFileCallbackAction.Continue || action == CopyFileCallbackAction.Quiet;
        }
    }
}
