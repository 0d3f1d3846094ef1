// A plain stand-in for the Unity engine, not the engine itself: assets loaded from the Resources
// folder beside the running program, sound sources that make no sound, animators, renderers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Font : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] builtinFonts = { "Arial.ttf", "LegacyRuntime.ttf" };
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The path names a file under Resources without its extension; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Find(path);
            return file == null ? null : Asset<T>(file);
        }

        /// <summary>Every asset in the folder the path names, or the one file it names.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Folder, path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : new[] { Find(path) }.Where(f => f != null).ToArray();
            return files.OrderBy(f => f).Select(Asset<T>).ToArray();
        }

        public static T GetBuiltinResource<T>(string path) where T : Object =>
            typeof(T) == typeof(Font) && builtinFonts.Contains(path) ? (T)(Object)new Font { name = Path.GetFileNameWithoutExtension(path) } : null;

        static string Find(string path)
        {
            string folder = Path.GetDirectoryName(Path.Combine(Folder, path));
            return Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
        }

        static T Asset<T>(string file) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileNameWithoutExtension(file);
            if (asset is AudioClip clip) clip.length = WavLength(File.ReadAllBytes(file));
            if (asset is GameObject prefab) GameObject.all.Remove(prefab); // an asset, in no scene
            return asset;
        }

        static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, at, 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(wav, at + 16);
                if (chunk == "data" && byteRate > 0) return BitConverter.ToInt32(wav, at + 4) / (float)byteRate;
            }
            return 0f;
        }
    }

    /// <summary>Plays for the clip's length in game time (a looping Play keeps playing); there is no audio device.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing, oneShot;
        float endTime;

        public bool isPlaying => playing && ((loop && !oneShot) || Time.time < endTime);

        public void Play() => Begin(clip, false);
        public void PlayOneShot(AudioClip shot) => Begin(shot, true);
        public void Pause() => playing = false;
        public void Stop() => playing = false;

        void Begin(AudioClip played, bool once)
        {
            playing = played != null;
            oneShot = once;
            endTime = Time.time + (played?.length ?? 0f);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Unlike Unity, where Play takes effect at the animator's next update and normalizedTime
        /// sets where the state starts, this stub switches the reported state at once and ignores
        /// normalizedTime. States never change on their own, and SetFloat values drive nothing.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => states[layer] = stateName;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// A layer that was never played reports no state, so IsName is false for every name, where
        /// Unity would report the controller's default state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(states.TryGetValue(layerIndex, out string state) ? state : null);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100f;
    }
}
