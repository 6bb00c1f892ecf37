/*
 * Downloads a file over HTTP into the app's data directory and shares an existing file through the
 * platform share sheet. The download returns the saved path, or an empty string when the response
 * is not a success or any step throws, so callers test for empty rather than catch.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

using Xamarin.Essentials;

namespace BelteZo.Base.Services.Helpers
{
    public static class FileHelpers
    {
        public static async Task<string> DownloadFileToTempStorageAsync( string url, string fileName )
        {
            var appDataDirectory = FileSystem.AppDataDirectory;

            var fileToDownloadPath = Path.Combine(appDataDirectory, fileName);

            try
            {
                using var client = new HttpClient( );
                
                var response = await client.GetAsync(url);

                if (response?.IsSuccessStatusCode == true)
                {
                    // The directory is created only after a successful response, and File.Create
                    // overwrites any earlier file with the same name.
                    Directory.CreateDirectory(appDataDirectory);

                    await using var stream = await response.Content.ReadAsStreamAsync();

                    await using var fileStream = File.Create(fileToDownloadPath);

                    stream.Seek(offset: 0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                }
                else
                    fileToDownloadPath = string.Empty;
            }
            catch
            {
                fileToDownloadPath = string.Empty;
            }

            return fileToDownloadPath;
        }

        public static void ShareFile( string filePath )
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                return;
            }

            Share.RequestAsync(new ShareFileRequest(new ShareFile(filePath)));
        }
    }
}
