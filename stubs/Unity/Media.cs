// Stand-in for Unity: sound, sprites, renderers, lights, particles and animation hold their state
// only. A sound that starts prints a line, so a user hears it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An asset; the host names blank placeholders with it.</summary>
    public class Asset : Object
    {
        public Asset(string name) { this.name = name; }
    }

    public class Sprite : Asset
    {
        public Sprite(string name) : base(name) { }
    }

    public class Texture2D : Asset
    {
        public Texture2D(string name) : base(name) { }
    }

    public class AudioClip : Asset
    {
        public AudioClip(string name) : base(name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        internal override void Awoken()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            // isPlaying stays true until Stop because no clip time passes here, while in Unity it
            // turns false once a non-looping clip ends.
            isPlaying = true;
            Engine.Say($"sound {name}: {(clip ? clip.name : "no clip")}");
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => Engine.Say($"sound {name}: {(oneShot ? oneShot.name : "no clip")}");
        public override string Describe() => $"AudioSource {(isPlaying ? "playing" : "stopped")} {(clip ? clip.name : "")}";
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
        public override string Describe() => $"SpriteRenderer {(enabled ? "shown" : "hidden")} flipX {flipX}";
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public override string Describe() => $"SkinnedMeshRenderer {(enabled ? "shown" : "hidden")}";
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public override string Describe() => $"Light intensity {intensity:0.###}";
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public override string Describe() => $"ParticleSystem {(isPlaying ? "playing" : "stopped")}";
    }

    /// <summary>Keeps the bools it is given and the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string currentState { get; private set; } = "";
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) => currentState = stateName;

        public override string Describe() =>
            $"Animator {(enabled ? "on" : "off")} state {currentState} {string.Join(" ", bools.Select(b => $"{b.Key}={b.Value}"))}";
    }

    /// <summary>The legacy Animation: remembers the clip it was told to play.</summary>
    public class Animation : Behaviour
    {
        public string playing { get; private set; } = "";
        public bool Play(string animation)
        {
            playing = animation;
            // Always true here, where Unity returns false for a clip name the component does not
            // have.
            return true;
        }

        public override string Describe() => $"Animation {playing}";
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer asset; a parameter that changes prints a line.</summary>
    public class AudioMixer : Asset
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public AudioMixer(string name) : base(name) { }

        public bool SetFloat(string name, float value)
        {
            if (!parameters.TryGetValue(name, out float old) || old != value) Engine.Say($"mixer {this.name}: {name} {value}");
            parameters[name] = value;
            // Always true here, while Unity returns false when the name is not an exposed
            // parameter.
            return true;
        }
    }
}
