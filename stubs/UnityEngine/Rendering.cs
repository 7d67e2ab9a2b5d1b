// Stand-in for part of the Unity engine (renderers, materials, lights, particles, animator, audio,
// post-processing volumes), not Unity: records of state that the host can show; nothing is drawn or
// heard. Sprites, clips and materials are blank placeholders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private Material[] instances;

        public Material sharedMaterial
        {
            get => m_Materials.FirstOrDefault();
            set => m_Materials = new[] { value };
        }

        /// <summary>
        /// This renderer's own copies of its shared materials, made on first use.
        /// </summary>
        public Material[] materials
        {
            get
            {
                instances ??= m_Materials.Select(m => new Material(m)).ToArray();
                return instances.ToArray();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        [SerializeField] private float m_Intensity = 1f;

        public float intensity { get => m_Intensity; set => m_Intensity = value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only raises the flag, and nothing here sets it back, whereas Unity's isPlaying turns
        /// false when the system stops or finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public List<string> Triggers { get; } = new List<string>();

        /// <summary>
        /// The name is only appended to Triggers and never consumed, unlike Unity, which resets a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        public bool isPlaying { get; private set; }

        public AudioClip LastOneShot { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => LastOneShot = clip;
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeParameter<T>
    {
        public T value { get; set; }
    }

    public class ColorParameter : VolumeParameter<Color>
    {
    }

    public class VolumeComponent
    {
        public bool active { get; set; } = true;
    }

    public class VolumeProfile : Object
    {
        public List<VolumeComponent> components { get; } = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        [SerializeField] private VolumeProfile m_Profile;

        public VolumeProfile profile { get => m_Profile; set => m_Profile = value; }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public sealed class ColorAdjustments : VolumeComponent
    {
        public ColorParameter colorFilter { get; } = new ColorParameter { value = Color.white };
    }
}
