// Stand-in for ImageCircle's Android renderer: Init keeps the renderer's assembly loaded; headless, it draws nothing.
namespace ImageCircle.Forms.Plugin.Droid
{
    public class ImageCircleRenderer
    {
        public static void Init()
        {
        }
    }
}
