/*
 * Sweep callback that performs one step for a worker.
 */
namespace Evneno.PDF
{
    internal delegate void Function_Sweep_Step(TWorker_ worker);
}
