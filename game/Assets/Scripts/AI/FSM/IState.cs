/*
 * Contract for a state over an entity of type E, with enter, execute and exit hooks.
 */
namespace Assets.Scripts.AI.FSM
{
    public interface IState<E>
    {
        void enter(E entity);

        void execute(E entity);

        void exit(E entity);
    }
}
