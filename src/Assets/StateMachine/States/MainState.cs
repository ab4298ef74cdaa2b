/*
 * Starting state that waits for Space to be released, then resets the time scale, loads
 * TheoryScene and passes the manager a new TheoryState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.StateMachine.Interfaces;

namespace Assets.StateMachine.States
{
    public class MainState : IStateBase
    {
        StateManager manager;

        public MainState(StateManager managerRef)
        {
            manager = managerRef;
            Debug.Log("Constructing MainState");
        }

        public void StateUpdate()
        {
            if (Input.GetKeyUp(KeyCode.Space))
            {
                // Time.timeScale carries over between scene loads, so it is set back to normal
                // speed before leaving.
                Time.timeScale = 1;
                SceneManager.LoadScene("TheoryScene");
                manager.SwitchState(new TheoryState(manager));
            }
        }

        public void ShowIt()
        {
        }
    }
}
