/*
 * Button handlers that load a scene by name and then give the shared StateManager a fresh state:
 * AlgorithmState for the three algorithm scenes, MainState for the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.StateMachine.States;

public class UIManager : MonoBehaviour {
    /// <summary>
    /// Every handler dereferences this, so it must be assigned before any button is used.
    /// </summary>
    public StateManager stateManager;

    public void AstarButton()
    {
        SceneManager.LoadScene("AStarScene");
        stateManager.SwitchState(new AlgorithmState(stateManager));
    }

    public void DijkstraButton()
    {
        SceneManager.LoadScene("DijkstraScene");
        stateManager.SwitchState(new AlgorithmState(stateManager));
    }

    public void BFSButton()
    {
        SceneManager.LoadScene("BFS_Scene");
        Debug.Log("SWITCHING");
        stateManager.SwitchState(new AlgorithmState(stateManager));
    }

    public void MainMenuButton()
    {
        SceneManager.LoadScene("MainMenuScene");
        stateManager.SwitchState(new MainState(stateManager));
    }
}
