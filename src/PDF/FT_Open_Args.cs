/*
 * Groups the arguments for opening a source: flags, memory block, path, stream, driver and
 * parameters.
 */
namespace Evneno.PDF
{
internal class FT_Open_Args
{
internal uint flags;
internal byte[] memory_base;
internal long memory_size;
internal string pathname;
internal FT_Stream stream;
internal FT_Module driver;
internal int num_params;
internal FT_Parameter[] pparams;
}
}
