// Stand-in for the Unity engine's WWW and WWWForm, doing real HTTP with HttpClient (not the real engine).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<(string field, byte[] data, string file)> files = new List<(string, byte[], string)>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => files.Add((fieldName, contents, fileName));

        // multipart/form-data when binary data is present, else application/x-www-form-urlencoded.
        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value ?? ""), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.data);
                part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                multi.Add(part, f.field, f.file ?? "file.dat");
            }
            return multi;
        }
    }

    // GET, or POST when a form or post data is given. error is null on success, else the message (also for a non-2xx status).
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        Task request;
        bool timedOut;
        float sentAt;
        const float answerWait = 10;  // real seconds the engine waits for the answer (Unity's WWW has no timeout)

        public WWW(string url) => Send(url, null);
        public WWW(string url, WWWForm form) => Send(url, form?.Content());
        public WWW(string url, byte[] postData)
        {
            ByteArrayContent content = null;
            if (postData != null)
            {
                content = new ByteArrayContent(postData);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            Send(url, content);
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes);
        public string error { get; private set; }
        public bool isDone => Time.time > sentAt && Wait();   // from the next frame on: the answer came, or the wait passed
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (bytes != null) tex.LoadImage(bytes);
                return tex;
            }
        }

        void Send(string url, HttpContent content)
        {
            this.url = url;
            sentAt = Time.time;
            request = Fetch(content);
        }

        async Task Fetch(HttpContent content)
        {
            try
            {
                using var response = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        // Blocks until the answer came or the timeout passed; true then.
        internal bool Wait()
        {
            // Unlike Unity's WWW, which never blocks, this holds up the frame until the answer
            // comes or ten seconds pass.
            if (!request.Wait(TimeSpan.FromSeconds(answerWait)) && !timedOut) { timedOut = true; error = "Request timeout"; }
            return true;
        }
    }
}
