/*
 * Four table callbacks, stored as given. PS_Table creates one with all four null, so its entries
 * stay null until they are replaced.
 */
namespace Evneno.PDF
{
internal class PS_Table_Funcs
{
    internal PS_Table_Funcs_init        init ;
    internal PS_Table_Funcs_done        done ;
    internal PS_Table_Funcs_add   add ;
    internal PS_Table_Funcs_release release ;

    internal PS_Table_Funcs( PS_Table_Funcs_init init_,
                    PS_Table_Funcs_done done_,
                    PS_Table_Funcs_add add_,
                    PS_Table_Funcs_release release_ )
    {
        init = init_;
        done = done_;
        add = add_;
        release = release_;
    }
} ;
}
