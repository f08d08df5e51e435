/*
 * Delegate that takes a Reader and returns a boolean result.
 */
namespace TextEngine.Core
{
    internal delegate bool ReaderDelegate(Reader reader);
}
