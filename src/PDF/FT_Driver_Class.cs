/*
 * Font driver class descriptor. On top of the module fields, it carries creators for face, size
 * and glyph-slot objects, init and done hooks for each of those three, and callbacks for char and
 * pixel sizing, glyph loading, kerning, attaching files, advances, and size request and selection.
 * The constructor hands its first nine arguments to FT_Module_Class, which substitutes a default
 * creator for a null objcreator. It then copies the remaining seventeen into fields unchanged.
 */
namespace Evneno.PDF
{
internal class FT_Driver_Class : FT_Module_Class
{
internal FontObjectCreator font_object_creator;
internal SizeObjectCreator size_object_creator;
internal GlyphSlotObjectCreator slot_object_creator;
/// <summary>
/// The constructor never assigns size_object_size or slot_object_size, so both start at zero.
/// </summary>
internal long size_object_size;
internal long slot_object_size;
internal FT_Face_InitFunc init_face;
internal FT_Face_DoneFunc done_face;
internal FT_Size_InitFunc init_size;
internal FT_Size_DoneFunc done_size;
internal FT_Slot_InitFunc init_slot;
internal FT_Slot_DoneFunc done_slot;
internal FT_Size_ResetPointsFunc set_char_sizes;
internal FT_Size_ResetPixelsFunc set_pixel_sizes;
internal FT_Slot_LoadFunc load_glyph;
internal FT_Face_GetKerningFunc get_kerning;
internal FT_Face_AttachFunc attach_file;
internal FT_Face_GetAdvancesFunc get_advances;
internal FT_Size_RequestFunc request_size;
internal FT_Size_SelectFunc select_size;

internal FT_Driver_Class (
    ulong flags,
    ModuleObjectCreator objcreator,
    string name,
    long version,
    long requires,
    object interf,
    FT_Module_Constructor init,
    FT_Module_Destructor done,
    FT_Module_Requester get_int,
    FontObjectCreator facecreator,
    SizeObjectCreator sizecreator,
    GlyphSlotObjectCreator slotcreator,
    FT_Face_InitFunc initface,
    FT_Face_DoneFunc doneface,
    FT_Size_InitFunc initsize,
    FT_Size_DoneFunc donesize,
    FT_Slot_InitFunc initslot,
    FT_Slot_DoneFunc doneslot,
    FT_Size_ResetPointsFunc setchar,
    FT_Size_ResetPixelsFunc setpixel,
    FT_Slot_LoadFunc loadglyph,
    FT_Face_GetKerningFunc getkerning,
    FT_Face_AttachFunc attachfile,
    FT_Face_GetAdvancesFunc getadvances,
    FT_Size_RequestFunc requestsize,
    FT_Size_SelectFunc selectsize ) : base(flags,objcreator,name,version,requires,interf,init,done,get_int)
{
    // These creators are stored without checks, so a null one stays null, unlike the module's
    // object creator.
    this.font_object_creator    = facecreator;
    this.size_object_creator    = sizecreator;
    this.slot_object_creator    = slotcreator;
 
    this.init_face           = initface;
    this.done_face            = doneface;
    this.init_size            = initsize;
    this.done_size            = donesize;
    this.init_slot            = initslot;
    this.done_slot            = doneslot;
 
    this.set_char_sizes       = setchar;
    this.set_pixel_sizes      = setpixel;
    this.load_glyph           = loadglyph;
    this.get_kerning          = getkerning;
    this.attach_file          = attachfile;
    this.get_advances         = getadvances;
    this.request_size         = requestsize;
    this.select_size          = selectsize;
}
}}
