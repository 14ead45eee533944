// Stand-in for UnityEngine.Animator and its state types: float and bool parameters and the last played state are kept; nothing animates.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Avatar : Object { }

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal int nameHash;
		internal float time;
		public int shortNameHash => nameHash;
		public float normalizedTime => time;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash;
		// No state carries a tag.
		public bool IsTag(string tag) => false;
	}

	public class Animator : Behaviour
	{
		// Parameters, the played state and behaviour instances are kept per Animator instance (not in fields), so a
		// copied component starts fresh, as an instantiated Animator does; it gets its own instances of the behaviour types.
		class State
		{
			public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
			public readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
			public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
			public int stateHash;
		}
		static readonly ConditionalWeakTable<Animator, State> states = new ConditionalWeakTable<Animator, State>();
		List<System.Type> behaviourTypes = new List<System.Type>();

		public Avatar avatar;
		public float speed = 1f;

		State S
		{
			get
			{
				if (states.TryGetValue(this, out State s)) return s;
				s = new State();
				foreach (System.Type t in behaviourTypes) s.behaviours.Add((StateMachineBehaviour)System.Activator.CreateInstance(t));
				states.Add(this, s);
				return s;
			}
		}

		// The host may attach the behaviours that a real controller would hold.
		internal void AddBehaviour(StateMachineBehaviour b)
		{
			S.behaviours.Add(b);
			behaviourTypes = new List<System.Type>(behaviourTypes) { b.GetType() };
		}

		// A stable hash of the name (FNV-1a), the same in every run.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}

		public void SetFloat(string name, float v) { S.floats[StringToHash(name)] = v; }
		public float GetFloat(string name) { return S.floats.TryGetValue(StringToHash(name), out float v) ? v : 0f; }
		public void SetInteger(string name, int v) { }
		public void SetBool(string name, bool v) { S.bools[StringToHash(name)] = v; }
		public bool GetBool(string name) { return S.bools.TryGetValue(StringToHash(name), out bool v) && v; }
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }

		public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
		public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
		public void Play(int stateNameHash, int layer, float normalizedTime) { S.stateHash = stateNameHash; }

		// The last played state, reported as finished (normalizedTime 1).
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = S.stateHash, time = 1f };

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour b in S.behaviours) if (b is T t) return t;
			return null;
		}

		public void Stop() { }
	}
}
