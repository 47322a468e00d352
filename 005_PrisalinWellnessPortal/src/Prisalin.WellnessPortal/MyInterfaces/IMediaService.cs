/*
 * Resizes an image, given as bytes or a file path, to a width and height, returning bytes.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
        byte[] ResizeImage(string imagePath, float width, float height);
    }
}
