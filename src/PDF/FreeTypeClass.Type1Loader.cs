using System;
using System.Text;

namespace Evneno.PDF
{
	partial class FreeTypeClass
	{
		internal static T1_Field[] t1_keywords;

		///////////////////////////////////////////////////////////////////////////////
		// Load a Type 1 font into a face object.
		internal static int T1_Open_Face(T1_Face face)
		{
			T1_Loader loader = new T1_Loader();
			T1_Parser parser;
			T1_Font type1 = face.type1;
			PS_Private priv = type1.private_dict;
			int error;
			PSAux_Service psaux = (PSAux_Service)(face.psaux);

			// initialize the load
			t1_init_loader(loader, face);


			// now load the font program
			// parse the file
			face.ndv_idx = face.cdv_idx = -1;
			face.len_buildchar = 0;
			priv.blue_shift = 7;
			priv.blue_fuzz = 1;
			priv.lenIV = 4;
			priv.expansion_factor = 3932;
			priv.blue_scale = 2596864;

			parser = loader.parser;
			error = T1_New_Parser(parser, face.stream, face.memory, psaux);
			if (error == 0)
			{
				error = parse_dict(face, loader, parser.base_dict, (long)parser.base_len);
				if (error == 0)
				{
					error = T1_Get_Private_Dict(parser, psaux);
					if (error == 0)
					{
						error = parse_dict(face, loader, new RavenColorPtr(parser.private_dict), (long)parser.private_len);
						if (error == 0)
						{
							priv.num_blue_values &= 0xFE;

							// we don't support Multiple Master fonts with intermediate designs at
							// this point; we thus check whether the `num_default_design_vector'
							// was really defined in the file and delete the whole MM-specific
							// structure in the case where it wasn't
							if (face.blend != null && face.blend.num_default_design_vector != 0 && face.blend.num_default_design_vector != face.blend.num_axis)
							{
								face.blend.num_default_design_vector = 0;
							}

							// another check
							if (face.blend != null)
								if (face.blend.num_designs == 0 || face.blend.num_axis == 0)
								{
									T1_Done_Blend(face);
								}

							// yet another check
							if (face.blend != null)
								for (uint i = 0; i < face.blend.num_axis; i++)
								{
									if (face.blend.design_map[i].num_points == 0)
									{
										T1_Done_Blend(face);
										break;
									}
								}

							// allocate glyph charstring for subfonts
							if (face.blend != null && face.len_buildchar > 0)
							{
								FT_Memory memory = face.memory;
								if ((face.buildchar = new long[face.len_buildchar]) == null)
								{
									face.len_buildchar = 0;
									goto Exit;
								}
							}

							type1.num_glyphs = loader.num_glyphs;

							// copy the subroutines
							if (loader.subrs.init != 0)
							{
								loader.subrs.init = 0;
								type1.num_subrs = loader.num_subrs;
								type1.subrs_block = loader.subrs.block;
								type1.subrs = loader.subrs.elements;
								type1.subrs_len = loader.subrs.lengths;
							}

							// we must be able to check that all subfonts have the same number
							// of glyphs */
							if (face.iinternal.incremental_interface == null)
							{
								if (loader.charstrings.init == 0)
								{
									error = FreeTypeConstants.FT_Err_Invalid_File_Format;
								}
							}

							loader.charstrings.init = 0;


							// now copy the tables
							// copy the tables
							type1.charstrings_block = loader.charstrings.block;
							type1.charstrings = loader.charstrings.elements;
							type1.charstrings_len = loader.charstrings.lengths;

							type1.glyph_names_block = loader.glyph_names.block;
							type1.glyph_names = new string[loader.glyph_names.elements.Length];
							for (int i = 0; i < type1.glyph_names.Length; i++)
							{
								if (loader.glyph_names.elements[i] == null)
								{
									break;
								}
								int length = 0;
								for (int j = 0; j < loader.glyph_names.elements[i].buffer.Length; j++)
								{
									if (loader.glyph_names.elements[i][j] == 0)
									{
										length = j;
										break;
									}
								}
								type1.glyph_names[i] = System.Text.Encoding.UTF8.GetString(loader.glyph_names.elements[i].buffer, loader.glyph_names.elements[i].offset, length);
							}

							loader.glyph_names.block = null;
							loader.glyph_names.elements = null;

							if (type1.encoding_type == T1_EncodingType.T1_ENCODING_TYPE_ARRAY)
							{
								int j, n;
								int k = 0;
								int l = 0;

								for (j = 0; j < loader.encoding_table.max_elems; j++)
								{
									type1.encoding.char_index[j] = 0;
									type1.encoding.char_name[j] = ".notdef";
									string char_name = System.Text.Encoding.UTF8.GetString(loader.encoding_table.elements[j].ToBytes()).Split('\0')[0];
									if (char_name != null)
									{
										for (n = 0; n < type1.num_glyphs; n++)
										{
											string glyph_name = type1.glyph_names[n];

											if (String.Compare(char_name, glyph_name) == 0)
											{
												type1.encoding.char_index[j] = (ushort)n;
												type1.encoding.char_name[j] = glyph_name;

												// We don't include `.notdef' glyphs in the
												// coverage.  This is a bit hackish.

												if (String.Compare(".notdef", glyph_name) == 0)
												{
													break;
												}

												if (j < k)
												{
													k = j;
												}

												if (j < l)
												{
													break;
												}

												l = j + 1;
												break;
											}
										}
									}
								}

								type1.encoding.code_first = k;
								type1.encoding.code_last = l;
								type1.encoding.num_chars = loader.num_chars;
							}
						}
					}
				}
			}
		Exit:

			t1_done_loader(loader);

			return error;
		}


		///////////////////////////////////////////////////////////////
		// Finalize the multiple master stuff.
		internal static void T1_Done_Blend(T1_Face face)
		{
			FT_Memory memory = face.memory;
			PS_Blend blend = face.blend;

			if (blend != null)
			{
				uint num_designs = blend.num_designs;
				uint num_axis = blend.num_axis;

				// blend.font_infos[0], blend.privates[0], and blend.bboxes[0]
				// were used as temporary storage during loading, so no need
				// to free anything
				for (uint n = 1; n < num_designs; n++)
				{
					blend.design_pos[n] = null;
				}

				for (uint n = 0; n < num_designs; n++)
				{
					blend.privates[n] = null;
					blend.font_infos[n] = null;
					blend.bboxes[n] = null;
				}

				blend.default_weight_vector = null;

				for (uint n = 0; n < num_axis; n++)
				{
					for (uint m = 0; m < num_axis; m++)
					{
						blend.design_map[m].num_points = 0;
					}
				}

				face.blend = null;
			}
		}


		internal static int T1_Compute_Max_Advance(T1_Face face, ref long max_advance)
		{
			int Error;
			T1_Decoder decoder = new T1_Decoder();
			int nn;
			T1_Font type1 = face.type1;
			PSAux_Service psaux = (PSAux_Service)(face.psaux);

			max_advance = 0;

			// For each glyph, we generate its scaled outline and compute
			// its "control box".
			Error = psaux.t1_decoder_funcs.init(decoder, face, null, null, type1.glyph_names, face.blend, false, FT_Render_Mode.FT_RENDER_MODE_NORMAL, T1_Parse_Glyph);
			if (Error != 0)
			{
				return Error;
			}

			decoder.builder.metrics_only = true;
			decoder.builder.load_points = false;

			decoder.num_subrs = (uint)type1.num_subrs;
			decoder.subrs = type1.subrs;
			decoder.subrs_len = type1.subrs_len;
			decoder.buildchar = face.buildchar;
			decoder.len_buildchar = face.len_buildchar;

			max_advance = 0;
			for (nn = 0; nn < type1.num_glyphs; nn++)
			{
				Error = T1_Parse_Glyph(decoder, (uint)nn);
				if (nn == 0 || decoder.builder.advance.x > max_advance)
				{
					max_advance = decoder.builder.advance.x;
				}
			}

			psaux.t1_decoder_funcs.done(decoder);

			return 0;
		}


		private static void t1_init_loader(T1_Loader loader, T1_Face face)
		{
			loader.num_glyphs = 0;
			loader.num_chars = 0;

			loader.encoding_table.init = 0;
			loader.charstrings.init = 0;
			loader.glyph_names.init = 0;
			loader.subrs.init = 0;
			loader.swap_table.init = 0;

			loader.fontdata = false;
			loader.keywords_encountered = 0;
		}

		internal static int parse_dict(T1_Face face,
								 T1_Loader loader,
								 RavenColorPtr bbase,
								 long size)
		{
			T1_Parser parser = loader.parser;
			RavenColorPtr limit;
			RavenColorPtr start_binary = null;
			bool have_integer = false;

			parser.cursor = new RavenColorPtr(bbase);
			parser.limit = new RavenColorPtr(bbase, (int)size);
			parser.error = 0;

			limit = parser.limit;

			T1_Skip_Spaces(parser);
			while (parser.cursor.offset < limit.offset)
			{
				RavenColorPtr tmp;
				tmp = new RavenColorPtr(parser.cursor);

				// look for `eexec' */
				if (IS_PS_TOKEN(tmp, limit, "eexec") ||
					IS_PS_TOKEN(tmp, limit, "closefile"))
				{
					break;
				}

				// skip the `FontDirectory' token
				if (IS_PS_TOKEN(tmp, limit, "FontDirectory"))
				{
					if ((loader.keywords_encountered & FreeTypeConstants.T1_PRIVATE) != 0)
					{
						loader.keywords_encountered |= FreeTypeConstants.T1_FONTDIR_AFTER_PRIVATE;
					}
					parser.cursor.Inc(13);
				}
				// look for immediates
				else if (ft_isdigit(tmp.ptr))
				{
					start_binary = tmp;
					T1_Skip_PS_Token(parser);
					if (parser.error != 0)
					{
						break;
					}

					have_integer = true;
				}
				// look for `RD' or `-|', and skip binary data
				else if (((tmp[0] == 'R' && tmp.offset + 6 < limit.offset && tmp[1] == 'D')
					|| (tmp[0] == '-' && tmp.offset + 6 < limit.offset && tmp[1] == '|'))
					  && have_integer)
				{
					long size_ = 0;
					RavenColorPtr base_ = null;

					// the binary data format is `<num-bytes> RD<whitespace>'
					parser.cursor = start_binary;
					if (!read_binary_data(parser, ref size_, ref base_))
					{
						return FreeTypeConstants.FT_Err_Invalid_File_Format;
					}

					have_integer = false;
				}

				// look for `/' (followed by a keyword)
				else if (tmp[0] == '/' && tmp.offset + 2 < limit.offset)
				{
					tmp.Inc(1);
					parser.cursor = tmp;
					T1_Skip_PS_Token(parser);
					if (parser.error != 0)
					{
						break;
					}

					long len = parser.cursor.offset - tmp.offset;
					if (len > 0 && len < 22
						&& parser.cursor.offset < limit.offset)
					{
						// now compare the immediate name to the keyword table
						RavenPtr<T1_Field> keyword = new RavenPtr<T1_Field>(FreeTypeClass.t1_keywords, 0);

						while (true)
						{
							string name = keyword.ptr.ident;
							if (name == null)
							{
								break;
							}

							if (tmp[0] == name[0] && len == name.Length
								&& tmp.MemCmp(System.Text.Encoding.UTF8.GetBytes(name), (int)len) == 0)
							{
								int flags;

								if ((loader.keywords_encountered & FreeTypeConstants.T1_PRIVATE) != 0)
								{
									flags = (int)keyword.ptr.dict & FreeTypeConstants.T1_FIELD_DICT_PRIVATE;
								}
								else
								{
									flags = (int)keyword.ptr.dict & FreeTypeConstants.T1_FIELD_DICT_FONTDICT;
								}

								if (flags == 0 || (loader.keywords_encountered & FreeTypeConstants.T1_FONTDIR_AFTER_PRIVATE) != 0 && name != "CharStrings")
								{
									break;
								}

								parser.error = t1_load_keyword(face, loader, keyword.ptr);
								if (parser.error == 0)
								{
									break;
								}

								if ((parser.error & FreeTypeConstants.FT_ERR_MASK) == FreeTypeConstants.FT_Err_Ignore)
								{
									parser.error = 0;
								}
								else
								{
									return parser.error;
								}



								break;
							}
							keyword++;
						}
					}

					have_integer = false;
				}
				// skip current PostScript token

				else
				{
					T1_Skip_PS_Token(parser);
					if (parser.error != 0)
					{
						break;
					}

					have_integer = false;
				}
				T1_Skip_Spaces(parser);
			}

			return parser.error;
		}


		// load a simple field (i.e. non-table)
		private static int t1_load_keyword(T1_Face face,
								T1_Loader loader,
								T1_Field field)
		{
			int error;
			FieldSetterByName[] objects;
			FieldSetterByName fsn;
			uint num_objects;
			PS_Blend blend;

			blend = face.blend;

			// now, the keywords that do not need blend support
			if (field.type == T1_FieldType.T1_FIELD_TYPE_CALLBACK)
			{
				field.reader(face, loader);
				error = loader.parser.error;
				return error;
			}

			// the remaining keywords require blend support.  They are grouped
			// into public, private, and font_info dictionaries
			switch (field.location)
			{
			case T1_FieldLocation.T1_FIELD_LOCATION_FONT_INFO:
				fsn = face.type1.font_info;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				if (blend != null)
				{
					objects = blend.font_infos;
					num_objects = blend.num_designs;
				}
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_FONT_EXTRA:
				fsn = face.type1.font_extra;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_PRIVATE:
				fsn = face.type1.private_dict;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				if (blend != null)
				{
					objects = blend.privates;
					num_objects = blend.num_designs;
				}
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_BBOX:
				fsn = face.type1.font_bbox;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				if (blend != null)
				{
					objects = blend.bboxes;
					num_objects = blend.num_designs;
				}
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_LOADER:
				fsn = loader;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_FACE:
				fsn = face;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				break;

			case T1_FieldLocation.T1_FIELD_LOCATION_BLEND:
				fsn = face.blend;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
				break;

			default:
				fsn = face.type1;
				objects = new FieldSetterByName[] { fsn };
				num_objects = 0;
			break;
			}

			ulong arraysize = 0;

			// we store the elements of integer and fixed arrays into the
			// `num_elements' field, then its real value gets adjusted

			if (field.type == T1_FieldType.T1_FIELD_TYPE_INTEGER_ARRAY ||
				field.type == T1_FieldType.T1_FIELD_TYPE_FIXED_ARRAY)
			{
				error = loader.parser.funcs.load_field_table(loader.parser, field, objects, num_objects, ref arraysize);
			}
			else
			{
				error = loader.parser.funcs.load_field(loader.parser, field, objects, num_objects, ref arraysize);
			}

			return error;
		}

		private static bool read_binary_data(T1_Parser parser, ref long size, ref RavenColorPtr bbase)
		{
			RavenColorPtr cur;
			int limit = parser.limit.offset;

			// the binary data has the format
			//
			//  `size' [white*] `RD' one-white-space <binary data> `NP'
			//
			// where `size' is the size of the <binary data> in bytes
			//

			T1_Skip_Spaces(parser);
			cur = new RavenColorPtr(parser.cursor);

			if (cur.offset < limit && ft_isdigit(cur.ptr))
			{
				size = T1_ToInt(parser);
				T1_Skip_PS_Token(parser);                // `RD' or similar
				bbase = new RavenColorPtr(parser.cursor, 1);
				if (size < 0 || size >= limit - bbase.offset)
				{
					parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
					return false;
				}
				parser.cursor.Inc((int)size + 1);        // read `size' bytes

				return parser.error != 0 ? false : true;
			}
			else
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return false;
			}
		}

		internal static void t1_done_loader(T1_Loader loader)
		{
			T1_Parser parser = loader.parser;

			// finalize tables
			T1_Release_Table(loader.encoding_table);
			T1_Release_Table(loader.charstrings);
			T1_Release_Table(loader.glyph_names);
			T1_Release_Table(loader.swap_table);
			T1_Release_Table(loader.subrs);

			// finalize parser
			T1_Finalize_Parser(parser);
		}



		// after a dictionary is parsed, we'll have a 3x2 transform matrix here
		private static void parse_font_matrix(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Parser parser = ((T1_Loader)l).parser;
			FT_Matrix matrix = face.type1.font_matrix;
			FT_Vector offset = face.type1.font_offset;
			FT_Face root = face;
			long[] temp = new long[6];
			int result;

			result = parser.funcs.to_fixed_array(parser, 6, temp, 3);
			if (result < 0)
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return;
			}
			// check XXyy of matrix to compute `units_per_EM'
			var temp_scale = Math.Abs(temp[3]);
			if (temp_scale == 0)
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return;
			}

			root.units_per_EM = (ushort)(FT_DivFix(0x3E8L << 16, temp_scale) >> 16);

			// we need to scale the values by 1.0/temp[3]
			if (temp_scale != 0x10000L)
			{
				temp[0] = FT_DivFix(temp[0], temp_scale);
				temp[1] = FT_DivFix(temp[1], temp_scale);
				temp[2] = FT_DivFix(temp[2], temp_scale);
				temp[4] = FT_DivFix(temp[4], temp_scale);
				temp[5] = FT_DivFix(temp[5], temp_scale);
				temp[3] = temp[3] < 0 ? -0x10000L : 0x10000L;
			}

			matrix.xx = temp[0];
			matrix.yx = temp[1];
			matrix.xy = temp[2];
			matrix.yy = temp[3];

			offset.x = temp[4] >> 16;
			offset.y = temp[5] >> 16;

		}

		private static void parse_encoding(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Loader loader = (T1_Loader)l;
			T1_Parser parser = loader.parser;
			RavenColorPtr cur;
			PSAux_Service psaux = (PSAux_Service)(face.psaux);

			T1_Skip_Spaces(parser);
			cur = new RavenColorPtr(parser.cursor, 0);
			RavenColorPtr limit = new RavenColorPtr(parser.limit, 0);
			if (cur.offset >= limit.offset)
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return;
			}

			if (ft_isdigit(cur.ptr) || cur.ptr == '[')
			{
				T1_Encoding encode = face.type1.encoding;
				int count, array_size;
				PS_Table char_table = loader.encoding_table;
				FT_Memory memory = parser.memory;
				int error;
				bool only_immediates = false;

				// read array or dictionary
				if (cur.ptr == '[')
				{
					// array
					count = array_size = 256;
					only_immediates = true;
					parser.cursor++;
				}
				else
				{
					// dictionary, use `/Encoding 123 dict' or whatever is there
					count = (int)T1_ToInt(parser);
					if (count < 0)
					{
						parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						return;
					}

					// only the first 256 encoding entries are used
					array_size = count > 256 ? 256 : count;
				}

				T1_Skip_Spaces(parser);
				if (parser.cursor.offset >= limit.offset)
				{
					return;
				}

				loader.num_chars = encode.num_chars = array_size;
				encode.char_index = new ushort[array_size];
				encode.char_name = new string[array_size];

				error = psaux.ps_table_funcs.init(char_table, array_size, memory);
				if (error != 0)
				{
					parser.error = error;
					return;
				}

				// fill all entries of the table with `.notdef'
				for (count = 0; count < array_size; count++)
				{
					string notdef_name = ".notdef";
					char_table.funcs.add(char_table, count, new RavenColorPtr(System.Text.Encoding.UTF8.GetBytes(notdef_name)), 7);
				}
				count = 0;

				T1_Skip_Spaces(parser);

				while (parser.cursor.offset < limit.offset)
				{
					cur = new RavenColorPtr(parser.cursor);

					// we stop when we find a `def' or `]'
					if (cur.ptr == 'd' && cur.offset + 3 < limit.offset
						&& cur[1] == 'e'
						&& cur[2] == 'f'
						&& IS_PS_DELIM(cur[3]))
					{
						cur.Inc(3);
						break;
					}

					if (cur.ptr == ']')
					{
						cur++;
						break;
					}

					if ((ft_isdigit(cur.ptr) || only_immediates))
					{
						int charcode;

						if (only_immediates)
						{
							charcode = count;
						}
						else
						{
							// read index first
							charcode = (int)T1_ToInt(parser);

							T1_Skip_Spaces(parser);
						}

						cur = parser.cursor;
						if (cur.ptr == '/' && (cur.offset + 2 < limit.offset)
							&& count < array_size)
						{
							int len;

							cur++;

							// test whether we have a real glyph name */
							parser.cursor = new RavenColorPtr(cur, 0);
							T1_Skip_PS_Token(parser);
							if (parser.error != 0)
							{
								return;
							}

							// now add the { charcode, charname } pair to our table
							len = parser.cursor.offset - cur.offset;

							if (charcode >= 0 && charcode < array_size)
							{
								error = char_table.funcs.add(char_table, charcode, cur, len + 1);
								if (error != 0)
								{
									parser.error = error;
									return;
								}
								char_table.elements[charcode][len] = 0;
							}
							count++;
						}
						else if (only_immediates)
						{
							// error
							parser.error = 2;
							return;
						}
					}
					else
					{
						T1_Skip_PS_Token(parser);
						if (parser.error != 0)
						{
							return;
						}
					}

					T1_Skip_Spaces(parser);
				}

				face.type1.encoding_type = T1_EncodingType.T1_ENCODING_TYPE_ARRAY;
				parser.cursor = new RavenColorPtr(cur, 0);
				return;
			}
			else if (cur.offset + 17 < limit.offset && cur.CompareNoCase("StandardEncoding") == 0)
			{
				face.type1.encoding_type = T1_EncodingType.T1_ENCODING_TYPE_STANDARD;
			}
			else if (cur.offset + 15 < limit.offset && cur.CompareNoCase("ExpertEncoding") == 0)
			{
				face.type1.encoding_type = T1_EncodingType.T1_ENCODING_TYPE_EXPERT;
			}
			else if (cur.offset + 18 < limit.offset && cur.CompareNoCase("ISOLatin1Encoding") == 0)
			{
				face.type1.encoding_type = T1_EncodingType.T1_ENCODING_TYPE_ISOLATIN1;
			}
			else
			{
				parser.error = FreeTypeConstants.FT_Err_Ignore;
			}
		}
		private static void parse_subrs(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Loader loader = (T1_Loader)l;
			T1_Parser parser = loader.parser;
			PS_Table table = loader.subrs;
			FT_Memory memory = parser.memory;
			int error;
			int num_subrs;
			PSAux_Service psaux = (PSAux_Service)(face.psaux);

			T1_Skip_Spaces(parser);

			if (parser.cursor.offset < parser.limit.offset && parser.cursor.ptr == '[')
			{
				T1_Skip_PS_Token(parser);
				T1_Skip_Spaces(parser);
				if (parser.cursor.offset >= parser.limit.offset || parser.cursor.ptr != ']')
				{
					parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				}
				return;
			}

			// maybe we have a number of subrs followed by a `array' token
			num_subrs = (int)T1_ToInt(parser);
			if (num_subrs < 0)
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return;
			}

			T1_Skip_PS_Token(parser);
			if (parser.error != 0)
			{
				return;
			}

			T1_Skip_Spaces(parser);

			// We need to `zero' out subrs_block.elements.
			if (loader.num_subrs == 0)
			{
				error = psaux.ps_table_funcs.init(table, num_subrs, memory);
				if (error != 0)
				{
					goto Fail;
				}
			}

			for (; ; )
			{
				long idx, size = 0;
				RavenColorPtr base_ = null;

				// If we are out of range, or if this is not `dup';
				// we are done.
				if (parser.cursor.Compare("dup") != 0)
				{
					break;
				}

				T1_Skip_PS_Token(parser);
				idx = T1_ToInt(parser);

				if (!read_binary_data(parser, ref size, ref base_))
				{
					return;
				}

				// The format is `index' `length' `RD'  `binary data' `NP'
				// `|' or any other token we ignore.

				T1_Skip_PS_Token(parser);
				if (parser.error != 0)
				{
					return;
				}

				T1_Skip_Spaces(parser);
				if (parser.cursor.Compare("put") == 0)
				{
					T1_Skip_PS_Token(parser);
					T1_Skip_Spaces(parser);
				}

				// We `zero' out `subrs_block.elements' only if
				// not in a MM face.
				if (loader.num_subrs == 0)
				{
					if (idx < 0 || idx >= num_subrs)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}

					if (face.type1.private_dict.lenIV >= 0)
					{
						if (size < face.type1.private_dict.lenIV)
						{
							error = FreeTypeConstants.FT_Err_Invalid_File_Format;
							goto Fail;
						}

						byte[] temp = new byte[size];
						Array.Copy(base_.buffer, base_.offset, temp, 0, size);

						psaux.t1_decrypt(new RavenColorPtr(temp), size, 4330);
						size -= face.type1.private_dict.lenIV;
						error = table.funcs.add(table, (int)idx, new RavenColorPtr(temp, face.type1.private_dict.lenIV), size);
						if (error != 0)
						{
							goto Fail;
						}
					}
					else
					{
						error = table.funcs.add(table, (int)idx, base_, size);
						if (error != 0)
						{
							goto Fail;
						}
					}
				}
			}

			if (loader.num_subrs == 0)
			{
				loader.num_subrs = num_subrs;
			}
			return;

		Fail:
			parser.error = error;
		}


		private static void parse_charstrings(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Loader loader = (T1_Loader)l;
			T1_Parser parser = loader.parser;
			PS_Table code_table = loader.charstrings;
			PS_Table name_table = loader.glyph_names;
			PS_Table swap_table = loader.swap_table;
			FT_Memory memory = parser.memory;
			int num_glyphs;
			int error;
			PSAux_Service psaux = (PSAux_Service)(face.psaux);
			RavenColorPtr cur;
			RavenColorPtr limit = new RavenColorPtr(parser.limit);

			// the notdef index
			int notdef_index = 0;
			byte notdef_found = 0;

			num_glyphs = (int)T1_ToInt(parser);
			if (num_glyphs < 0)
			{
				parser.error = FreeTypeConstants.FT_Err_Invalid_File_Format;
				return;
			}
			if (num_glyphs == 0 || parser.error != 0)
			{
				return;
			}

			// some fonts like Optima-Oblique not only define the /CharStrings
			// array but access it also

			// we must be able to check all glyph charstrings
			if (loader.num_glyphs == 0)
			{
				// if we are executing `lazy' loading, only the index tables
				// must be parsed. We set `num_glyphs' to zero to do that
				error = psaux.ps_table_funcs.init(code_table, num_glyphs + 1 + 5, memory);
				if (error != 0)
				{
					goto Fail;
				}

				error = psaux.ps_table_funcs.init(name_table, num_glyphs + 1 + 5, memory);
				if (error != 0)
				{
					goto Fail;
				}

				// Initialize table for swapping index notdef_index and
				// index 0 names and codes (if necessary).

				error = psaux.ps_table_funcs.init(swap_table, 4, memory);
				if (error != 0)
				{
					goto Fail;
				}

			}


			int n = 0;
			for (; ; )
			{
				long size = 0;
				RavenColorPtr base_ = null;

				// the format is simple:
				//    `/' <glyphname> <num_bytes> `RD' <binary data> `ND'
				//

				T1_Skip_Spaces(parser);
				cur = new RavenColorPtr(parser.cursor);

				if (cur.offset >= limit.offset || cur.offset + 3 < limit.offset && IS_PS_DELIM(cur[3]) && (cur[0] == 'd' && cur[1] == 'e' && cur[2] == 'f' && n != 0 || cur[0] == 'e' && cur[1] == 'n' && cur[2] == 'd'))
				{
					break;
				}

				T1_Skip_PS_Token(parser);
				if (parser.error != 0)
				{
					return;
				}

				if (cur.ptr == '/')
				{
					long len;
					if (cur.offset + 1 >= limit.offset)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Fail;
					}

					cur++;    // skip `/'

					len = parser.cursor.offset - cur.offset;
					if (!read_binary_data(parser, ref size, ref base_))
					{
						return;
					}

					// for non-subrs, we must take care of the trailing `def'
					// or similar
					if (loader.num_glyphs == 0)
					{
						// if we are handling glyphnames, we must check if this
						// glyph is `.notdef', which we need to skip to catch
						// .nodef alias glyph like `.null'
						error = name_table.funcs.add(name_table, n, cur, len + 1);
						if (error != 0)
						{
							goto Fail;
						}

						// add a trailing zero to the name table
						name_table.elements[n][(int)len] = 0;

						// record index of /.notdef (first one has priority)
						if (cur.ptr == '.' && name_table.elements[n].Compare(".notdef") == 0)
						{
							notdef_index = n;
							notdef_found = 1;
						}

						// if we are loading the base charstrings, we must decrypt them
						if (face.type1.private_dict.lenIV >= 0 && n < num_glyphs + 5)
						{
							if (size <= face.type1.private_dict.lenIV)
							{
								error = FreeTypeConstants.FT_Err_Invalid_File_Format;
								goto Fail;
							}

							byte[] temp = new byte[size];

							Array.Copy(base_.ToBytes(), temp, size);

							psaux.t1_decrypt(new RavenColorPtr(temp), size, 4330);
							size -= face.type1.private_dict.lenIV;
							error = code_table.funcs.add(code_table, n, new RavenColorPtr(temp, face.type1.private_dict.lenIV), size);
						}
						else
						{
							error = code_table.funcs.add(code_table, n, base_, size);
						}
						if (error != 0)
						{
							goto Fail;
						}

						n++;
					}
				}
			}

			{
				loader.num_glyphs = n;

				// if /.notdef is found but does not occupy index 0, do our magic
				if (notdef_found != 0 && name_table.elements[0].Compare(".notdef") != 0)
				{
					// swap glyph names
					error = swap_table.funcs.add(swap_table, 0, name_table.elements[0], name_table.lengths[0]);
					if (error != 0)
					{
						goto Fail;
					}

					// swap glyph codes
					error = swap_table.funcs.add(swap_table, 1, code_table.elements[0], code_table.lengths[0]);
					if (error != 0)
					{
						goto Fail;
					}

					// write .notdef name to index 0
					error = swap_table.funcs.add(swap_table, 2, name_table.elements[notdef_index], name_table.lengths[notdef_index]);
					if (error != 0)
					{
						goto Fail;
					}

					// write .notdef code to index 0
					error = swap_table.funcs.add(swap_table, 3, code_table.elements[notdef_index], code_table.lengths[notdef_index]);

					if (error != 0)
					{
						goto Fail;
					}

					// write name of glyph 0 to /.notdef position
					error = swap_table.funcs.add(name_table, notdef_index, swap_table.elements[0], swap_table.lengths[0]);

					if (error != 0)
					{
						goto Fail;
					}

					// write code of glyph 0 to /.notdef position
					error = swap_table.funcs.add(code_table, notdef_index, swap_table.elements[1], swap_table.lengths[1]);

					if (error != 0)
					{
						goto Fail;
					}

					// write name of .notdef to glyph 0 position
					error = swap_table.funcs.add(name_table, 0, swap_table.elements[2], swap_table.lengths[2]);

					if (error != 0)
					{
						goto Fail;
					}

					// write code of .notdef to glyph 0 position
					error = swap_table.funcs.add(code_table, 0, swap_table.elements[3], swap_table.lengths[3]);

					if (error != 0)
					{
						goto Fail;
					}
				}
				else if (notdef_found == 0)
				{
					// notdef_index is zero if /.notdef isn't found
					// add an entry for /.notdef otherwise

					byte[] notdef_glyph = new byte[] { 139, 247, 225, 13, 14 };

					string notdef_name = ".notdef";

					// backup original entry of glyph 0
					error = swap_table.funcs.add(swap_table, 0, name_table.elements[0], name_table.lengths[0]);
					if (error != 0)
					{
						goto Fail;
					}
					error = swap_table.funcs.add(swap_table, 1, code_table.elements[0], code_table.lengths[0]);
					if (error != 0)
					{
						goto Fail;
					}

					// write .notdef to zero index
					error = name_table.funcs.add(name_table, 0, new RavenColorPtr(System.Text.Encoding.UTF8.GetBytes(notdef_name)), 8);
					if (error != 0)
					{
						goto Fail;
					}
					error = code_table.funcs.add(code_table, 0, new RavenColorPtr(notdef_glyph), 5);
					if (error != 0)
					{
						goto Fail;
					}

					// move the duplicate to the end of the tables
					error = name_table.funcs.add(name_table, n, swap_table.elements[0], swap_table.lengths[0]);
					if (error != 0)
					{
						goto Fail;
					}
					error = code_table.funcs.add(code_table, n, swap_table.elements[1], swap_table.lengths[1]);
					if (error != 0)
					{
						goto Fail;
					}

					loader.num_glyphs++;
				}
			}
			return;

		Fail:
			parser.error = error;
		}

		private static void parse_private(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Loader loader = (T1_Loader)l;

			loader.keywords_encountered |= FreeTypeConstants.T1_PRIVATE;
		}
		private static void parse_blend_design_positions(FT_Face f, object l)
		{
			T1_Face face = (T1_Face)f;
			T1_Loader loader = (T1_Loader)l;

			T1_Token[] subtokens = new T1_Token[PSPrivate.T1_MAX_MM_DESIGNS];
			int num_designs = 0;

			T1_Parser parser = loader.parser;
			int error = 0;

			// this is a specialized version of `T1_Parse_Dict'
			parser.funcs.to_token_array(parser, subtokens, PSPrivate.T1_MAX_MM_DESIGNS, ref num_designs);
			if (num_designs < 0)
			{
				error = FreeTypeConstants.FT_Err_Ignore;
			}
			else if (num_designs == 0 || num_designs > PSPrivate.T1_MAX_MM_DESIGNS)
			{
				error = FreeTypeConstants.FT_Err_Invalid_File_Format;
			}
			else
			{
				RavenColorPtr limit;
				RavenColorPtr cur;

				PS_Blend blend;
				int n, axis, num_axis = 0;
				T1_Token token;

				// take an array of subarrays and store the values into `blend.design_pos'
				cur = new RavenColorPtr(parser.cursor, 0);
				limit = new RavenColorPtr(parser.limit, 0);
				blend = face.blend;

				for (n = 0; n < num_designs; n++)
				{
					T1_Token[] axis_tokens = new T1_Token[PSPrivate.T1_MAX_MM_AXIS];
					int num_axis_designs = 0;

					token = subtokens[n];

					parser.cursor = new RavenColorPtr(token.start, 0);
					parser.limit = new RavenColorPtr(token.limit, 0);
					parser.funcs.to_token_array(parser, axis_tokens, PSPrivate.T1_MAX_MM_AXIS, ref num_axis_designs);

					if (n == 0)
					{
						if (num_axis_designs <= 0 || num_axis_designs > PSPrivate.T1_MAX_MM_AXIS)
						{
							error = FreeTypeConstants.FT_Err_Invalid_File_Format;
							goto Exit;
						}

						num_axis = num_axis_designs;

						// we don't know the number of designs and axes yet;
						// thus we allocate the `design_pos' arrays now, after
						// having read the first element of the design array
						error = t1_allocate_blend(face, (uint)num_designs, (uint)num_axis);
						if (error != 0)
						{
							goto Exit;
						}

						blend = face.blend;
					}
					else if (num_axis_designs != num_axis)
					{
						error = FreeTypeConstants.FT_Err_Invalid_File_Format;
						goto Exit;
					}


					for (axis = 0; axis < num_axis_designs; axis++)
					{
						token = axis_tokens[axis];

						parser.cursor = token.start;
						parser.limit = token.limit;
						blend.design_pos[n][axis] = parser.funcs.to_fixed(parser, 0);
					}

				}

				loader.parser.cursor = cur;
				loader.parser.limit = limit;
			}

		Exit:
			loader.parser.error = error;
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Allocate blend design pos table(s).
		//
		// This is called while parsing the /BlendDesignPosition dictionary.
		private static int t1_allocate_blend(T1_Face face, uint num_designs, uint num_axis)
		{
			FT_Memory memory = face.memory;
			PS_Blend blend;
			int error = 0;

			blend = face.blend;
			if (blend == null)
			{
				blend = new PS_Blend();
				blend.num_default_design_vector = 0;
				for (int nn = 0; nn < PSPrivate.T1_MAX_MM_AXIS; nn++)
				{
					blend.design_map[nn] = new PS_DesignMap();
				}
				face.blend = blend;
			}

			// allocate the blend `private' and `font_info' dictionaries and
			// the `FontBBox' arrays
			if (num_designs > 0)
			{
				if (blend.num_designs == 0)
				{
					// we allocate the fields `font_infos[0]', `privates[0]', and
					// `bboxes[0]' also, which are used for temporary storage in
					// `t1_load_keyword'
					for (uint nn = 1; nn <= num_designs; nn++)
					{
						blend.font_infos[nn] = new PS_FontInfo();
						blend.privates[nn] = new PS_Private();
						blend.bboxes[nn] = new FT_BBox();
					}


					// allocate blend-specific data in the /FontInfo, /Private,
					// and /FontBBox dictionaries to be used as temporary storage
					// while parsing

					blend.font_infos[0] = face.type1.font_info;
					blend.privates[0] = face.type1.private_dict;
					blend.bboxes[0] = face.type1.font_bbox;

					// For each design, we specify three weights in the `design_pos'
					// arrays:
					//
					// . the ``normal'' weight, which coincides with setting all
					//   axes to zero
					//
					// . the ``blended'' weight, which coincides with defining them
					//   in the /Weight array of the /FontInfo directory
					//
					// . the ``default'' weight which coincides with `BlendDesignVector'
					//   of the /Blend directory (weights computed by AssumeValues)
					//
					// We only provide memory for the first two weights.  The third
					// will be computed when needed later.

					blend.weight_vector = new long[num_designs * 2];
					blend.default_weight_vector = new RavenPtr<long>(blend.weight_vector, (int)num_designs);

					blend.num_designs = num_designs;
				}
				else if (blend.num_designs != num_designs)
				{
					goto Fail;
				}
			}

			// allocate the other arrays in `blend' */
			// compute summed design positions for each axis

			if (num_axis > 0)
			{
				if (blend.num_axis != 0 && blend.num_axis != num_axis)
				{
					goto Fail;
				}
				blend.num_axis = num_axis;
			}

			num_designs = blend.num_designs;
			num_axis = blend.num_axis;

			// allocate the `design_pos[]' arrays
			if (num_designs != 0 && num_axis != 0)
			{
				if (blend.design_pos[0] == null)
				{
					blend.design_pos[0] = new RavenPtr<long>(new long[num_designs * num_axis], 0);

					for (uint nn = 1; nn < num_designs; nn++)
					{
						blend.design_pos[nn] = new RavenPtr<long>(blend.design_pos[0], (int)(num_axis * nn));
					}
				}
			}

		Exit:
			return error;

		Fail:
			error = FreeTypeConstants.FT_Err_Invalid_File_Format;
			goto Exit;
		}
	}
}
