/*
 * A token's start and limit positions together with its token type.
 */
namespace Evneno.PDF
{
internal class T1_Token
{
    internal RavenColorPtr start ;
    internal RavenColorPtr limit ;
    internal T1_TokenType type ;
}
}
