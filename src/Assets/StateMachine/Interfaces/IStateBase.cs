/*
 * Contract for states: a parameterless update step and display step.
 */
namespace Assets.StateMachine.Interfaces
{
    public interface IStateBase
    {
        void StateUpdate();
        void ShowIt();
    }
}
