// Stand-in for Unity's asset types: AudioClip, Sprite, Texture, Texture2D, Material, Shader,
// RuntimeAnimatorController, AnimationClip. plain: holds the values set on it, does nothing else (blank art).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; a blank clip is 0 long.</summary>
        public float length { get; set; }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        /// <summary>A blank shader of that name (the same one for each name).</summary>
        public static Shader Find(string _name)
        {
            Shader s;
            if (!s_shaders.TryGetValue(_name, out s)) s_shaders[_name] = s = new Shader { name = _name };
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        public Shader shader;

        internal Material() { }
        /// <summary>A copy of the source (a blank material when the source is null: blank art has none).</summary>
        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) return;
            name = source.name;
            shader = source.shader;
            m_floats = new Dictionary<string, float>(source.m_floats);
        }
        public void SetFloat(string _name, float value) { m_floats[_name] = value; }
        public float GetFloat(string _name) { float v; return m_floats.TryGetValue(_name, out v) ? v : 0f; }
    }

    public class AnimationClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>The controller's clips; a blank controller has none.</summary>
        public AnimationClip[] animationClips = new AnimationClip[0];
    }
}
