/*
 * Verification levels: check everything, skip checking, or check only the known entries.
 */
namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING = 0,
        VERIFY_SKIP = 1,
        VERIFY_ONLY_KNOWN = 2
    }
}
