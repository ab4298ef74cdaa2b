/*
 * Keeps one persistent instance that holds the current menu state. It starts in MainState,
 * forwards each frame's update and GUI calls to that state, and changes state only through
 * SwitchState.
 */
using UnityEngine;
using Assets.StateMachine.Interfaces;
using Assets.StateMachine.States;


public class StateManager : MonoBehaviour
{
	private IStateBase activeState;
	
	private static StateManager instanceRef;
	
	private void Awake()
	{
		//Making sure there is only one instance of the script in the scene
		if(instanceRef == null)
		{
			instanceRef = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Any later copy is destroyed at once, so only the first manager survives scene loads.
			DestroyImmediate(gameObject);
		}
	}
	
	// Use this for initialization
	void Start()
	{
		activeState = new MainState(this);
	}
	
	// Update is called once per frame
	void Update()
	{
		if(activeState != null)
		{
			activeState.StateUpdate();
		}
	}
	
	void OnGUI()
	{
		// Update UI logic from the active state
		if(activeState != null)
		{
			activeState.ShowIt();
		}
	}
	
	public void SwitchState(IStateBase newState)
	{
		activeState = newState;
	}
}
