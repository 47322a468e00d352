/*
 * Declares sharing an image with a message and optional URL, and sharing a file by path and name.
 */
namespace LUMISOFT.MyWellnessPortal.My_Interfaces
{
    public interface IShare
    {
        void ShareImageAsyc(string image, string message, string url = null);
        void ShareAsync(string FilePath, string Filename);
    }
}
