// Stand-in for AndroidHUD's MaskType.
namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear,
        Black
    }
}
