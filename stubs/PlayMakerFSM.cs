// Stand-in for the PlayMaker add-on, not its code: a working state machine whose states, start
// state, transitions on events and actions on entering a state are given by the scene (the host).
// An event with no transition from the current state is ignored.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public Fsm Fsm = new Fsm();

	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	void Awake()
	{
		Fsm.Enter(Fsm.StartState);
	}
}

public class Fsm
{
	readonly Dictionary<string, FsmAction[]> states = new Dictionary<string, FsmAction[]>();
	readonly Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();

	public string StartState;
	public string ActiveStateName { get; private set; }

	public void AddState(string name, params FsmAction[] onEnter) { states[name] = onEnter; }
	public void AddTransition(string from, string fsmEvent, string to) { transitions[(from, fsmEvent)] = to; }

	public void Event(string fsmEvent)
	{
		if (ActiveStateName != null && transitions.TryGetValue((ActiveStateName, fsmEvent), out string to))
			Enter(to);
	}

	internal void Enter(string state)
	{
		ActiveStateName = state;
		foreach (FsmAction action in states[state])
			action.Run();
	}
}

// Sends a message to a game object (a method returning IEnumerator runs as a coroutine), or sets
// a game object active or inactive.
public class FsmAction
{
	GameObject target;
	string message;
	bool active;

	public static FsmAction SendMessage(GameObject target, string message) { return new FsmAction { target = target, message = message }; }
	public static FsmAction SetActive(GameObject target, bool active) { return new FsmAction { target = target, active = active }; }

	internal void Run()
	{
		if (message != null)
			target.SendMessage(message);
		else
			target.SetActive(active);
	}
}
