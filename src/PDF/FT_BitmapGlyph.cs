namespace Evneno.PDF
{
using System;

  /*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_BitmapGlyph                                                     */
/*                                                                       */
/* <Description>                                                         */
/*    A handle to an object used to model a bitmap glyph image.  This is */
/*    a sub-class of FT_Glyph, and a pointer to FT_BitmapGlyphRec.       */
/*                                                                       */
   internal class FT_BitmapGlyph {
  public FT_BitmapGlyph ()
  {
  }

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_BitmapGlyphRec                                                  */
/*                                                                       */
/* <Description>                                                         */
/*    A structure used to describe a bitmap or pixmap to the raster.     */
/*    Note that we now manage pixmaps of various depths.                 */
/*                                                                       */
/*    If you want to extract a given glyph image and transform it,       */
/*    you need to call the FT_Glyph_GetImage.                            */
/*                                                                       */
/*    If you create something like a new font format, you will be        */
/*    interested in it, but you can isolate yourselves by using          */
/*    FT_Get_Glyph and FT_Done_Glyph to manage the manipulation          */
/*    of abstract FT_Glyph through the glyph class interface.            */
/*                                                                       */
/*    Anyway, it's a very good idea to read carefully                    */
/*    "ftimage.h" and "ftglyph.h"                                        */
/*                                                                       */
/* <Fields>                                                              */
/*    root      :: The root fields as seen in the glyph class.           */
/*                                                                       */
/*    left      :: The pixmap's left bearing, expressed in integer       */
/*                 pixels.                                               */
/*                                                                       */
/*    top       :: The pixmap's top bearing, expressed in integer        */
/*                 pixels.                                               */
/*                                                                       */
/*    bitmap    :: A descriptor for the bitmap.                          */
/*                                                                       */
/*    image     :: The physical bitmap image.                            */
/*                                                                       */
      internal   FT_Glyph         root;

      internal   int left;
      internal   int top;

      /* Actually, the physical image is accessible through the 'bitmap' */
      /* field.                                                          */
      internal   FT_Bitmap   bitmap ;
      };
}
