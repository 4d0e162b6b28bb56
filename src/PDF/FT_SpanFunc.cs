/*
 * Callback receiving count spans for row y through a RavenPtr, plus a user object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_SpanFunc(int y, int count, RavenPtr<FT_Span> spans, object user);
}
