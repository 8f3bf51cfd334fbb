// Stand-in for what Unity shows and plays: Animator (with the part of an Animator Controller asset
// that the level gives), AudioClip, AudioSource, ParticleSystem and Renderer. Nothing is drawn or
// heard here: each prints a line with the time instead.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] string defaultState = "Idle";
        [SerializeField] List<(string parameter, object value, string state)> transitions = new List<(string, object, string)>();
        [SerializeField] Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        string current;

        /// <summary>The controller's part: the state that setting the parameter to the value leads to (a trigger's value is null).</summary>
        public void AddTransition(string parameter, object value, string state)
        {
            transitions.Add((parameter, value, state));
        }

        /// <summary>The controller's part: the state's clip, the method its animation event calls at its end, and then the default state again.</summary>
        public void AddClip(string state, float length, string endEvent)
        {
            clips[state] = (length, endEvent);
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public void SetTrigger(string name)
        {
            Set(name, null);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = current ?? defaultState };
        }

        void Set(string parameter, object value)
        {
            Engine.Print(value == null ? $"{name} Animator {parameter} triggered" : $"{name} Animator {parameter} = {value}");
            var found = transitions.Find(t => t.parameter == parameter && Equals(t.value, value));
            if (found.state != null)
            {
                Enter(found.state);
            }
        }

        void Enter(string state)
        {
            current = state;
            Engine.Print($"{name} Animator state {state}");
            Engine.StopRoutines(this);
            if (clips.TryGetValue(state, out var clip))
            {
                Engine.StartRoutine(this, Play(clip.length, clip.endEvent));
            }
        }

        IEnumerator Play(float length, string endEvent)
        {
            yield return new WaitForSeconds(length);
            if (endEvent != null)
            {
                foreach (Component c in gameObject.components.ToArray())
                {
                    Engine.Send(c, endEvent);
                }
            }
            Enter(defaultState);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return name == state;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            if (clip != null)
            {
                Engine.Print($"played {clip.name} at {position}");
            }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Engine.Print($"{name} particles played");
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                if (!value)
                {
                    Engine.Print($"{name} renderer hidden");
                }
            }
        }
    }
}
