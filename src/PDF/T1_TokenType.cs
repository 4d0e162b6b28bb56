/*
 * Token types numbered 0 to 4; T1_TOKEN_TYPE_MAX = 5 is one past the last.
 */
namespace Evneno.PDF
{
    internal enum T1_TokenType
    {
        T1_TOKEN_TYPE_NONE = 0,
        T1_TOKEN_TYPE_ANY = 1,
        T1_TOKEN_TYPE_STRING = 2,
        T1_TOKEN_TYPE_ARRAY = 3,
        T1_TOKEN_TYPE_KEY = 4,
        T1_TOKEN_TYPE_MAX = 5,
    }
}
