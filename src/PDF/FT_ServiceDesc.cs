/*
 * Pairs a service identifier string with its data object.
 */
namespace Evneno.PDF
{
internal class FT_ServiceDesc
{
    internal string serv_id;
    internal object serv_data;
	
	internal FT_ServiceDesc(string id, object data)
	{
		serv_id = id;
		serv_data = data;
	}
}
}
