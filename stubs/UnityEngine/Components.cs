// Stand-in for the Unity engine's built-in components. Nothing is drawn or heard: each keeps the
// state the scripts set (materials, culling mask, animator bools, whether a sound plays) and
// describes it in ToString for the start's "show" command.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] slots = new Material[1];

        /// <summary>
        /// Unity's material getter makes a copy of the first material for this renderer; this stub
        /// returns the object in the slot itself.
        /// </summary>
        public Material material { get { return slots[0]; } set { slots[0] = value; } }

        /// <summary>A copy of the slots, as in Unity: changes count only when assigned back.</summary>
        public Material[] materials { get { return (Material[])slots.Clone(); } set { slots = (Material[])value.Clone(); } }

        internal override Component Clone()
        {
            Renderer copy = (Renderer)base.Clone();
            copy.slots = (Material[])slots.Clone();
            return copy;
        }

        public override string ToString()
        {
            return "materials [" + string.Join(", ", slots.Select(m => m == null ? "none" : m.name)) + "]";
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        public override string ToString()
        {
            return "cullingMask " + Convert.ToString(cullingMask, 2).PadLeft(32, '0');
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;

        public override string ToString()
        {
            return "material " + (material == null ? "none" : material.name);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public override string ToString()
        {
            return "enabled " + enabled + ", controller " + (runtimeAnimatorController == null ? "none" : runtimeAnimatorController.name) +
                ", bools {" + string.Join(", ", bools.Select(b => b.Key + "=" + b.Value)) + "}";
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool paused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (paused)
                isPlaying = true;
            paused = false;
        }

        public override string ToString()
        {
            return isPlaying ? "playing" : paused ? "paused" : "stopped";
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public override string ToString()
        {
            return isPlaying ? "playing" : "stopped";
        }
    }

    /// <summary>
    /// Unity's enum also has the combined members FreezePosition, FreezeRotation and FreezeAll,
    /// which this stub lacks.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;

        public override string ToString()
        {
            return "constraints " + constraints;
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
    }

    /// <summary>An axis-aligned box around the transform's position; rotation and scale are not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }

        public override string ToString()
        {
            return "bounds " + bounds.min + " to " + bounds.max;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";

        public override string ToString()
        {
            return "text \"" + text + "\"";
        }
    }
}
