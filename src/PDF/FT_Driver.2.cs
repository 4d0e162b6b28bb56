namespace Evneno.PDF
{
}
