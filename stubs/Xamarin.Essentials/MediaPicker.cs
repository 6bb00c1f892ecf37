// Stand-in for Xamarin.Essentials MediaPicker: this machine has no photo gallery, so the picker closes with no photo chosen.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public string FileName { get; set; }

        public string FullPath { get; set; }
    }

    public static class MediaPicker
    {
        /// <summary>
        /// Null, as when the user closes the picker.
        /// </summary>
        public static Task<FileResult> PickPhotoAsync()
        {
            return Task.FromResult<FileResult>(null);
        }
    }
}
