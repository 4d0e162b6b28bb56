/*
 * Reads Type 1 fonts and builds TrueType character maps. Type 1 loading starts in T1_Face_Init,
 * which opens the face and fills the generic face fields. T1_New_Parser and T1_Get_Private_Dict
 * find the font data in a flat or PFB stream, gather the encrypted private part and decrypt it.
 * The parse_blend and weight-vector callbacks fill face.blend and report failures through
 * parser.error. Size and glyph-slot hooks attach the optional pshinter module's globals and hint
 * functions. For TrueType, tt_face_build_cmaps walks the cmap directory, validates each subtable
 * with the first class in tt_cmap_classes whose format matches, and creates the cmap; the format 0
 * and 2 readers then read straight from the stored subtable bytes.
 */
using System;

namespace Evneno.PDF
{
	internal partial class FreeTypeClass
	{
		/// <summary>
		/// Registry of TrueType cmap classes; tt_face_build_cmaps walks it until it reaches a null
		/// entry and uses the first class whose format equals a subtable's format number.
		/// </summary>
		internal static TT_CMap_Class[] tt_cmap_classes;

		/// <summary>
		/// Reads the blend design map: one array entry per axis, each entry an array of points,
		/// each point a bracketed pair of a design value and a blend value. Errors are only stored
		/// in parser.error, never returned.
		/// </summary>
		private static void  parse_blend_design_map(FT_Face f, System.Object l)
		{
			T1_Face face = (T1_Face) f;
			T1_Loader loader = (T1_Loader) l;
			int error = 0;
			T1_Parser parser = loader.parser;
			PS_Blend blend;
			T1_Token[] axis_tokens = new T1_Token[PSPrivate.T1_MAX_MM_AXIS];
			int n;
			
			int num_axis = 0;
			
			parser.funcs.to_token_array(parser, axis_tokens, PSPrivate.T1_MAX_MM_AXIS, ref num_axis);
			
			// A negative count from the token reader is an error to ignore; no axes, or more
			// than 4, is an invalid file format.
			if (num_axis < 0)
			{
				error = FreeTypeConstants.FT_Err_Ignore;
				goto Fail;
			}
			
			if (num_axis == 0 || num_axis > PSPrivate.T1_MAX_MM_AXIS)
			{
				error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				goto Fail;
			}
			
			{
				// The parser is pointed at each sub-token in turn, so its original cursor and
				// limit are kept here to be put back once all axes are read.
				RavenColorPtr old_cursor = parser.cursor;
				RavenColorPtr old_limit = parser.limit;
				
				// Creates or extends face.blend for num_axis axes with no designs; the design_map
				// entries used below exist only after this succeeds.
				error = t1_allocate_blend(face, 0, (uint) num_axis);
				
				if (error != 0)
					goto Fail;
				
				blend = face.blend;
				
				for (n = 0; n < num_axis; n++)
				{
					T1_Token token;
					PS_DesignMap map = blend.design_map[n];
					
					T1_Token[] point_tokens = new T1_Token[FT_Constants.T1_MAX_MM_MAP_POINTS];
					int p, num_points;
					
					num_points = 0;
					
					token = axis_tokens[n];
					// Narrow the parser to this axis' token so the nested call splits only its
					// point list.
					parser.cursor = token.start;
					parser.limit = token.limit;
					parser.funcs.to_token_array(parser, point_tokens, FT_Constants.T1_MAX_MM_MAP_POINTS, ref num_points);
					
					if (num_points <= 0 || num_points > FT_Constants.T1_MAX_MM_MAP_POINTS)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Exit_Loop;
					}
					
					// One array holds both halves: design values in slots 0..num_points-1 and,
					// through blend_points, blend values from slot num_points on. For 3 points,
					// design values go in 0..2 and blend values in 3..5.
					map.design_points = new long[num_points * 2];
					
					map.blend_points = new RavenPtr<long>(map.design_points, num_points);
					map.num_points = (System.Byte) num_points;
					
					for (p = 0; p < num_points; p++)
					{
						T1_Token point_token;
						
						point_token = point_tokens[p];
						
						// don't read beyond the token!
						parser.cursor = new RavenColorPtr(point_token.start, 1);
						parser.limit = new RavenColorPtr(point_token.limit, -1);
						
						// Each point is read in order: the integer design coordinate first, then
						// the fixed-point blend coordinate after it inside the same brackets.
						map.design_points[p] = T1_ToInt(parser);
						map.blend_points[p] = parser.funcs.to_fixed(parser, 0);
					}
				}
				
				parser.cursor = new RavenColorPtr(old_cursor);
				parser.limit = new RavenColorPtr(old_limit);
			}
			
			Exit_Loop:
				
				Fail:
					
					parser.error = error;
		}
		
		/// <summary>
		/// Reads the axis-name array into blend.axis_names, one string per axis, after allocating
		/// the blend for that many axes. The count checks and parser.error reporting are the same
		/// as for the design map.
		/// </summary>
		private static void  parse_blend_axis_types(FT_Face f, System.Object l)
		{
			T1_Face face = (T1_Face) f;
			T1_Loader loader = (T1_Loader) l;
			T1_Token[] axis_tokens = new T1_Token[PSPrivate.T1_MAX_MM_AXIS];
			int n;
			int num_axis = 0;
			int error = 0;
			
			loader.parser.funcs.to_token_array(loader.parser, axis_tokens, PSPrivate.T1_MAX_MM_AXIS, ref num_axis);
			
			if (num_axis < 0)
			{
				error = FreeTypeConstants.FT_Err_Ignore;
				goto Fail;
			}
			
			if (num_axis == 0 || num_axis > PSPrivate.T1_MAX_MM_AXIS)
			{
				error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				goto Fail;
			}
			
			error = t1_allocate_blend(face, 0, (uint) num_axis);
			if (error != 0)
				goto Fail;
			
			{
				PS_Blend blend = face.blend;
				
				for (n = 0; n < num_axis; n++)
				{
					T1_Token token = axis_tokens[n];
					long len;
					
					// skip leading / in axis names
					if (token.start[0] == (byte) '/')
						token.start++;
					
					// Length in bytes after any slash was dropped; a bare '/' gives 0 and is
					// rejected.
					len = token.limit.offset - token.start.offset;
					if (len == 0)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}
					// The name is decoded as UTF-8 from the token's bytes, without the leading
					// slash.
					blend.axis_names[n] = System.Text.Encoding.UTF8.GetString(token.start.buffer, token.start.offset, (int)len);
				}
			}
			Fail:
				
				loader.parser.error = error;
		}
		
		/// <summary>
		/// Reads one fixed-point weight per master design into both the current and the default
		/// weight vectors. If there is no blend, or one without designs, a blend is allocated for
		/// num_designs. An existing blend must already have exactly that many designs, or the file
		/// is rejected as invalid.
		/// </summary>
		private static void  parse_weight_vector(FT_Face f, System.Object l)
		{
			T1_Face face = (T1_Face) f;
			T1_Loader loader = (T1_Loader) l;
			T1_Token[] design_tokens = new T1_Token[PSPrivate.T1_MAX_MM_DESIGNS];
			int num_designs = 0;
			int n;
			
			int error = 0;
			T1_Parser parser = loader.parser;
			PS_Blend blend = face.blend;
			
			parser.funcs.to_token_array(parser, design_tokens, PSPrivate.T1_MAX_MM_DESIGNS, ref num_designs);
			if (num_designs < 0)
			{
				error = FreeTypeConstants.FT_Err_Ignore;
				goto Fail;
			}
			
			if (num_designs == 0 || num_designs > PSPrivate.T1_MAX_MM_DESIGNS)
			{
				error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				goto Fail;
			}
			
			if (blend == null || blend.num_designs == 0)
			{
				error = t1_allocate_blend(face, (uint) num_designs, 0);
				if (error != 0)
					goto Fail;
				blend = face.blend;
			}
			else if (blend.num_designs != num_designs)
			{
				error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				goto Fail;
			}
			
			{
				RavenColorPtr old_cursor = parser.cursor;
				RavenColorPtr old_limit = parser.limit;
				
				for (n = 0; n < num_designs; n++)
				{
					T1_Token token = design_tokens[n];
					// Each design token is parsed alone by narrowing the parser to it; the saved
					// cursor and limit are put back after the loop.
					parser.cursor = token.start;
					parser.limit = token.limit;
					blend.default_weight_vector[n] = blend.weight_vector[n] = parser.funcs.to_fixed(parser, 0);
				}
				
				parser.cursor = old_cursor;
				parser.limit = old_limit;
			}
			
			Fail:
				
				parser.error = error;
		}
		
		/// <summary>
		/// Stores as the buildchar length the value that to_fixed_array returns when it is given no
		/// output array and a maximum of 0; nothing is read into face.buildchar here.
		/// </summary>
		private static void  parse_buildchar(FT_Face f, System.Object l)
		{
			T1_Face face = (T1_Face) f;
			T1_Loader loader = (T1_Loader) l;
			
			face.len_buildchar = (uint) (loader.parser.funcs.to_fixed_array(loader.parser, 0, null, 0));
		}
		
		/// <summary>
		/// Factory hooks for the driver's object types; each call returns a fresh instance.
		/// </summary>
		internal static FT_GlyphSlot t1_glyphslot_creator()
		{
			return new T1_GlyphSlot();
		}
		
		internal static FT_Module t1_object_creator()
		{
			return new FT_Driver();
		}
		
		internal static FT_Face t1_font_object_creator()
		{
			return new T1_Face();
		}
		
		internal static FT_Size t1_size_object_creator()
		{
			return new T1_Size();
		}
		
		/// <summary>
		/// Driver setup and teardown need no work; Init always reports success.
		/// </summary>
		internal static int T1_Driver_Init(FT_Module driver)
		{
			return 0;
		}
		
		internal static void  T1_Driver_Done(FT_Module driver)
		{
		}
		
		/// <summary>
		/// Creates the pshinter globals for this size from the face's private dictionary and keeps
		/// them in size.iinternal. With no hinter nothing is created and 0 is returned; a create
		/// failure is returned and leaves iinternal untouched.
		/// </summary>
		internal static int T1_Size_Init(FT_Size s)
		{
			T1_Size size = (T1_Size) s;
			
			int error = 0;
			PSH_Globals_Funcs funcs;

			funcs = T1_Size_Get_Globals_Funcs(size);

			if (funcs != null)
			{
				PSH_Globals globals = null;
				T1_Face face = (T1_Face) size.face;
				
				error = funcs.create(size.face.memory, ref face.type1.private_dict, ref globals);
				
				if (error == 0)
					size.iinternal = globals;
			}
			
			return error;
		}
		
		/// <summary>
		/// Returns the hinter's global-function table, or null when the face has no pshinter
		/// interface or the library has no module of that name; callers then skip all hinter calls.
		/// </summary>
		private static PSH_Globals_Funcs T1_Size_Get_Globals_Funcs(T1_Size size)
		{
			PSHinter_Service pshinter = (PSHinter_Service) ((T1_Face)size.face).pshinter;
			
			FT_Module module = FT_Get_Module(size.face.driver.library, "pshinter");

			if (module == null || pshinter == null)
				return null;
			
			return pshinter.get_globals_funcs(module);
		}
		
		/// <summary>
		/// Opens a Type 1 face and fills the generic fields from the parsed font: glyph count,
		/// flags, names, style flags, bbox-derived metrics, max advance and charmaps. A negative
		/// face_index only opens the face and returns, so num_faces is set. Any index above 0
		/// fails, since num_faces is always 1 here.
		/// </summary>
		internal static int T1_Face_Init(FT_Stream stream, FT_Face f, int face_index, int num_params, FT_Parameter[] pparams)
		{
			T1_Face face = (T1_Face) f;
			int error;
			
			T1_Font type1 = face.type1;
			PS_FontInfo info = type1.font_info;
			
			// we set num_faces to 1 by default
			face.num_faces = 1;
			
			// The services and module interfaces are looked up before T1_Open_Face runs; psnames
			// and psaux are both needed later to build charmaps.
			FT_Service_PsCMaps psnames = (FT_Service_PsCMaps) ft_module_get_service(face.driver, "postscript-cmaps");
			face.psnames = psnames;
			
			face.psaux = FT_Get_Module_Interface(face.driver.library, "psaux");

			PSAux_Service psaux = (PSAux_Service) face.psaux;
			
			face.pshinter = FT_Get_Module_Interface(face.driver.library, "pshinter");
			
			error = T1_Open_Face(face);
			if (error != 0)
				goto Exit;

			if (face_index < 0)
				goto Exit;
			
			if (face_index > 0)
			{
				error = 6;
				goto Exit;
			}
			
			{
				FT_Face root = face;
				
				root.num_glyphs = type1.num_glyphs;
				
				root.face_index = 0;

				root.face_flags = 2577;
				
				if (info.is_fixed_pitch)
					root.face_flags |= 4;
				
				if (face.blend != null)
					root.face_flags |= 256;
				
				root.family_name = info.family_name;
				
				// We use the `full_name' field to synthesize a style name.
				// This is necessary, since the `weight' field is optional
				// and potentially not reliable at all.
				//
				// Note that the `full_name' can be something completely different
				// from the family name.  For example, the full names of the fonts
				// within `Nimbus Sans' family are
				//
				//   Nimbus Sans
				//   Nimbus Sans Oblique
				//   Nimbus Sans Bold
				//   Nimbus Sans Bold Oblique
				//   Nimbus Sans Condensed
				//   Nimbus Sans Condensed Oblique
				//   Nimbus Sans Condensed Bold
				//   Nimbus Sans Condensed Bold Oblique
				//
				root.style_name = null;
				
				// The style name comes from walking the full name against the family name,
				// skipping spaces and hyphens on either side. For family "Times" and full name
				// "Times Bold", the five letters match, the space is skipped, and at 'B' the
				// family is used up, so the rest, "Bold", becomes the style. If the full name runs
				// out first the style is "Regular"; a mismatch before the family ends leaves it
				// null.
				if (root.family_name != null)
				{
					// do we have a `/FullName' entry readily available?
					string full = info.full_name + "\0";
					// Both strings get a trailing NUL so the index loop can stop on character 0
					// instead of checking lengths; the Substring below leaves that NUL out again.
					string family = root.family_name + "\0";
					int full_idx = 0; int family_idx = 0;
					
					if (info.full_name != null)
					{
						bool match = true;
						
						while (full[full_idx] != 0)
						{
							if (full[full_idx] == family[family_idx])
							{
								family_idx = family_idx + 1;
								full_idx = full_idx + 1;
							}
							else if (full[full_idx] == ' ' || full[full_idx] == '-')
								full_idx = full_idx + 1;
							else if (family[family_idx] == ' ' || family[family_idx] == '-')
								family_idx = family_idx + 1;
							else
							{
								match = false;
								
								if (family[family_idx] != '\0')
									break;
								
								{
									// The length leaves out the appended NUL, so only the
									// remaining visible characters are kept.
									root.style_name = full.Substring(full_idx, full.Length - full_idx - 1);
									break;
								}
							}
						}
						
						if (match)
						{
							root.style_name = "Regular";
						}
					}
				}
				else
				{
					// Without a family name the PostScript font name becomes the family, and the
					// style falls back below to the weight or "Regular".
					if (type1.font_name != null)
					{
						root.family_name = type1.font_name;
					}
				}
				
				if (root.style_name == null)
				{
					if (info.weight != null)
						root.style_name = info.weight;
					else
						root.style_name = "Regular";
				}

				// style flags -- we do italic/oblique, bold,
				// but not `reverse italic'
				root.style_flags = 0;
				
				if (info.italic_angle != 0)
					root.style_flags |= 1;
				
				if (info.weight != null)
				{
					// Only the exact weights "Bold" and "Black" set the bold flag; names such as
					// "Semibold" do not.
					if (string.Compare(info.weight, "Bold") == 0 || string.Compare(info.weight, "Black") == 0)
						root.style_flags |= 2;
				}
				
				// no embedded bitmaps support
				root.num_fixed_sizes = 0;
				root.available_sizes = null;
				
				// set up bbox
				{
					// The font bbox is in 16.16 fixed point: minimums are floored and maximums
					// rounded up to whole units. For example, xMax 0x18000 (1.5) becomes (0x18000
					// + 0xFFFF) >> 16 = 2, and xMin -0x18000 becomes -2.
					root.bbox.xMin = type1.font_bbox.xMin >> 16;
					root.bbox.yMin = type1.font_bbox.yMin >> 16;
					
					root.bbox.xMax = (type1.font_bbox.xMax + 0xFFFF) >> 16;
					root.bbox.yMax = (type1.font_bbox.yMax + 0xFFFF) >> 16;
					
					// A zero units_per_EM is replaced by 1000 before the height uses it.
					if (root.units_per_EM == 0)
						root.units_per_EM = 1000;
					
					// the ascender/descender/height are computed from the BBox
					root.ascender = (short) root.bbox.yMax;
					root.descender = (short) root.bbox.yMin;
					// Height is 1.2 em (1200 for 1000 units), raised to the bbox's vertical extent
					// when that is larger.
					root.height = (short) ((root.units_per_EM * 12) / 10);
					if (root.height < root.ascender - root.descender)
						root.height = (short) (root.ascender - root.descender);
					
					// set the maxAdvanceWidth to the BBox's xMax coordinate
					root.max_advance_width = (short) root.bbox.xMax;

					// now compute the maximum advance width from the charstrings;
					// if this fails, the BBox value is kept
					long max = 0;
					
					error = T1_Compute_Max_Advance(face, ref max);
					if (error == 0)
						root.max_advance_width = (short) FIXED_TO_INT(max);
					else
						error = 0;
					
					root.max_advance_height = root.height;
					
					// initialize underline position and thickness
					root.underline_position = info.underline_position;
					root.underline_thickness = (short) info.underline_thickness;
					
					// and now compute the charmaps
					//
					FT_Face face_ = face;
					
					// Charmaps are created only when both the PostScript names service and psaux
					// are present; otherwise the face gets none here.
					if (psnames != null && psaux != null)
					{
						FT_CharMap charmap = new FT_CharMap();
						T1_CMap_Classes cmap_classes = psaux.t1_cmap_classes;
						
						charmap.face = face_;
						
						// first of all, try to synthesize a Unicode charmap
						charmap.platform_id = 3;
						charmap.encoding_id = 1;
						charmap.encoding = FT_Encoding.FT_ENCODING_UNICODE;
						FT_CMap cmap = null;
						FT_CMap_New(cmap_classes.unicode, null, charmap, ref cmap);
						
						// now, generate an Adobe Standard encoding when appropriate
						charmap.platform_id = 7;
						FT_CMap_Class char_class = null;
						
						// The same charmap record is relabelled for the font's own encoding, and
						// ISO Latin-1 reuses the Unicode class. Any encoding type other than these
						// four leaves char_class null, so no second charmap is made.
						switch (type1.encoding_type)
						{
							case T1_EncodingType.T1_ENCODING_TYPE_STANDARD:
								charmap.encoding = FT_Encoding.FT_ENCODING_ADOBE_STANDARD; 
								charmap.encoding_id = 0;
								char_class = cmap_classes.standard;
								break;
							
							case T1_EncodingType.T1_ENCODING_TYPE_EXPERT:
								charmap.encoding = FT_Encoding.FT_ENCODING_ADOBE_EXPERT; 
								charmap.encoding_id = 1; 
								char_class = cmap_classes.expert; 
								break;
							
							case T1_EncodingType.T1_ENCODING_TYPE_ARRAY:
								charmap.encoding = FT_Encoding.FT_ENCODING_ADOBE_CUSTOM; 
								charmap.encoding_id = 2;
								char_class = cmap_classes.custom;
								break;
							
							case T1_EncodingType.T1_ENCODING_TYPE_ISOLATIN1:
								charmap.encoding = FT_Encoding.FT_ENCODING_ADOBE_LATIN_1; 
								charmap.encoding_id = 3;
								char_class = cmap_classes.unicode;
								break;
						}
						
						FT_CMap builtin = null;
						if (char_class != null)
							FT_CMap_New(char_class, null, charmap, ref builtin);
					}
				}
			}
			
			Exit:
				return error;
		}
		
		/// <summary>
		/// Releases the face's parsed extras: buildchar storage, the blend via T1_Done_Blend, and
		/// the name strings. A null face is ignored.
		/// </summary>
		internal static void  T1_Face_Done(FT_Face f)
		{
			T1_Face face = (T1_Face) f;
			
			if (face == null)
				return ;
			
			if (face.buildchar != null)
			{
				face.buildchar = null;
				face.len_buildchar = 0;
			}

			T1_Done_Blend(face);
			face.blend = null;
			
			face.family_name = null;
			face.style_name = null;
		}
		
		/// <summary>
		/// Destroys the hinter globals made by T1_Size_Init when both the globals and the hinter
		/// functions exist, then clears iinternal.
		/// </summary>
		internal static void  T1_Size_Done(FT_Size s)
		{
			T1_Size size = (T1_Size) s;
			
			if (size.iinternal != null)
			{
				PSH_Globals_Funcs funcs = T1_Size_Get_Globals_Funcs(size);
				
				if (funcs != null)
					funcs.destroy((PSH_Globals) size.iinternal);
				
				size.iinternal = 0;
			}
		}
		
		/// <summary>
		/// Drops the hint-function reference set by T1_GlyphSlot_Init.
		/// </summary>
		internal static void  T1_GlyphSlot_Done(FT_GlyphSlot s)
		{
			T1_GlyphSlot slot = (T1_GlyphSlot) s;
			
			slot.iinternal.glyph_hints = 0;
		}
		
		/// <summary>
		/// Attaches the pshinter's Type 1 hint functions to the slot when both the service and the
		/// module are found. It always returns 0, so a missing hinter just leaves glyph_hints
		/// unset.
		/// </summary>
		internal static int T1_GlyphSlot_Init(FT_GlyphSlot s)
		{
			T1_GlyphSlot slot = (T1_GlyphSlot) s;
			
			PSHinter_Service pshinter = (PSHinter_Service) ((T1_Face)slot.face).pshinter;
			
			if (pshinter != null)
			{
				FT_Module module = FT_Get_Module(slot.face.driver.library, "pshinter");
				
				if (module != null)
				{
					T1_Hints_Funcs funcs;
					
					funcs = pshinter.get_t1_funcs(module);
					
					slot.iinternal.glyph_hints = funcs;
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Computes the scaled metrics for the request first, then passes the new x and y scales to
		/// the hinter globals, so hinting follows each size change; it always returns 0.
		/// </summary>
		internal static int T1_Size_Request(FT_Size s, FT_Size_Request req)
		{
			T1_Size size = (T1_Size) s;
			
			PSH_Globals_Funcs funcs = T1_Size_Get_Globals_Funcs(size);
			
			FT_Request_Metrics(size.face, req);
			
			if (funcs != null)
				funcs.set_scale((PSH_Globals) size.iinternal, size.metrics.x_scale, size.metrics.y_scale, 0, 0);
			
			return 0;
		}
		
		/// <summary>
		/// Checks whether the stream starts with header_string, either at offset 0 or, for a PFB
		/// file, right after the first segment's 6-byte header. Returns 2 when the bytes differ,
		/// which T1_New_Parser uses to try a second header; other errors come from seeking or
		/// entering the frame.
		/// </summary>
		internal static int check_type1_format(FT_Stream stream, System.String header_string, long header_length)
		{
			int error = 0;
			ushort tag = 0;
			ulong size = 0;
			
			// first, we check whether we have a pfb font
			if ((error = FT_Stream_Seek(stream, 0)) != 0)
				return error;
			
			error = read_pfb_tag(stream, ref tag, ref size);
			if (error != 0)
				goto Exit;
			
			// A PFB tag leaves the stream at the segment data, so the header is compared there;
			// any other tag means a flat file, and the stream is rewound.
			if (tag != 0x8001 && (error = FT_Stream_Seek(stream, 0)) != 0)
			{
				goto Exit;
			}
			
			// then, we compare the header
			if ((error = FT_Stream_EnterFrame(stream, (ulong) header_length)) != 0)
				goto Exit;
			
			error = 0;
			
			if (stream.cursor.MemCmp(System.Text.Encoding.UTF8.GetBytes(header_string), (int) header_length) != 0)
				error = 2;
			
			FT_Stream_ExitFrame(stream);
			
			Exit:
				return error;
		}

		/// <summary>
		/// Sets up the parser over the font's cleartext part. A flat file is taken whole; a PFB
		/// file gives only its first segment, whose size must fit in the rest of the stream.
		/// Memory-backed streams are addressed in place (in_memory), others are read into a new
		/// buffer; then cursor and limit span base_len bytes.
		/// </summary>
		internal static int T1_New_Parser(T1_Parser parser, FT_Stream stream, FT_Memory memory, PSAux_Service psaux)
		{
			int error;
			ushort tag = 0;
			ulong size = 0;
			
			psaux.ps_parser_funcs.init(parser, null, null, memory);
			
			parser.stream = stream;
			parser.base_len = 0;
			parser.base_dict = null;
			parser.private_len = 0;
			parser.private_dict = null;
			parser.in_pfb = false;
			parser.in_memory = false;
			parser.single_block = false;
			
			// first of all, check the font format in the header
			error = check_type1_format(stream, "%!PS-AdobeFont", 14);
			// Only a header mismatch (2) leads to the second header check; any other failure ends
			// here.
			if (error != 0)
			{
				if (error != 2)
					goto Exit;
				
				error = check_type1_format(stream, "%!FontType", 10);
				if (error != 0)
					goto Exit;
			}
			
			// now, read the first 6 bytes to determine what type of font
			// we're handling here
			if ((error = FT_Stream_Seek(stream, 0)) != 0)
				goto Exit;
			
			error = read_pfb_tag(stream, ref tag, ref size);
			if (error != 0)
				goto Exit;
			
			if (tag != 0x8001)
			{
				// we're in a flat file here
				if ((error = FT_Stream_Seek(stream, 0)) != 0)
					goto Exit;
				
				size = stream.size;
			}
			else
			{
				parser.in_pfb = true;
				
				// the segment must fit into the remaining stream data
				if (stream.pos > stream.size || size > stream.size - stream.pos)
				{
					error = FreeTypeConstants.FT_Err_Invalid_File_Format;
					goto Exit;
				}
			}
			
			// prepare storage to hold the font data
			if (stream.read == null)
			{
				// a memory resource is available, so simply address it
				parser.base_dict = new RavenColorPtr(stream.bbase, stream.pos);
				parser.base_len = size;
				parser.in_memory = true;
				
				// Skipping moves the stream past this data, so T1_Get_Private_Dict later reads the
				// next PFB tag from the right place.
				if ((error = FT_Stream_Skip(stream, size)) != 0)
					goto Exit;
			}
			else
			{
				// a read operation is necessary to load
				// the font into memory
				parser.base_dict = new RavenColorPtr();
				parser.base_dict.buffer = new byte[size];
				if (parser.base_dict.buffer == null || (error = FT_Stream_Read(stream, parser.base_dict.buffer, size)) != 0)
					goto Exit;
				
				parser.base_len = size;
			}
			
			parser.bbase = new RavenColorPtr(parser.base_dict);
			parser.cursor = new RavenColorPtr(parser.base_dict);
			parser.limit = new RavenColorPtr(parser.cursor, parser.base_len);
			
			Exit:
				return error;
		}
		
		// Read a PFB tag.
		//
		// After `read_pfb_tag' is called the file position points to
		// the beginning of the segment data.
		//
		internal static int read_pfb_tag(FT_Stream stream, ref ushort atag, ref ulong asize)
		{
			int error = 0;
			ushort tag = 0;
			ulong size = 0;

			// Both outputs start at 0. The size is read as a little-endian 32-bit value only for
			// tags 0x8001 and 0x8002, and if the tag itself cannot be read it stays 0. As written
			// the method always returns 0, so callers tell non-PFB data apart by the tag value and
			// rewind the stream themselves.
			atag = 0;
			asize = 0;

			if (FT_READ_USHORT(stream, ref tag) == 0)
			{
				if (tag == 0x8001 || tag == 0x8002)
				{
					if (FT_READ_ULONG_LE(stream, ref size) == 0)
						asize = size;
				}
				atag = tag;
			}
			return error;
		}
		
		/// <summary>
		/// Thin wrappers that forward to the parser's function table.
		/// </summary>
		internal static void  T1_Skip_Spaces(T1_Parser p)
		{
			p.funcs.skip_spaces(p);
		}
		
		internal static void  T1_Skip_PS_Token(T1_Parser p)
		{
			p.funcs.skip_PS_token(p);
		}
		
		internal static long T1_ToInt(T1_Parser p)
		{
			return p.funcs.to_int(p);
		}
		
		/// <summary>
		/// Finds the encrypted private part of the font, puts it in parser.private_dict, decrypts
		/// it and points the parser at the result. PFB files join every consecutive binary segment;
		/// flat files search for a real eexec token, take what follows it and turn ASCII hex into
		/// bytes when needed.
		/// </summary>
		internal static int T1_Get_Private_Dict(T1_Parser parser, PSAux_Service psaux)
		{
			FT_Stream stream = parser.stream;

			int error = 0;
			ulong size = 0;

			// first of all, read the begin of the dictionary and skip the
			// encrypted part
			
			if (parser.in_pfb)
			{
				// we cannot read the private dict with a single call,
				// since it may be split into several segments
				//
				long start_pos = (long) stream.pos;
				ushort tag = 0;
				
				// The first pass only sums the sizes of consecutive 0x8002 segments, checking each
				// against the rest of the stream, so that one buffer of the total size can be
				// allocated. With segments of 100 and 50 bytes, private_len is 150, and the second
				// pass copies them to offsets 0 and 100.
				parser.private_len = 0;
				
				while (true)
				{
					error = read_pfb_tag(stream, ref tag, ref size);
					if (error != 0)
						goto Fail;
					
					if (tag != 0x8002)
						break;
					
					if (stream.pos > stream.size || size > stream.size - stream.pos)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}
					
					parser.private_len += size;
					
					if ((error = FT_Stream_Skip(stream, size)) != 0)
						goto Fail;
				}
				
				// A file with no binary segment at all is invalid.
				if (parser.private_len == 0)
				{
					error = FreeTypeConstants.FT_Err_Invalid_File_Format;
					goto Fail;
				}
				
				// Rewind to the first binary segment's tag for the copying pass.
				FT_Stream_Seek(stream, (ulong) start_pos);
				
				parser.private_dict = new RavenColorPtr();
				parser.private_dict.buffer = new byte[parser.private_len];
				
				parser.private_len = 0;
				while (true)
				{
					error = read_pfb_tag(stream, ref tag, ref size);
					// The second pass ends at the first non-binary tag; this is normal and not an
					// error.
					if (error != 0 || tag != 0x8002)
					{
						error = 0;
						break;
					}
					
					// Guards the copy against a segment larger than the room left in the buffer.
					if (size > (ulong) parser.private_dict.buffer.Length - parser.private_len)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}
					
					byte[] buf = new byte[size];
					if ((error = FT_Stream_Read(stream, buf, size)) != 0)
						goto Fail;

					System.Array.Copy(buf, 0, parser.private_dict.buffer, (int)parser.private_len, (int)size);
					
					parser.private_len += size;
				}
			}
			else
			{
				RavenColorPtr cur = new RavenColorPtr(parser.base_dict, 0);
				RavenColorPtr limit = new RavenColorPtr(cur, parser.base_len);
				bool found = false;

				while (true)
				{
					// A quick byte scan for "eexec"; the offset test keeps these reads and the +9
					// limit below within the data.
					if (cur[0] == (byte) 'e' && cur.offset + 9 < limit.offset && cur[1] == (byte) 'e' && cur[2] == (byte) 'x' && cur[3] == (byte) 'e' && cur[4] == (byte) 'c')
					{
						/* here, we have to parse `eexec' specially */
						parser.cursor = new RavenColorPtr(parser.base_dict);
						// A match is confirmed by tokenizing from the start of the dictionary up
						// to 9 bytes past the candidate, so only an "eexec" that begins a
						// PostScript token counts.
						parser.limit = new RavenColorPtr(cur, 9);
						
						cur = parser.cursor;
						limit = parser.limit;
						
						while (cur.offset < limit.offset)
						{
							if (cur.ptr == (byte) 'e' && cur.CompareNoCase("eexec") == 0)
							{
								found = true;
								break;
							}
							
							T1_Skip_PS_Token(parser);
							if (parser.error != 0)
								break;
							
							T1_Skip_Spaces(parser);
							cur = parser.cursor;
						}
						
						if (found)
							break;
						
						// not a real `eexec' token; continue searching behind it
						cur = new RavenColorPtr(limit);
						limit = new RavenColorPtr(parser.base_dict, parser.base_len);
						continue;
					}
					// Reaching the end with no confirmed token means the file has no encrypted
					// part.
					cur++;
					if (cur.offset >= limit.offset)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}
				}
				
				// Restore the full limit so the parser can skip the eexec token and what follows.
				parser.limit = new RavenColorPtr(parser.base_dict, parser.base_len);
				T1_Skip_PS_Token(parser); /* skip `eexec' */
				cur = parser.cursor;
				
				/* Now determine where to write (and whether to overwrite) */
				/*   the decrypted T1 charstrings.  After decryption, the   */
				/*   private dict will look something like this (for a      */
				/*   decrypted file):                                       */
				/*                                                          */
				/*    ...                                                   */
				/*    dup                                                   */
				/*    /Private 7 dict dup begin                             */
				/*    /RD{string currentfile exch readstring pop}executeonly*/
				/*      def                                                 */
				/*    /ND{noaccess def}executeonly def                      */
				/*    2 index                                               */
				/*    /CharStrings XXX dict dup begin                       */
				/*      ...                                                 */
				
				while (cur.offset < limit.offset && (cur.ptr == ' ' || cur.ptr == '\t' ||
					cur.ptr == 13 || cur.ptr == 10))
					cur = ++cur;

				// Nothing but whitespace after eexec makes the file invalid.
				if (cur.offset >= limit.offset)
				{
					error = FreeTypeConstants.FT_Err_Invalid_File_Format;
					goto Fail;
				}
				
				// size is the number of bytes from the first non-space character after eexec to
				// the end of the base dictionary.
				size = parser.base_len - ((ulong) cur.offset - (ulong) parser.base_dict.offset);
				
				// base_dict for in-memory data addresses the stream's own memory, and decryption
				// writes in place, so that data goes to a new buffer one byte larger than the
				// data. A buffer read from a file is reused instead, and ownership moves from
				// base_dict to private_dict (single_block).
				if (parser.in_memory)
				{
					ulong need = size + 1;
					parser.private_dict = new RavenColorPtr();
					if ((parser.private_dict.buffer = new byte[need]) == null)
						goto Fail;
					parser.private_len = size;
				}
				else
				{
					parser.single_block = true;
					parser.private_dict = parser.base_dict;
					parser.private_len = size;
					parser.base_dict = null;
					parser.base_len = 0;
				}
				
				// test number of hexadecimal digits
				if (cur.offset + 3 < parser.limit.offset && ft_isxdigit(cur[0]) && ft_isxdigit(cur[1]) && ft_isxdigit(cur[2]) && ft_isxdigit(cur[3]))
				{
					// hexadecimal data, needs conversion to binary
					long out_ = 0;
					
					parser.cursor = new RavenColorPtr(cur);
					psaux.ps_parser_funcs.to_bytes(parser, parser.private_dict, (long) parser.private_len, ref out_, false);
					
					parser.private_len = (ulong) out_;
					
					parser.private_dict[(int)out_] = 0;
				}
				else
				{
					// binary data
					System.Array.Copy(cur.ToBytes(), 0, parser.private_dict.buffer, parser.private_dict.offset, (int)size);
				}
			}
			
			// Decrypts private_len bytes in place with key 55665, then blanks the first four
			// decrypted bytes so the private dictionary is parsed from past them.
			psaux.t1_decrypt(parser.private_dict, (long) parser.private_len, 55665);
			parser.private_dict[0] = (byte) ' ';
			parser.private_dict[1] = (byte) ' ';
			parser.private_dict[2] = (byte) ' ';
			parser.private_dict[3] = (byte) ' ';
			parser.bbase = new RavenColorPtr(parser.private_dict);
			parser.cursor = new RavenColorPtr(parser.private_dict);
			parser.limit = new RavenColorPtr(parser.cursor, parser.private_len);

			Fail:
				return error;
		}
		
		/// <summary>
		/// Calls the table's release function only when one is set.
		/// </summary>
		internal static void  T1_Release_Table(PS_Table p)
		{
			if (p.funcs.release != null)
				p.funcs.release(p);
		}
		
		/// <summary>
		/// Hands parser cleanup to the parser's own done function.
		/// </summary>
		internal static void  T1_Finalize_Parser(T1_Parser parser)
		{
			parser.funcs.done(parser);
		}

		/// <summary>
		/// Releases the frame holding a loaded BDF table and clears the pointers and string size
		/// that point into it; nothing happens when bdf.loaded is false.
		/// </summary>
		internal static void tt_face_free_bdf_props(TT_Face face)
		{
			TT_BDF bdf = face.bdf;
			
			if (bdf.loaded)
			{
				if (bdf.table != null)
				{
					FT_Stream_ReleaseFrame(face.stream, bdf.table);
				}
				
				bdf.table_end = null;
				bdf.strings = null;
				bdf.strings_size = 0;
			}
		}

		/* load the character mappings of a TrueType font */
		internal static int tt_face_build_cmaps(TT_Face face)
		{
			RavenColorPtr p = new RavenColorPtr(face.cmap_table);
			RavenColorPtr limit = new RavenColorPtr(p, face.cmap_size);
			uint num_cmaps;
			
			RavenColorPtr table = new RavenColorPtr(p);
			
			// The cmap header is a version and a subtable count, 2 bytes each; a table shorter
			// than 4 bytes returns 8.
			if (table.offset + 4 > limit.offset)
				return 8;
			
			// the table version must be 0
			if (FT_NEXT_USHORT(table) != 0)
			{
				table.Inc(-2);
				return 8;
			}
			
			num_cmaps = FT_NEXT_USHORT(table);
			
			// Each directory record is 8 bytes: platform id, encoding id and a 32-bit offset from
			// the start of the cmap table. The loop stops when the count runs out or fewer than 8
			// bytes remain, so a count larger than the data is cut short.
			for (; num_cmaps > 0 && table.offset + 8 <= limit.offset; num_cmaps--)
			{
				FT_CharMap ttcmap = new FT_CharMap();
				
				ttcmap.platform_id = FT_NEXT_USHORT(table);
				ttcmap.encoding_id = FT_NEXT_USHORT(table);
				ttcmap.face = face;
				ttcmap.encoding = FT_Encoding.FT_ENCODING_NONE;
				
				uint offset = (uint) FT_NEXT_ULONG(table);
				// A zero offset, or one that leaves less than 2 bytes for the format number, skips
				// the record.
				if (offset != 0 && offset <= face.cmap_size - 2)
				{
					RavenColorPtr cmap = new RavenColorPtr(p, offset); // pointer into 'cmap' table
					
					// read format
					uint format = FT_PEEK_USHORT(cmap);
					
					RavenPtr<TT_CMap_Class> classes = new RavenPtr<TT_CMap_Class>(tt_cmap_classes);
					
					// Only the first class with a matching format is tried. If its validation or
					// creation fails, the subtable is skipped without error, and the method still
					// returns 0.
					for (;classes.ptr != null; classes++)
					{
						TT_CMap_Class clazz = classes.ptr;
						if (clazz.format == format)
						{
							TT_Validator valid = new TT_Validator();
							int error = 0;
							
							// Validation runs from the subtable start to the end of the whole cmap
							// table at default level, against the glyph count from the maxp
							// profile.
							ft_validator_init(valid, cmap, limit, FT_ValidationLevel.FT_VALIDATE_DEFAULT);
							valid.num_glyphs = face.max_profile.numGlyphs;
							
							// validate this cmap sub-table
							error = clazz.validate(cmap, valid);
							if (error != 0 || valid.error != 0)
								break;

							FT_CMap cmap_ = null;
							if (FT_CMap_New(clazz, cmap, ttcmap, ref cmap_) != 0)
								break;
							((TT_CMap) (object) cmap_).flags = error;
							break;
						}
					}
				}
			}
			return 0;
		}
		
		internal static TT_CMap tt_cmap_creator()
		{
			return new TT_CMap();
		}
		
		/// <summary>
		/// Stores a pointer to the subtable start; every format reader below takes its offsets from
		/// this data pointer.
		/// </summary>
		internal static int tt_cmap_init(FT_CMap c, System.Object obj)
		{
			TT_CMap cmap = (TT_CMap) c;
			RavenColorPtr table = (RavenColorPtr) obj;
			
			cmap.data = new RavenColorPtr(table);
			
			return 0;
		}
		
		/// <summary>
		/// Format 0 holds 256 one-byte glyph ids from offset 6, after format, length and language.
		/// Codes 256 and above map to 0; otherwise the byte at 6 + code is the glyph id, so code 65
		/// reads offset 71.
		/// </summary>
		internal static uint tt_cmap0_char_index(FT_CMap c, uint char_code)
		{
			RavenColorPtr table = ((TT_CMap) (object) c).data;
			
			if (char_code >= 256)
				return 0;
			
			return table[6 + (int)char_code];
		}
		
		/// <summary>
		/// Finds the next code above pchar_code with a nonzero glyph. For pchar_code 65, with entry
		/// 66 zero and entry 67 equal to 12, it sets pchar_code to 67 and returns 12; if no such
		/// code is left below 256, both become 0.
		/// </summary>
		internal static uint tt_cmap0_char_next(FT_CMap c, ref uint pchar_code)
		{
			RavenColorPtr table = new RavenColorPtr(((TT_CMap) (object) c).data);
			
			uint charcode = pchar_code;
			uint result = 0;
			uint gindex = 0;
			
			table.Inc(6);
			while ((charcode = charcode + 1) < 256)
			{
				gindex = table[(int)charcode];
				if (gindex != 0)
				{
					result = charcode;
					break;
				}
			}
			
			pchar_code = result;
			return gindex;
		}
		
		// validate format 0 charmap
		internal static int tt_cmap0_validate(RavenColorPtr table, FT_Validator valid)
		{
			RavenColorPtr p = new RavenColorPtr(table, 2); // skip format
			
			uint length = FT_NEXT_USHORT(p);
			
			// The subtable must fit within the validation limit and hold at least 262 bytes (6
			// header bytes plus 256 ids); otherwise 8 is returned.
			if (table.offset + length > valid.limit.offset || length < 262)
				return 8;
			
			// At level 1 and above every id must be below num_glyphs, or 16 is returned.
			if ((int) valid.level >= 1)
			{
				p = new RavenColorPtr(table, 6);
				
				for (uint i = 0; i < 256; i++)
				{
					uint n = p.ptr;
					p++;
					if (n >= ((TT_Validator)valid).num_glyphs)
						return 16;
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Reports format 0 and the language field, read at offset 4 of the subtable.
		/// </summary>
		internal static int tt_cmap0_get_info(FT_CharMap c, TT_CMapInfo cmap_info)
		{
			RavenColorPtr p = new RavenColorPtr(((TT_CMap) (object) c).data, 4); // language
			cmap_info.format = 0;
			cmap_info.language = FT_PEEK_USHORT(p);
			return 0;
		}
		
		/// <summary>
		/// Finds the format 2 sub-header for a code, or null. Keys are 256 16-bit values from
		/// offset 6, and the 8-byte sub-headers start at 518. A code below 256 uses sub-header 0
		/// only when its key is 0. For a two-byte code, the high byte's key, rounded down to a
		/// multiple of 8, is added to 518; a result of 518 means none. For 0x8140 with key 16, the
		/// sub-header starts at 534.
		/// </summary>
		internal static byte[] tt_cmap2_get_subheader(RavenColorPtr table, uint char_code)
		{
			byte[] result = null;
			
			if (char_code < 65536)
			{
				uint char_lo = char_code & 0xFF;
				uint char_hi = char_code >> 8;
				
				RavenColorPtr p = new RavenColorPtr(table, 6); // beginning of the sub-header keys
				RavenColorPtr limit = new RavenColorPtr(table, 518);
				
				RavenColorPtr subheader;
				if (char_hi == 0)
				{
					subheader = new RavenColorPtr(limit);
					
					// an 8-bit character code -- we use subHeader 0 in this case
					// to test whether the character code is in the charmap
					p.Inc((int)char_lo * 2);
					if (FT_PEEK_USHORT(p) == 0)
						result = subheader.ToBytes();
				}
				else
				{
					p.Inc((int)char_hi * 2);
					
					// a 16-bit character code -- we use the subHeader
					// specified by the `subHeaderKey'
					subheader = new RavenColorPtr(limit, (int)FT_PAD_FLOOR(FT_PEEK_USHORT(p), 8));
					if (subheader.offset != limit.offset)
						result = subheader.ToBytes();
				}
			}
			return result;
		}

		/// <summary>
		/// The low byte minus firstCode must be below entryCount, and a nonzero idRangeOffset,
		/// counted from the offset field itself, leads to the glyph entry. A nonzero entry gets
		/// idDelta added modulo 65536, so entry 10 with delta -3 gives glyph 7. Because idx is
		/// unsigned, a low byte below firstCode wraps to a huge value and fails the count test.
		/// </summary>
		internal static uint tt_cmap2_char_index(FT_CMap c, uint char_code)
		{
			RavenColorPtr table = new RavenColorPtr(((TT_CMap) (object) c).data);
			
			uint gindex = 0;
			
			byte[] tmp = tt_cmap2_get_subheader(table, char_code);
			if (tmp != null)
			{
				uint idx;
				RavenColorPtr subheader = new RavenColorPtr(tmp);
				
				idx = char_code & 0xFF;
				
				uint first = FT_NEXT_USHORT(subheader);
				uint cnt = FT_NEXT_USHORT(subheader);
				int delta = FT_NEXT_SHORT(subheader);
				uint offset = FT_PEEK_USHORT(subheader);
				
				idx = idx - first;
				
				if (idx < cnt && offset != 0)
				{
					subheader.Inc((int)offset + 2 * (int)idx);
					
					idx = FT_PEEK_USHORT(subheader);
					if (idx != 0)
						gindex = (uint)(idx + delta & 0xFFFF);
				}
			}
			
			return gindex;
		}
		
		/// <summary>
		/// Finds the next mapped code above pcharcode. Within a block of 256 codes it starts at the
		/// low byte or at firstCode, whichever is larger, and returns the first entry whose
		/// adjusted glyph id is nonzero. Blocks with no usable sub-header or no hit are skipped by
		/// jumping to the next multiple of 256. With no result, pcharcode and the return value are
		/// both 0.
		/// </summary>
		internal static uint tt_cmap2_char_next(FT_CMap c, ref uint pcharcode)
		{
			RavenColorPtr table = new RavenColorPtr(((TT_CMap) (object) c).data);
			
			uint gindex = 0;
			uint result = 0;
			uint charcode = pcharcode + 1;
			
			while (charcode < 65536)
			{
				byte[] tmp = tt_cmap2_get_subheader(table, charcode);
				if (tmp != null)
				{
					RavenColorPtr subheader = new RavenColorPtr(tmp);
					
					uint first = FT_NEXT_USHORT(subheader);
					uint cnt = FT_NEXT_USHORT(subheader);
					int delta = FT_NEXT_SHORT(subheader);
					uint offset = FT_PEEK_USHORT(subheader);
					
					uint code = charcode & 0xFF;
					
					if (offset != 0)
					{
						uint char_index;
						if (code < first)
						{
							code = first; // adjust for gap
							char_index = 0;
						}
						else
							char_index = code - first;
						
						subheader.Inc((int)offset + (int)char_index * 2);
						// Move charcode to the code of the first entry scanned, keeping its high
						// byte.
						charcode = (uint)FT_PAD_FLOOR(charcode, 256) + code;
						while (char_index < cnt)
						{
							uint offset2 = FT_NEXT_USHORT(subheader);
							if (offset2 != 0)
							{
								gindex = (uint)(offset2 + delta & 0xFFFF);
								if (gindex != 0)
								{
									result = charcode;
									goto Exit;
								}
							}
							char_index++;
							charcode++;
						}
					}
				}
				
				charcode = (uint)FT_PAD_FLOOR(charcode, 256) + 256; // skip to next possible sub-header
			}
			Exit:
				pcharcode = result;
			return gindex;
		}
		
		/// <summary>
		/// Checks a format 2 subtable: length at least 518 and within the limit, and at level 2 and
		/// above each key a multiple of 8. The largest key divided by 8 gives the last sub-header
		/// index, and all sub-headers must end within the limit. At level 2 and above, a sub-header
		/// with entries must cover only low bytes 0..255. A nonzero range offset must land after
		/// the sub-header array and leave count entries inside the table, or 9 is returned.
		/// </summary>
		internal static int tt_cmap2_validate(RavenColorPtr table, FT_Validator valid)
		{
			RavenColorPtr p = new RavenColorPtr(table, 2); // skip format
			uint length = FT_PEEK_USHORT(p);
			
			if (table.offset + length > valid.limit.offset || length < 518)
				return 8;
			
			p = new RavenColorPtr(new RavenColorPtr(table, 6));
			
			/* 'p' now points to sub-header keys */
			uint i;
			uint max_subHeader = 0;
			
			i = 0;
			RavenColorPtr subHeaders;
			for (; i < 256; i++)
			{
				uint idx = FT_NEXT_USHORT(p);
				
				if ((int) valid.level >= 2 && (idx & 7) != 0)
					return 8;
				
				// For example, key 24 selects sub-header 3.
				idx >>= 3; // drop low 3 bits
				
				if (idx > max_subHeader)
					max_subHeader = idx;
			}
			
			subHeaders = new RavenColorPtr(new RavenColorPtr(p), (int)((max_subHeader + 1) * 8));
			if (subHeaders.offset > valid.limit.offset)
				return 8;
			
			i = 0;
			for (; i <= max_subHeader; i++)
			{
				// read sub-header
				uint first = FT_NEXT_USHORT(p);
				uint count = FT_NEXT_USHORT(p);
				int delta = FT_NEXT_SHORT(p);
				uint offset = FT_NEXT_USHORT(p);
				
				if (count != 0)
				{
					// We have a real subHeader
					if ((int) valid.level >= 2)
					{
						if (first >= 256 || first + count > 256)
							return 8;
					}
					
					// check offset
					if (offset != 0)
					{
						// The range offset counts from the offset field, 2 bytes before p.
						RavenColorPtr ids = new RavenColorPtr(p, -2 + (int) offset);
						if (ids.offset < subHeaders.offset || ids.offset + (count * 2) > table.offset + length)
							return 9;
						
						if ((int) valid.level >= 1)
						{
							// check array of glyph indices
							RavenColorPtr limit = new RavenColorPtr(p, (int)(count * 2));
							while (p.offset < limit.offset)
							{
								uint idx = FT_NEXT_USHORT(p);
								
								if (idx != 0)
								{
									// Nonzero entries are checked after adding delta modulo 65536;
									// a result at or above num_glyphs returns 16.
									idx = (uint)(idx + delta & 0xFFFF);
									if (idx >= ((TT_Validator)valid).num_glyphs)
										return 16;
								}
							}
						}
					}
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Reports format 2 and the language field, read at offset 4 of the subtable.
		/// </summary>
		internal static int tt_cmap2_get_info(FT_CharMap c, TT_CMapInfo cmap_info)
		{
			RavenColorPtr p = new RavenColorPtr(((TT_CMap) (object) c).data, 4); // language
			cmap_info.format = 2;
			cmap_info.language = FT_PEEK_USHORT(p);
			return 0;
		}

		/// <summary>
		/// Creates the instance type used for format 4 cmaps.
		/// </summary>
		internal static TT_CMap tt_cmap4_creator()
		{
			return new TT_CMap4();
		}
	}
}
