/*
 * Holds a buffer with its size, a band size, a memory object and a worker.
 */
namespace Evneno.PDF
{
internal class TRaster
{
  public TRaster ()
  {
  }

  /* re-allocation scheme */
  internal object buffer ;
  internal long   buffer_size ;
  internal int band_size ;

  internal object memory ;

  internal TWorker worker ;
} ;
}
