/*
 * Sweep setup callback that receives a worker and adjusts min and max by reference.
 */
namespace Evneno.PDF
{
    internal delegate void Function_Sweep_Init(TWorker_ worker, ref short min, ref short max);
}
