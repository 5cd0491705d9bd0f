// Stand-in for the Messenger (outside code): named broadcasts to the listeners added under that name, written
// from the game's calls. A listener whose object has been destroyed is dropped.
using System.Collections.Generic;

public delegate void Callback();

public delegate void Callback<T>(T arg1);

public static class Messenger {
	private static Dictionary<string, List<System.Delegate>> listeners = new Dictionary<string, List<System.Delegate>>();

	public static void AddListener(string eventType, Callback handler) {
		add(eventType, handler);
	}

	public static void AddListener<T>(string eventType, Callback<T> handler) {
		add(eventType, handler);
	}

	private static void add(string eventType, System.Delegate handler) {
		if (!listeners.ContainsKey(eventType)) {
			listeners[eventType] = new List<System.Delegate>();
		}
		listeners[eventType].Add(handler);
	}

	private static List<System.Delegate> live(string eventType) {
		List<System.Delegate> list;
		if (!listeners.TryGetValue(eventType, out list)) {
			return new List<System.Delegate>();
		}
		list.RemoveAll(d => d.Target is UnityEngine.Object && !(UnityEngine.Object)d.Target);
		return new List<System.Delegate>(list);
	}

	public static void Broadcast(string eventType) {
		foreach (System.Delegate d in live(eventType)) {
			((Callback)d)();
		}
	}

	public static void Broadcast<T>(string eventType, T arg1) {
		foreach (System.Delegate d in live(eventType)) {
			((Callback<T>)d)(arg1);
		}
	}
}
