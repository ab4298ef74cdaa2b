/*
 * State that waits for Space to be released, then loads GameScene and has the shared manager
 * switch to a new AlgorithmState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.StateMachine.Interfaces;

namespace Assets.StateMachine.States
{
    public class TheoryState : IStateBase
    {
        StateManager manager;

        public TheoryState(StateManager managerRef)
        {
            manager = managerRef;
            Debug.Log("Constructing TheoryState");
        }

        public void StateUpdate()
        {
            // GetKeyUp is true only on the release frame, so one press gives one transition.
            if (Input.GetKeyUp(KeyCode.Space))
            {
                SceneManager.LoadScene("GameScene");
                manager.SwitchState(new AlgorithmState(manager));
            }
        }

        public void ShowIt()
        {
        }
    }
}
