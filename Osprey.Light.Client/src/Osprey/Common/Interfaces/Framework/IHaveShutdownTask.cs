/*
 * Lets a component supply a Caliburn.Micro result to run at shutdown.
 */
using Caliburn.Micro;

namespace Osprey.Common.Interfaces.Framework 
{
    public interface IHaveShutdownTask
    {
        IResult GetShutdownTask();
    }
}
