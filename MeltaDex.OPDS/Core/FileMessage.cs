/*
 * Carries an OPDSMessages value together with either one file path or a list of paths; each
 * constructor sets only one of the two, leaving the other property null.
 */
using System.Collections.Generic;
namespace MeltaDex.OPDS.Core
{
    public class FileMessage
    {
        public FileMessage(OPDSMessages messages, string filepath)
        {
            this.Messages = messages;
            this.FilePath = filepath;
        }
        public FileMessage(OPDSMessages messages, List<string> filepaths)
        {
            this.Messages = messages;
            this.FilePaths = filepaths;
        }
        public string FilePath { get; set; }

        public List<string> FilePaths { get; set; }
        public OPDSMessages Messages { get; set; }
    }
}
