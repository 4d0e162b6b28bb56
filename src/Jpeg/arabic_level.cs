/*
 * Single-bit flags that combine with OR: ar_standard | ar_lig gives 2 | 8 = 10, and ar_nothing (0)
 * sets none.
 */
namespace Evneno.Jpeg
{
    enum arabic_level
    {
        ar_nothing =                0,
        ar_novowel =                1,
        ar_standard =               1 << 1,
        ar_composedtashkeel =       1 << 2,
        
        ar_lig =                    1 << 3,
        
        ar_mulefont =               1 << 4,
        ar_lboxfont =               1 << 5,
        ar_unifont =                1 << 6,
        ar_naqshfont =              1 << 7
    };
}
