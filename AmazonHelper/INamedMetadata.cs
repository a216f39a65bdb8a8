/*
 * Contract for metadata that exposes a name for reading only.
 */
namespace AmazonHelper
{
    public interface INamedMetadata
    {
        string Name { get; }
    }
}
