/*
 * A kicker state whose enter, execute and exit are all empty, so running it changes nothing.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Global;

namespace Assets.Scripts.AI.FSM.PlayerComputer
{
    public class GlobalKickerState : IState<Kicker>
    {
    public GlobalKickerState()
    {
    }

    public void enter(Kicker entity)
    {

    }

    public void execute(Kicker entity)
    {

    }

    public void exit(Kicker entity)
    {

    }

}
}
