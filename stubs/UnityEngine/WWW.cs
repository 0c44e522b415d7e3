// Stand-in for Unity's WWW and WWWForm (engine not available here): a real HTTP GET, or a POST of the form
// url-encoded, run in the background with System.Net.Http; file:// and plain paths are read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Holds no fields here, so a POST sends an empty url-encoded body, while Unity's WWWForm sends
    /// the fields added to it.
    /// </summary>
    public class WWWForm { }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[] data, string error)> task;
        readonly string localPath;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("file://") || Path.IsPathRooted(url)) localPath = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            task = Task.Run(() => Fetch(url, form));
        }

        async Task<(byte[], string)> Fetch(string url, WWWForm form)
        {
            try
            {
                if (localPath != null)
                    return Directory.Exists(localPath) ? (new byte[0], null) : (await File.ReadAllBytesAsync(localPath), null);
                using var response = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string>()));
                var data = await response.Content.ReadAsByteArrayAsync();
                return (data, response.IsSuccessStatusCode ? null : $"{(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (Exception e) { return (new byte[0], e.Message); }
        }

        public bool isDone => task.IsCompleted;
        public string error => isDone ? task.Result.error : null;
        public string text => isDone ? TextAsset.Decode(task.Result.data) : "";
        public AssetBundle assetBundle => isDone && localPath != null ? AssetBundle.LoadFromFile(localPath) : null;
    }
}
