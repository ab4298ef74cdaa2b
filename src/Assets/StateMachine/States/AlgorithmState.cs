/*
 * Menu state that, when the space key is released, loads BeginningScene and gives the manager a
 * new MainState.
 */
using Assets.StateMachine.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.StateMachine.States
{
    public class AlgorithmState : IStateBase
    {
        private StateManager manager;

        public AlgorithmState(StateManager managerRef)
        {
            manager = managerRef;
            Debug.Log("Constructing AlgorithmState");
        }

        public void StateUpdate()
        {
            // See if the player pressed or/and clicked a key to skip the menu
            if (Input.GetKeyUp(KeyCode.Space))
            {
                    // A non-async LoadScene completes on the next frame, so the state switch below
                    // happens first.
                    SceneManager.LoadScene("BeginningScene");
                manager.SwitchState(new MainState(manager));
            }
        }

        /// <summary>
        /// This state draws no GUI.
        /// </summary>
        public void ShowIt()
        {
        }
    }
}
