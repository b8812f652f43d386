// Stand-in for the Unity engine (not Unity's code): WWW is a real HTTP GET through HttpClient, so that http_proxy can
// point it at a stand-in server on this machine; its texture has the width and height read from a PNG or JPEG header.
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = client.GetByteArrayAsync(url);
        }

        public bool isDone => download.IsCompleted;
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
        public string text => Encoding.UTF8.GetString(download.Result);

        public Texture2D texture
        {
            get
            {
                byte[] b = download.Result;
                int Word(int i) => b[i] << 8 | b[i + 1];
                if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') return new Texture2D(Word(16) << 16 | Word(18), Word(20) << 16 | Word(22));
                for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + Word(i + 2))
                {
                    int marker = b[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) return new Texture2D(Word(i + 7), Word(i + 5));
                }
                return new Texture2D(0, 0);
            }
        }
    }
}
