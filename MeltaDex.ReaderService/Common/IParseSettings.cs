namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// How a delimited text file is parsed: the field delimiter and the text qualifier.
    /// </summary>
    public interface IParseSettings
    {
        string GetDelimiter();

        string GetTextQualifier();
    }
}
