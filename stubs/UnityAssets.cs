// Stand-in for Unity's assets and media: Texture2D, Sprite, AudioClip, AudioSource, Material,
// Animator, and UnityEngine.Networking's loading of a sound file into an AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Reads a PNG's or JPEG's size; false for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only the width and height are read from the header and no pixels are decoded, unlike
            // Unity, whose LoadImage fills the texture with the image.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16);
                height = BigEndian(data, 20);
                return true;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                // Walks the JPEG segments to the first start-of-frame marker, which holds the size.
                for (int i = 2; i + 9 < data.Length;)
                {
                    int marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        private static int BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored in this stub, unlike Unity, whose sprite keeps it.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public enum AudioType
    {
        WAV, OGGVORBIS, MPEG
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; 0 where the format's length is not read (only WAV's is).</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        private bool playing;
        private float startTime;

        public void Play()
        {
            // Nothing is heard: Play only records the start time, which isPlaying checks against
            // the clip's length, whereas Unity plays the clip through the audio system.
            playing = clip != null;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>A clip that does not loop stops once its length has passed.</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || clip.length <= 0 || Time.time - startTime < clip.length); }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float value) ? value : 0f; }
    }

    /// <summary>
    /// Plays no animation: it keeps the parameters and triggers it is given so they can be read. A
    /// trigger whose clip ends in an animation event calls that method on its object's scripts, as
    /// the clip would at its end; the scene names them in ClipEndEvents.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> FiredTriggers = new List<string>();
        public Dictionary<string, string> ClipEndEvents = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            FiredTriggers.Add(name);
            if (ClipEndEvents.TryGetValue(name, out string method))
            {
                foreach (Component script in gameObject.GetComponents<MonoBehaviour>())
                {
                    script.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(script, null);
                }
            }
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }
}

namespace UnityEngine.Networking
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        internal byte[] Data;
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        internal AudioType Type;

        /// <summary>The clip read from the request's file; its length is read from a WAV header.</summary>
        public static AudioClip GetContent(UnityWebRequest www)
        {
            DownloadHandlerAudioClip handler = (DownloadHandlerAudioClip)www.downloadHandler;
            if (www.result != UnityWebRequest.Result.Success)
            {
                throw new InvalidOperationException(www.error);
            }
            AudioClip clip = new AudioClip();
            byte[] data = handler.Data;
            if (handler.Type == AudioType.WAV)
            {
                int channels = BitConverter.ToInt16(data, 22);
                int sampleRate = BitConverter.ToInt32(data, 24);
                int bitsPerSample = BitConverter.ToInt16(data, 34);
                for (int i = 12; i + 8 <= data.Length; i += 8 + BitConverter.ToInt32(data, i + 4))
                {
                    if (Encoding.ASCII.GetString(data, i, 4) == "data")
                    {
                        clip.length = BitConverter.ToInt32(data, i + 4) / (float)(channels * bitsPerSample / 8) / sampleRate;
                        break;
                    }
                }
            }
            return clip;
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress, Success, ConnectionError, DataProcessingError
        }

        public string url;
        public Result result = Result.InProgress;
        public string error;
        public DownloadHandler downloadHandler;

        public bool isDone { get { return result != Result.InProgress; } }

        /// <summary>Reads the file the url names, at once.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Only local files are read, and all at once, unlike Unity, which also fetches http
            // urls and completes the request over later frames.
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (!File.Exists(path))
            {
                result = Result.ConnectionError;
                error = "Cannot read " + path;
            }
            else
            {
                downloadHandler.Data = File.ReadAllBytes(path);
                bool wave = downloadHandler.Data.Length >= 44 && Encoding.ASCII.GetString(downloadHandler.Data, 0, 4) == "RIFF";
                bool expectsWave = downloadHandler is DownloadHandlerAudioClip audio && audio.Type == AudioType.WAV;
                result = expectsWave && !wave ? Result.DataProcessingError : Result.Success;
                error = result == Result.Success ? null : "Not a WAV file: " + path;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>
        /// Disposing does nothing in this stub, unlike Unity, which frees the request's native
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerAudioClip { Type = audioType } };
        }
    }
}
