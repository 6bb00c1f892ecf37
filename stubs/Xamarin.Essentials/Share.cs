// Stand-in for Xamarin.Essentials Share: with no share sheet on this machine, what is shared is written to the console.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public ShareFileRequest(ShareFile file)
        {
            File = file;
        }

        public ShareFile File { get; }
    }

    public static class Share
    {
        public static Task RequestAsync(string text)
        {
            Console.WriteLine($"[share] {text}");
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[share] file {request?.File?.FullPath}");
            return Task.CompletedTask;
        }
    }
}
