// Stand-in for UnityEngine.Animator and its state types: parameters and the last played state are kept; nothing animates.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Avatar : Object
	{
		public bool isValid => true;
		public bool isHuman;
	}

	public class RuntimeAnimatorController : Object { }

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal int nameHash, tagHash;
		internal float time, stateLength;
		public int shortNameHash => nameHash;
		public int fullPathHash => nameHash;
		public float normalizedTime => time;
		public float length => stateLength;
		public float speed => 1f;
		public bool loop => false;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash;
		public bool IsTag(string tag) => tagHash != 0 && Animator.StringToHash(tag) == tagHash;
	}

	public class Animator : Behaviour
	{
		// Parameters, the played state and behaviour instances are kept per Animator instance (not in fields), so a
		// copied component starts fresh, as an instantiated Animator does; it gets its own instances of the behaviour types.
		class State
		{
			public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
			public readonly Dictionary<int, int> ints = new Dictionary<int, int>();
			public readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
			public readonly HashSet<int> triggers = new HashSet<int>();
			public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
			public int stateHash;
		}
		static readonly ConditionalWeakTable<Animator, State> states = new ConditionalWeakTable<Animator, State>();
		List<System.Type> behaviourTypes = new List<System.Type>();

		public Avatar avatar;
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;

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

		public bool isInitialized => true;
		public bool hasBoundPlayables => false;
		public int layerCount => 1;

		public void SetFloat(string name, float v) => SetFloat(StringToHash(name), v);
		public void SetFloat(int id, float v) { S.floats[id] = v; }
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public float GetFloat(int id) { return S.floats.TryGetValue(id, out float v) ? v : 0f; }
		public void SetInteger(string name, int v) => SetInteger(StringToHash(name), v);
		public void SetInteger(int id, int v) { S.ints[id] = v; }
		public int GetInteger(string name) => GetInteger(StringToHash(name));
		public int GetInteger(int id) { return S.ints.TryGetValue(id, out int v) ? v : 0; }
		public void SetBool(string name, bool v) => SetBool(StringToHash(name), v);
		public void SetBool(int id, bool v) { S.bools[id] = v; }
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) { return S.bools.TryGetValue(id, out bool v) && v; }
		public void SetTrigger(string name) => SetTrigger(StringToHash(name));
		public void SetTrigger(int id) { S.triggers.Add(id); }
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		public void ResetTrigger(int id) { S.triggers.Remove(id); }

		public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
		public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
		public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f);
		public void Play(int stateNameHash, int layer, float normalizedTime) { S.stateHash = stateNameHash; }
		public void CrossFade(string stateName, float duration) => Play(stateName);

		// The last played state, reported as finished (normalizedTime 1).
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = S.stateHash, time = 1f, stateLength = 1f };
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default(AnimatorStateInfo);
		public bool IsInTransition(int layerIndex) => false;

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour b in S.behaviours) if (b is T t) return t;
			return null;
		}
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			List<T> r = new List<T>();
			foreach (StateMachineBehaviour b in S.behaviours) if (b is T t) r.Add(t);
			return r.ToArray();
		}

		public void Stop() { }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public void Rebind() { State s = S; s.floats.Clear(); s.ints.Clear(); s.bools.Clear(); s.triggers.Clear(); s.stateHash = 0; }
		public void Update(float deltaTime) { }
	}
}
