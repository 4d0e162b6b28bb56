using System;
using System.Collections.Generic;
namespace Evneno.Jpeg
{
	/// <summary>
	/// JpegUV class.
	/// </summary>
	public class JpegUV
	{
		/// <summary>
		/// JpegUV class construcor
		/// </summary>
		/// <param name="pJpeg">Reference to parent Jpeg class</param>
		internal JpegUV(JpegImage pJpeg)
		{
			m_pXFormula = new AuxFormula();
			m_pYFormula = new AuxFormula();
			m_pZFormula = new AuxFormula();
			// With both ranges at 0 and both steps at 0, Compute rejects the settings until
			// callers supply real values.
			m_fUMin = m_fUMax = m_fVMin = m_fVMax = 0;
			m_nUStep = m_nVStep = 0;
			m_fWireframeThickness = 1;
			m_WireframeColor = 0xFFFFFF;
			m_bDisplayImage = true;
			m_bDisplayShading = m_bDisplayWireframe = false;
			m_arrX = m_arrY = m_arrZ = null;
			m_arrXProj = m_arrYProj = null;
			m_arrDist = null;
			m_pCamera = new Camera3D();
			m_bHideBackFacingTiles = false;
			m_fScaleX = m_fScaleY = 1;
			m_bShading = false;
			// The default light vector (-1, 0, 0) is already unit length, as SetLightVector would
			// produce.
			m_fLightX = -1;
			m_fLightY = 0;
			m_fLightZ = 0;
			m_bFlipNormals = false;
			m_fAmbientLight = 0.4F;
			m_fDiffuseLight = 0.6F;
			m_fSpecularLight = 0.3F;
			m_fSpecularAlpha = 100;
			m_nBrightnessMin = -100;
			m_nBrightnessMax = 100;
			m_fShiftX = m_fShiftY = 0;
		}

		/// <summary>
		/// Delete rendering tiles
		/// </summary>
		internal void DeleteTiles()
		{
			m_arrTiles.Clear();
		}
		internal string   m_bstrXFunc; // string  target x as a function of parameters u and v

		/// <summary>
		/// X formula
		/// </summary>
		public string XFunc
		{
			get
			{
				return m_bstrXFunc;
			}
			set
			{
				m_bstrXFunc = value;
				// The text is stored before validation, so a rejected formula is still returned by
				// the getter. Compute re-checks IsValidSyntax before the formula is used.
				if( !m_pXFormula.Init( "x(u,v)", value ) )
					AuxException.Throw(  m_pXFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM );
			}
		}
		internal AuxFormula m_pXFormula;
		internal string   m_bstrYFunc; // string  target y as a function of parameters u and v

		/// <summary>
		/// Y formula
		/// </summary>
		public string YFunc
		{
			get
			{
				return m_bstrYFunc;
			}
			set
			{
				m_bstrYFunc = value;
				if( !m_pYFormula.Init( "y(u,v)", value ) )
					AuxException.Throw(  m_pYFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM);
			}
		}
		internal AuxFormula m_pYFormula;
		internal string   m_bstrZFunc; // string  target z as a function of parameters u and v

		/// <summary>
		/// Z formula
		/// </summary>
		public string ZFunc
		{
			get
			{
				return m_bstrZFunc;
			}
			set
			{
				m_bstrZFunc = value;
				if( !m_pZFormula.Init( "z(u,v)", value ) )
					AuxException.Throw(  m_pZFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM );
			}
		}
		internal AuxFormula m_pZFormula;
		internal double    m_fUMin;      // double  minimum value of parameter u

		/// <summary>
		/// Minimum value fo the u parameter
		/// </summary>
		public double UMin
		{
			get
			{
				return m_fUMin;
			}
			set
			{
				m_fUMin = value;
			}
		}
		internal double    m_fUMax;      // double  maximum value of parameter u

		/// <summary>
		/// Maximum value fo the u parameter
		/// </summary>
		public double UMax
		{
			get
			{
				return m_fUMax;
			}
			set
			{
				m_fUMax = value;
			}
		}
		internal double    m_fVMin;      // double  minimum value of parameter v

		/// <summary>
		/// Minimum value fo the v parameter
		/// </summary>
		public double VMin
		{
			get
			{
				return m_fVMin;
			}
			set
			{
				m_fVMin = value;
			}
		}
		internal double    m_fVMax;      // double  maximum value of parameter v

		/// <summary>
		/// Maximum value fo the v parameter
		/// </summary>
		public double VMax
		{
			get
			{
				return m_fVMax;
			}
			set
			{
				m_fVMax = value;
			}
		}
		internal int      m_nUStep;     // long    step size for parameter u

		/// <summary>
		/// U step size
		/// </summary>
		public int UStep
		{
			get
			{
				return m_nUStep;
			}
			set
			{
				m_nUStep = value;
			}
		}
		internal int      m_nVStep;     // long    step size for parameter v

		/// <summary>
		/// V step size
		/// </summary>
		public int VStep
		{
			get
			{
				return m_nVStep;
			}
			set
			{
				m_nVStep = value;
			}
		}
		internal double[][]  m_arrX;        // double* array of x coordinates
		internal double[][]  m_arrY;        // double* array of y coordinates
		internal double[][]  m_arrZ;        // double* array of z coordinates
		internal double[][]  m_arrXProj;    // double* array of projected x coordinates
		internal double[][]  m_arrYProj;    // double* array of projected y coordinates
		internal double[][]  m_arrDist;     // double* array of initial distances
		internal Camera3D m_pCamera;      // Camera3D pointer to camera object
		internal List<Tile3D> m_arrTiles = new List<Tile3D>();    // Tile3D* array of tiles
		internal bool     m_bHideBackFacingTiles; // bool  if True, hide tiles facing away from camera

		/// <summary>
		/// Computes u and v arrays and tile coordinates, based on function specifications
		/// </summary>
		/// <param name="nOrigWidth">Source image width</param>
		/// <param name="nOrigHeight">Source image height</param>
		internal void Compute( int nOrigWidth, int nOrigHeight )
		{
			const long MAX_STEP = 250;

			AuxException.Check( m_pXFormula.IsValidSyntax(), "XFunc formula is invalid or not specified.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_pYFormula.IsValidSyntax(), "YFunc formula is invalid or not specified.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_pZFormula.IsValidSyntax(), "ZFunc formula is invalid or not specified.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_fUMin < m_fUMax, "UMax must be greater than UMin.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_fVMin < m_fVMax, "VMax must be greater than VMin.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_nUStep > 0, "UStep must be a positive number.", JpegErrors._ERROR_INVALIDPARAM );
			AuxException.Check( m_nVStep > 0, "VStep must be a positive number.", JpegErrors._ERROR_INVALIDPARAM );
			// 250 * 250 = 62500 grid cells at most, which is 125000 tiles.
			AuxException.Check( ( (long)m_nUStep * m_nVStep ) <= MAX_STEP * MAX_STEP, "UStep * VStep must not exceed 62500.", JpegErrors._ERROR_INVALIDPARAM );

			// Vertex arrays are (UStep + 1) x (VStep + 1), because both ends of each parameter
			// range are sampled.
			m_arrX = new double[m_nUStep + 1][];
			AuxException.Check( m_arrX != null, "X array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			m_arrY = new double[m_nUStep + 1][];
			AuxException.Check( m_arrY != null, "Y array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			m_arrZ = new double[m_nUStep + 1][];
			AuxException.Check( m_arrZ != null, "Z array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			m_arrXProj = new double[m_nUStep + 1][];
			AuxException.Check( m_arrXProj != null, "XProj array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			m_arrYProj = new double[m_nUStep + 1][];
			AuxException.Check( m_arrYProj != null, "YProj array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			m_arrDist = new double[m_nUStep + 1][];
			AuxException.Check( m_arrDist != null, "Distance array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

			int k, l;
			for( k = 0; k <= m_nUStep; k++ )
			{
				m_arrX[k] = new double[m_nVStep + 1];

				AuxException.Check( m_arrX[k] != null, "X[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

				m_arrY[k] = new double[m_nVStep + 1];

				AuxException.Check( m_arrY[k] != null, "Y[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

				m_arrZ[k] = new double[m_nVStep + 1];

				AuxException.Check( m_arrZ[k] != null, "Z[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

				m_arrXProj[k] = new double[m_nVStep + 1];

				AuxException.Check( m_arrXProj[k] != null, "XProj[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

				m_arrYProj[k] = new double[m_nVStep + 1];
				AuxException.Check( m_arrYProj[k] != null, "YProj[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );

				m_arrDist[k] = new double[m_nVStep + 1];
				AuxException.Check( m_arrDist[k] != null, "Distance[] array allocation failure.", JpegErrors._ERROR_INVALIDPARAM );
			}

			// For UMin 0, UMax 1 and UStep 4, the step is 0.25, and u takes 0, 0.25, 0.5, 0.75 and
			// 1 inclusive.
			double
				u, v,
				fStepU = (m_fUMax - m_fUMin) / m_nUStep,
				fStepV = (m_fVMax - m_fVMin) / m_nVStep;
			var			point = new Vector3D();

			for( k = 0; k <= m_nUStep; k++ )
			{
				u = m_fUMin + k * fStepU;
				for( l = 0; l <= m_nVStep; l++ )
				{
					v = m_fVMin + l * fStepV;
					AuxException.Check( m_pXFormula.Evaluate( u, v, out m_arrX[k][l] ), m_pXFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM );
					AuxException.Check( m_pYFormula.Evaluate( u, v, out m_arrY[k][l] ), m_pYFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM );
					AuxException.Check( m_pZFormula.Evaluate( u, v, out m_arrZ[k][l] ), m_pZFormula.m_wszError, JpegErrors._ERROR_INVALIDPARAM );
					point.Set( m_arrX[k][l], m_arrY[k][l], m_arrZ[k][l] );
					// One vertex behind the camera aborts the whole computation. Tiles are deleted
					// only after every vertex has projected, so a failure here leaves the previous
					// tile list intact.
					AuxException.Check( m_pCamera.Project( point, ref m_arrXProj[k][l], ref m_arrYProj[k][l] ), "The 3D model cannot be rendered as a portion of it is behind the camera. Please adjust camera position or model dimensions.", JpegErrors._ERROR_INVALIDPARAM );
					// Stored negated, so a nearer point has the larger value.
					m_arrDist[k][l] = -Math.Sqrt( ( point.m_x - m_pCamera.m_vPos.m_x ) * ( point.m_x - m_pCamera.m_vPos.m_x ) + ( point.m_y - m_pCamera.m_vPos.m_y ) * ( point.m_y - m_pCamera.m_vPos.m_y ) + ( point.m_z - m_pCamera.m_vPos.m_z ) * ( point.m_z - m_pCamera.m_vPos.m_z ) );
				}
			}

			// Calculate scaling factors
			double
				fU = ( (double)nOrigWidth - 1 ) / m_nUStep * m_fScaleX,
				fV = (double)( nOrigHeight - 1 ) / m_nVStep * -( m_fScaleY );

			// Calculate offsets
			double
				iU = ( m_fScaleX > 0 ) ? 0 : ( nOrigWidth - 1 ),
				iV = ( m_fScaleY > 0 ) ? ( nOrigHeight - 1 ) : 0;

			// Delete tiles, if any
			DeleteTiles();

			// Setup rendering cells/
			int[][] cell = new int[][] { new int[] { 0, 0, 1, 0, 1, 1 }, new int[] { 0, 0, 1, 1, 0, 1 }, new int[] { 0, 0, 1, 0, 0, 1 }, new int[] { 1, 0, 1, 1, 0, 1 } };
			// Each row of the cell table lists three (du, dv) vertex offsets. Rows 0 and 1 split
			// the cell along the (0,0)-(1,1) diagonal, rows 2 and 3 along the (1,0)-(0,1)
			// diagonal. Tiles are appended in k, l, n order, two per cell, giving 2 * UStep *
			// VStep tiles.
			for( k = 0; k < m_nUStep; k++ )
			{
				for( l = 0; l < m_nVStep; l++ )
				{
					// The diagonal alternates in a checkerboard by the parity of k + l.
					// ComputeAverageNormals repeats this parity to locate corners.
					int nDir = ( ( k + l ) % 2 == 0 ) ? 0 : 2;
					for( int n = 0; n < 2; n++ )
					{
						int nCell = n + nDir;
						var tile = new Tile3D();
						tile.x1 = m_arrXProj[k + cell[nCell][0]][l + cell[nCell][1]];
						tile.y1 = m_arrYProj[k + cell[nCell][0]][l + cell[nCell][1]];
						tile.x2 = m_arrXProj[k + cell[nCell][2]][l + cell[nCell][3]];
						tile.y2 = m_arrYProj[k + cell[nCell][2]][l + cell[nCell][3]];
						tile.x3 = m_arrXProj[k + cell[nCell][4]][l + cell[nCell][5]];
						tile.y3 = m_arrYProj[k + cell[nCell][4]][l + cell[nCell][5]];
						// Texture coordinates map the grid onto the source image. With width 101,
						// UStep 4 and ScaleX 1, fU is 25 and X runs 0, 25 ... 100. A negative
						// ScaleX starts at width - 1 with a negative step, mirroring the image. Y
						// is negated, so with a positive ScaleY, l = 0 maps to the bottom row
						// (height - 1).
						tile.X1 = iU  + ( k + cell[nCell][0] ) * fU;
						tile.Y1 = iV  + ( l + cell[nCell][1] ) * fV;
						tile.X2 = iU  + ( k + cell[nCell][2] ) * fU;
						tile.Y2 = iV  + ( l + cell[nCell][3] ) * fV;
						tile.X3 = iU  + ( k + cell[nCell][4] ) * fU;
						tile.Y3 = iV  + ( l + cell[nCell][5] ) * fV;
						// The tile depth is the sum of its three vertex values. That equals three
						// times their mean, so it ranks tiles the same way the mean would.
						tile.dist = m_arrDist[k + cell[nCell][0]][l + cell[nCell][1]] +
							m_arrDist[k + cell[nCell][2]][l + cell[nCell][3]] +
							m_arrDist[k + cell[nCell][4]][l + cell[nCell][5]];
						// Face normals are needed both for shading and for back-face hiding.
						// Otherwise they are skipped.
						if( m_bShading || m_bHideBackFacingTiles )
							tile.ComputeNormal( 
								m_arrX[k + cell[nCell][0]][l + cell[nCell][1]],
								m_arrY[k + cell[nCell][0]][l + cell[nCell][1]],
								m_arrZ[k + cell[nCell][0]][l + cell[nCell][1]],
								m_arrX[k + cell[nCell][2]][l + cell[nCell][3]],
								m_arrY[k + cell[nCell][2]][l + cell[nCell][3]],
								m_arrZ[k + cell[nCell][2]][l + cell[nCell][3]],
								m_arrX[k + cell[nCell][4]][l + cell[nCell][5]],
								m_arrY[k + cell[nCell][4]][l + cell[nCell][5]],
								m_arrZ[k + cell[nCell][4]][l + cell[nCell][5]],
								m_bFlipNormals );
		
						// Add to list
						m_arrTiles.Add(tile);
					}
				}
			}

			// This must run before Tile3D.Sort. It finds a cell's tiles by their insertion index 2
			// * (k * VStep + l), and sorting reorders the list.
			ComputeAverageNormals();

			// Sort the tiles
			Tile3D.Sort( m_arrTiles );
		}

		/// <summary>
		/// Smooth shading: each grid vertex gets the normalized, unweighted sum of the face normals
		/// of every tile that touches it. The sum is written into that tile's per-corner slot
		/// m_vNorm1/2/3 for the corner at this vertex. Does nothing unless shading is on, because
		/// face normals are only computed then.
		/// </summary>
		internal void ComputeAverageNormals()
		{
			if( !m_bShading )
				return;

			Tile3D pTile1 = null, pTile2 = null, pTile3 = null, pTile4 = null, pTile5 = null, pTile6 = null, pTile7 = null, pTile8 = null;
			var normal = new Vector3D();
			// Calculate average normals
			for( int k = 0; k <= m_nUStep; k++ )
			{
				for( int l = 0; l <= m_nVStep; l++ )
				{
					pTile8 = null;
					pTile7 = null;
					pTile6 = null;
					pTile5 = null;
					pTile4 = null;
					pTile3 = null;
					pTile2 = null;
					pTile1 = null;
					normal.Reset();

					// The parity matches Compute. A vertex with even k + l lies on the shared
					// diagonal of all four cells around it, so it touches up to 8 tiles. An odd
					// vertex touches only one tile per cell, so up to 4.
					int nDir = ( ( k + l ) % 2 == 0 ) ? 0 : 2;
					if( nDir == 0 )
					{
						if( ( k < m_nUStep ) && ( l < m_nVStep ) )
						{
							// Cell (k, l) owns tiles 2 * (k * VStep + l) and the next one. With
							// VStep 3, cell (1, 2) owns tiles 10 and 11.
							pTile1 = m_arrTiles[2 * ( k * m_nVStep + l )];
							pTile2 = m_arrTiles[2 * ( k * m_nVStep + l ) + 1];
							normal.Add( pTile1.m_vNormal );
							normal.Add( pTile2.m_vNormal );
						}

						// Here the vertex is corner (1,1) of cell (k-1, l-1). That is the third
						// vertex of the first tile and the second vertex of the other.
						if( ( k > 0 ) && ( l > 0 ) )
						{
							pTile3 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l - 1 )];
							pTile4 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l - 1 ) + 1];
							normal.Add( pTile3.m_vNormal );
							normal.Add( pTile4.m_vNormal );
						}

						// Cell (k-1, l) has odd parity. The vertex is its (1,0) corner: vertex 2
						// of the first tile, vertex 1 of the second.
						if( ( k > 0 ) && ( l < m_nVStep ) )
						{
							pTile5 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l )];
							pTile6 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l ) + 1];
							normal.Add( pTile5.m_vNormal );
							normal.Add( pTile6.m_vNormal );
						}

						// Cell (k, l-1) has odd parity. The vertex is its (0,1) corner, which is
						// vertex 3 of both tiles.
						if( ( l > 0 ) && ( k < m_nUStep ) )
						{
							pTile7 = m_arrTiles[2 * ( k * m_nVStep + l - 1 )];
							pTile8 = m_arrTiles[2 * ( k * m_nVStep + l - 1 ) + 1];
							normal.Add( pTile7.m_vNormal );
							normal.Add( pTile8.m_vNormal );
						}

						normal.Normalize();

						if( ( k < m_nUStep ) && ( l < m_nVStep ) )
						{
							pTile1.m_vNorm1.Set( normal );
							pTile2.m_vNorm1.Set( normal );
						}

						if( ( k > 0 ) && ( l > 0 ) )
						{
							pTile3.m_vNorm3.Set( normal );
							pTile4.m_vNorm2.Set( normal );
						}

						if( ( k > 0 ) && ( l < m_nVStep ) )
						{
							pTile5.m_vNorm2.Set( normal );
							pTile6.m_vNorm1.Set( normal );
						}

						if( ( l > 0 ) && ( k < m_nUStep ) )
						{
							pTile7.m_vNorm3.Set( normal );
							pTile8.m_vNorm3.Set( normal );
						}
					}
					else
					{
						if( ( k < m_nUStep ) && ( l < m_nVStep ) )
						{
							pTile1 = m_arrTiles[2 * ( k * m_nVStep + l )];
							normal.Add( pTile1.m_vNormal );
						}

						// In an even cell, the (1,1) corner is only on the second tile, the one
						// from offsets (0,0),(1,1),(0,1).
						if( ( k > 0 ) && ( l > 0 ) )
						{
							pTile2 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l - 1 ) + 1];
							normal.Add( pTile2.m_vNormal );
						}

						// The (1,0) corner of an even cell belongs only to its first tile, as
						// vertex 2.
						if( ( k > 0 ) && ( l < m_nVStep ) )
						{
							pTile3 = m_arrTiles[2 * ( ( k - 1 ) * m_nVStep + l )];
							normal.Add( pTile3.m_vNormal );
						}

						if( ( l > 0 ) && ( k < m_nUStep ) )
						{
							pTile4 = m_arrTiles[2 * ( k * m_nVStep + l - 1 ) + 1];
							normal.Add( pTile4.m_vNormal );
						}

						normal.Normalize();

						if( ( k < m_nUStep ) && ( l < m_nVStep ) )
							pTile1.m_vNorm1.Set( normal );

						if( ( k > 0 ) && ( l > 0 ) )
							pTile2.m_vNorm2.Set( normal );

						if( ( k > 0 ) && ( l < m_nVStep ) )
							pTile3.m_vNorm2.Set( normal );

						if( ( l > 0 ) && ( k < m_nUStep ) )
							pTile4.m_vNorm3.Set( normal );
					}
				}
			}
		}

		/// <summary>
		/// Draws pSrc as the texture of the surface onto pDst. The projected coordinates (+-1 at the
		/// edge of the view) are scaled by half the smaller side of pDst about its centre, y pointing
		/// down the canvas, then moved by ShiftX and ShiftY pixels. Tiles are drawn in the order
		/// Compute leaves them, far to near, so nearer tiles cover farther ones.
		/// </summary>
		internal void Render( CImage pSrc, CImage pDst )
		{
			Compute( pSrc.Width, pSrc.Height );

			double fScale = Math.Min( pDst.Width, pDst.Height ) / 2.0;
			double fCenterX = pDst.Width / 2.0 + m_fShiftX, fCenterY = pDst.Height / 2.0 + m_fShiftY;

			var ctx = new Context3D();
			ctx.m_pSrc = pSrc.m_data;
			ctx.m_nSrcWidth = pSrc.Width;
			ctx.m_nSrcHeight = pSrc.Height;
			ctx.m_nSrcComponents = pSrc.m_nComponentCount;
			ctx.m_pAlphaSrc = pSrc.m_pAlpha != null ? pSrc.m_pAlpha.m_data : null;
			ctx.m_fScaleX = m_fScaleX;
			ctx.m_fScaleY = m_fScaleY;
			ctx.m_fBrightnessMin = m_nBrightnessMin;
			ctx.m_fBrightnessMax = m_nBrightnessMax;
			ctx.m_bShading = m_bShading;
			// Intensities exist only when shading is on.
			ctx.m_bDisplayShading = m_bShading && m_bDisplayShading;

			foreach( Tile3D tile in m_arrTiles )
			{
				// A tile faces away when its normal points away from the camera.
				if( m_bHideBackFacingTiles && tile.m_vNormal * ( m_pCamera.m_vPos - tile.m_vCenter ) < 0 )
					continue;

				ctx.x1 = fCenterX + tile.x1 * fScale;
				ctx.y1 = fCenterY - tile.y1 * fScale;
				ctx.x2 = fCenterX + tile.x2 * fScale;
				ctx.y2 = fCenterY - tile.y2 * fScale;
				ctx.x3 = fCenterX + tile.x3 * fScale;
				ctx.y3 = fCenterY - tile.y3 * fScale;
				ctx.X1 = tile.X1;
				ctx.Y1 = tile.Y1;
				ctx.X2 = tile.X2;
				ctx.Y2 = tile.Y2;
				ctx.X3 = tile.X3;
				ctx.Y3 = tile.Y3;
				if( !ctx.ComputeCTM() )
					continue;

				if( m_bShading )
				{
					var vView = m_pCamera.m_vPos - tile.m_vCenter;
					vView.Normalize();
					ctx.m_fShadingIntensity = ( ComputeIntensity( tile.m_vNorm1, vView ) +
						ComputeIntensity( tile.m_vNorm2, vView ) + ComputeIntensity( tile.m_vNorm3, vView ) ) / 3;
				}

				if( m_bDisplayImage || ctx.m_bDisplayShading )
					RenderTile( ctx, pDst );

				if( m_bDisplayWireframe )
				{
					DrawWireframeLine( pDst, ctx.x1, ctx.y1, ctx.x2, ctx.y2 );
					DrawWireframeLine( pDst, ctx.x2, ctx.y2, ctx.x3, ctx.y3 );
					DrawWireframeLine( pDst, ctx.x3, ctx.y3, ctx.x1, ctx.y1 );
				}
			}
		}

		/// <summary>
		/// Phong intensity, ambient + diffuse * max(0, N.L) + specular * max(0, R.V)^alpha, kept
		/// within 0..1. The light vector is the direction the light travels (the default (-1, 0, 0)
		/// shines along the default camera's lens), so L, towards the light, is its opposite.
		/// </summary>
		internal double ComputeIntensity( Vector3D vNormal, Vector3D vView )
		{
			var vL = new Vector3D( -m_fLightX, -m_fLightY, -m_fLightZ );
			double fNL = vNormal * vL;
			Vector3D vR = vNormal * ( 2 * fNL ) - vL;
			double fIntensity = m_fAmbientLight + m_fDiffuseLight * Math.Max( 0, fNL ) +
				m_fSpecularLight * Math.Pow( Math.Max( 0, vR * vView ), m_fSpecularAlpha );
			return Math.Max( 0, Math.Min( 1, fIntensity ) );
		}

		/// <summary>
		/// Fills the canvas pixels of ctx's x/y triangle: the shading as a gray level, then the
		/// texture sampled through ctx over it, faded by the edge alpha.
		/// </summary>
		internal void RenderTile( Context3D ctx, CImage pDst )
		{
			int nMinX = Math.Max( 0, (int)Math.Floor( Math.Min( ctx.x1, Math.Min( ctx.x2, ctx.x3 ) ) ) );
			int nMaxX = Math.Min( pDst.Width - 1, (int)Math.Ceiling( Math.Max( ctx.x1, Math.Max( ctx.x2, ctx.x3 ) ) ) );
			int nMinY = Math.Max( 0, (int)Math.Floor( Math.Min( ctx.y1, Math.Min( ctx.y2, ctx.y3 ) ) ) );
			int nMaxY = Math.Min( pDst.Height - 1, (int)Math.Ceiling( Math.Max( ctx.y1, Math.Max( ctx.y2, ctx.y3 ) ) ) );
			double fArea = ( ctx.x2 - ctx.x1 ) * ( ctx.y3 - ctx.y1 ) - ( ctx.y2 - ctx.y1 ) * ( ctx.x3 - ctx.x1 );
			double X = 0, Y = 0;

			for( int y = nMinY; y <= nMaxY; y++ )
			{
				for( int x = nMinX; x <= nMaxX; x++ )
				{
					// Barycentric weights; a small tolerance keeps shared edges free of gaps.
					double w1 = ( ( ctx.x3 - ctx.x2 ) * ( y - ctx.y2 ) - ( ctx.y3 - ctx.y2 ) * ( x - ctx.x2 ) ) / fArea;
					double w2 = ( ( ctx.x1 - ctx.x3 ) * ( y - ctx.y3 ) - ( ctx.y1 - ctx.y3 ) * ( x - ctx.x3 ) ) / fArea;
					double w3 = ( ( ctx.x2 - ctx.x1 ) * ( y - ctx.y1 ) - ( ctx.y2 - ctx.y1 ) * ( x - ctx.x1 ) ) / fArea;
					if( w1 < -1e-9 || w2 < -1e-9 || w3 < -1e-9 )
						continue;

					int nPos = ( y * pDst.Width + x ) * pDst.m_nComponentCount;
					byte r = pDst.m_data[nPos], g = pDst.m_data[nPos + 1], b = pDst.m_data[nPos + 2];
					if( ctx.m_bDisplayShading )
						r = g = b = (byte)( 255 * ctx.m_fShadingIntensity );

					if( m_bDisplayImage )
					{
						ctx.Convert( x, y, ref X, ref Y );
						byte pr = r, pg = g, pb = b;
						ctx.GetPixel( X, Y, ref pr, ref pg, ref pb );
						// A scaled texture repeats (GetPixel wraps it), so it has no edge to fade.
						double fAlpha = 1;
						if( ctx.m_fScaleX == 1 && ctx.m_fScaleY == 1 )
							ctx.GetEdgeAlpha( X, Y, ref fAlpha );
						r = (byte)( r * ( 1 - fAlpha ) + pr * fAlpha );
						g = (byte)( g * ( 1 - fAlpha ) + pg * fAlpha );
						b = (byte)( b * ( 1 - fAlpha ) + pb * fAlpha );
					}
					pDst.m_data[nPos] = r;
					pDst.m_data[nPos + 1] = g;
					pDst.m_data[nPos + 2] = b;
				}
			}
		}

		/// <summary>
		/// Paints the canvas pixels within half WireframeThickness (at least half a pixel) of the
		/// segment in WireframeColor (0x00RRGGBB).
		/// </summary>
		internal void DrawWireframeLine( CImage pDst, double xa, double ya, double xb, double yb )
		{
			double fRadius = Math.Max( 1, m_fWireframeThickness ) / 2;
			int nMinX = Math.Max( 0, (int)Math.Floor( Math.Min( xa, xb ) - fRadius ) );
			int nMaxX = Math.Min( pDst.Width - 1, (int)Math.Ceiling( Math.Max( xa, xb ) + fRadius ) );
			int nMinY = Math.Max( 0, (int)Math.Floor( Math.Min( ya, yb ) - fRadius ) );
			int nMaxY = Math.Min( pDst.Height - 1, (int)Math.Ceiling( Math.Max( ya, yb ) + fRadius ) );
			double dx = xb - xa, dy = yb - ya, fLen2 = dx * dx + dy * dy;

			for( int y = nMinY; y <= nMaxY; y++ )
			{
				for( int x = nMinX; x <= nMaxX; x++ )
				{
					// Distance to the nearest point of the segment.
					double t = fLen2 > 0 ? Math.Max( 0, Math.Min( 1, ( ( x - xa ) * dx + ( y - ya ) * dy ) / fLen2 ) ) : 0;
					double ex = xa + t * dx - x, ey = ya + t * dy - y;
					if( ex * ex + ey * ey > fRadius * fRadius )
						continue;

					int nPos = ( y * pDst.Width + x ) * pDst.m_nComponentCount;
					pDst.m_data[nPos] = (byte)( m_WireframeColor >> 16 );
					pDst.m_data[nPos + 1] = (byte)( m_WireframeColor >> 8 );
					pDst.m_data[nPos + 2] = (byte)m_WireframeColor;
				}
			}
		}

		internal double    m_fCameraX;                 // double  X camera position
		/// <summary>
		/// X camera position
		/// </summary>
		public double CameraX
		{
			get
			{
				return m_pCamera.m_vPos.m_x;
			}
			set
			{
				m_fCameraX = value;
				// The value is mirrored into the camera object. Compute reads m_pCamera.m_vPos,
				// not this field.
				m_pCamera.m_vPos.m_x = m_fCameraX;
			}
		}
		internal double    m_fCameraY;                 // double  Y camera position
		/// <summary>
		/// Y camera position
		/// </summary>
		public double CameraY
		{
			get
			{
				return m_pCamera.m_vPos.m_y;
			}
			set
			{
				m_fCameraY = value;
				m_pCamera.m_vPos.m_y = m_fCameraY;
			}
		}
		internal double    m_fCameraZ;                 // double  Z camera position
		/// <summary>
		/// Z camera position
		/// </summary>
		public double CameraZ
		{
			get
			{
				return m_pCamera.m_vPos.m_z;
			}
			set
			{
				m_fCameraZ = value;
				m_pCamera.m_vPos.m_z = m_fCameraZ;
			}
		}

		/// <summary>
		/// Rotate camera about its own axes
		/// </summary>
		/// <param name="Pitch">Rotation about X axis, degrees</param>
		/// <param name="Bank">Rotation about Y axis, degrees</param>
		/// <param name="Yaw">Rotation about Z axis, degrees</param>
		public void RotateCamera( double Pitch, double Bank, double Yaw )
		{
			// Rotations about the camera's own axes do not commute, so the pitch, bank, yaw order
			// changes the result.
			m_pCamera.Pitch( Pitch );
			m_pCamera.Bank( Bank );
			m_pCamera.Yaw( Yaw );
		}


		internal uint        m_WireframeColor;   // COLORREF    Color of image wireframe, if wireframe is enabled

		/// <summary>
		/// Wireframe color in RGB hex.
		/// </summary>
		public uint WireframeColor
		{
			get
			{
				return m_WireframeColor;
			}
			set
			{
				// Only the low 24 RGB bits are kept: 0xFF123456 becomes 0x123456.
				m_WireframeColor = (uint)( value & 0xFFFFFF );
			}
		}

		/// <summary>
		/// Rotate camera about arbirtary axes
		/// </summary>
		/// <remarks>
		/// The X, Y and Z rotation angles are absolute. They are always about X, Y and Z axes.
		/// </remarks>
		/// <param name="XAngle">Rotation about X axis, degrees</param>
		/// <param name="YAngle">Rotation about Y axis, degrees</param>
		/// <param name="ZAngle">Rotation about Z axis, degrees</param>
		public void RotateCameraAroundAxes( double XAngle, double YAngle, double ZAngle )
		{
			// These rotations are about the fixed world axes, applied in X, Y, Z order.
			var			pAbsoluteVector = new Vector3D();
			pAbsoluteVector.Set( 1, 0, 0 );
			m_pCamera.RotateAboutAxis( pAbsoluteVector, XAngle );
			pAbsoluteVector.Set( 0, 1, 0 );
			m_pCamera.RotateAboutAxis( pAbsoluteVector, YAngle );
			pAbsoluteVector.Set( 0, 0, 1 );
			m_pCamera.RotateAboutAxis( pAbsoluteVector, ZAngle );
		}

		/// <summary>
		/// Resets camera position and angle to initial values
		/// </summary>
		public void ResetCamera()
		{
			m_pCamera.Reset();
		}

		internal bool      m_bFlipNormals;     // bool    if true, flip normals, if/when light vector is specified

		/// <summary>
		/// Camera angle
		/// </summary>
		public double CameraAngle
		{
			get
			{
				return m_pCamera.m_fViewAngle;
			}
			set
			{
				// Both bounds are exclusive.
				AuxException.Check( value > 0 && value < 90, "Camera angle must be a number greater than 0 and less than 90.", JpegErrors._ERROR_INVALIDPARAM );
				m_pCamera.m_fViewAngle = value;
				// The tangent is cached with the angle, so the two must always be set together. 45
				// degrees gives 1.
				m_pCamera.m_fViewAngleTan = Math.Tan( m_pCamera.m_fViewAngle * Math.PI / 180 );
			}
		}

		/// <summary>
		/// Hide back-facing tiles
		/// </summary>
		/// <remarks>
		/// Hides the tiles that the camera points away from.
		/// </remarks>
		public bool HideBackFace
		{
			get
			{
				return m_bHideBackFacingTiles;
			}
			set
			{
				m_bHideBackFacingTiles = value;
			}
		}
		internal double    m_fScaleX;            // double  scale by which to stretch or shrink x

		/// <summary>
		/// X scale factor
		/// </summary>
		public double ScaleX
		{
			get
			{
				return m_fScaleX;
			}
			set
			{
				// A zero scale would collapse every texture X onto one column. The sign also
				// selects the mirrored start offset in Compute.
				AuxException.Check( value != 0, "The ScaleX value must not be zero.", JpegErrors._ERROR_INVALIDPARAM );
				m_fScaleX = value;
			}
		}
		internal double    m_fScaleY;            // double  scale by which to stretch or shrink y

		/// <summary>
		/// Y scale factor
		/// </summary>
		public double ScaleY
		{
			get
			{
				return m_fScaleY;
			}
			set
			{
				AuxException.Check( value != 0, "The ScaleY value must not be zero.", JpegErrors._ERROR_INVALIDPARAM );
				m_fScaleY = value;
			}
		}
		internal bool      m_bShading;                 // bool    flag, if true, perform shading

		/// <summary>
		/// Indicates if shading is used for rendering
		/// </summary>
		public bool Shading
		{
			get
			{
				return m_bShading;
			}
			set
			{
				m_bShading = value;
			}
		}
		internal double    m_fLightX;            // double  x component of light vector
		internal double    m_fLightY;            // double  y component of light vector
		internal double    m_fLightZ;            // double  z component of light vector

		/// <summary>
		/// Set light vector
		/// </summary>
		/// <remarks>
		/// Light vector doesn't have to be normalized as it's normalized as soon 
		/// as done being set. If light vector is not set by calling SetLightVector method, light vector is automatically 
		/// set to (-1, 0, 0).
		/// </remarks>
		/// <param name="x">X component of the light vector</param>
		/// <param name="y">Y component of the light vector</param>
		/// <param name="z">Z component of the light vector</param>
		public void SetLightVector( double x, double y, double z )
		{
			// A zero vector has no direction to normalize.
			AuxException.Check( !( x == 0 && y == 0 && z == 0 ), "Light vector values cannot be all zero.", JpegErrors._ERROR_INVALIDPARAM );
			var			vTmp = new Vector3D( x, y, z );
			// Only the direction is kept: (2, 0, 0) is stored as (1, 0, 0).
			vTmp.Normalize();
			m_fLightX = vTmp.m_x;
			m_fLightY = vTmp.m_y;
			m_fLightZ = vTmp.m_z;
		}

		/// <summary>
		/// Flip normals for shading
		/// </summary>
		/// <remarks>
		/// If '<c>Flip normals</c>' is set to <c>true</c>, the normals are multiplied by -1.
		/// </remarks>
		public bool FlipNormals
		{
			get
			{
				return m_bFlipNormals;
			}
			set
			{
				m_bFlipNormals = value;
			}
		}
		internal double    m_fAmbientLight;      // double  ambient intensity of light in shading
		/// <summary>
		/// Ambient light coefficient
		/// </summary>
		public double AmbientLight
		{
			get
			{
				return m_fAmbientLight;
			}
			set
			{
				m_fAmbientLight = value;
			}
		}
		internal double    m_fDiffuseLight;      // double  diffuse intensity of light
		/// <summary>
		/// Diffuse light coefficient
		/// </summary>
		public double DiffuseLight
		{
			get
			{
				return m_fDiffuseLight;
			}
			set
			{
				m_fDiffuseLight = value;
			}
		}
		internal double    m_fSpecularLight;     // double  specular intensity of light
		/// <summary>
		/// Specular light coefficient
		/// </summary>
		public double SpecularLight
		{
			get
			{
				return m_fSpecularLight;
			}
			set
			{
				m_fSpecularLight = value;
			}
		}
		internal double    m_fSpecularAlpha;     // double  alpha in expression cosa

		/// <summary>
		/// Specular alpha parameter
		/// </summary>
		public double SpecularAlpha
		{
			get
			{
				return m_fSpecularAlpha;
			}
			set
			{
				m_fSpecularAlpha = value;
			}
		}
		internal bool      m_bDisplayImage;            // bool  if true, display image in output image
		internal bool      m_bDisplayShading;    // bool  if true, display shading in output image
		internal bool      m_bDisplayWireframe;        // bool  if true, display wireframe in output image

		/// <summary>
		/// Indicates if image should be rendered
		/// </summary>
		public bool DisplayImage
		{
			get
			{
				return m_bDisplayImage;
			}
			set
			{
				m_bDisplayImage = value;
			}
		}

		/// <summary>
		/// Indicates if shading should be rendered
		/// </summary>
		public bool DisplayShading
		{
			get
			{
				return m_bDisplayShading;
			}
			set
			{
				m_bDisplayShading = value;
			}
		}

		/// <summary>
		/// Indicates if wireframe should be rendered
		/// </summary>
		public bool DisplayWireframe
		{
			get
			{
				return m_bDisplayWireframe;
			}
			set
			{
				m_bDisplayWireframe = value;
			}
		}
		internal int      m_nBrightnessMin;     // long    in case shading is a function of brightness, minimum element brightness
		/// <summary>
		/// Minimum darkness for the darkest image tile.
		/// </summary>
		/// <remarks> 
		/// Use this property when default shading produces too harsh an image or, on the contrary, not enough shading.
		///	Should be in the range  [-255, 255].
		/// </remarks>
		public int BrightnessMin
		{
			get
			{
				return m_nBrightnessMin;
			}
			set
			{
				// The range is inclusive at both ends.
				AuxException.Check( value >= -255 && value <= 255, "BrightnessMin must be in the range [-255, 255].", JpegErrors._ERROR_INVALIDPARAM );
				m_nBrightnessMin = value;
			}
		}
		internal int      m_nBrightnessMax;     // long    in case shading is a function of brightness, maximum element brightness

		/// <summary>
		/// Maximum brightness for the brightest image tile.
		/// </summary>
		/// <remarks> 
		/// Use this property when default shading produces too harsh an image or, on the contrary, not enough shading.
		///	Should be in the range  [-255, 255].
		/// </remarks>
		public int BrightnessMax
		{
			get
			{
				return m_nBrightnessMax;
			}
			set
			{
				AuxException.Check( value >= -255 && value <= 255, "BrightnessMax must be in the range [-255, 255].", JpegErrors._ERROR_INVALIDPARAM );
				m_nBrightnessMax = value;
			}
		}
		internal double    m_fShiftX;            // double  shift by which to move x

		/// <summary>
		/// X shift
		/// </summary>
		/// <remarks>
		/// Specifies an absolute value in pixels by which the image is to be shifted along X axis. 
		/// </remarks>
		public double ShiftX
		{
			get
			{
				return m_fShiftX;
			}
			set
			{
				m_fShiftX = value;
			}
		}
		internal double    m_fShiftY;            // double  shift by which to move y
		/// <summary>
		/// Y shift
		/// </summary>
		/// <remarks>
		/// Specifies an absolute value in pixels by which the image is to be shifted along Y axis. 
		/// </remarks>
		public double ShiftY
		{
			get
			{
				return m_fShiftY;
			}
			set
			{
				m_fShiftY = value;
			}
		}
		internal double    m_fWireframeThickness;    // double  thickness of the wireframe in pixels, if wireframe is enabled

		/// <summary>
		/// Wireframe thickness.
		/// </summary>
		/// <remarks> 
		/// Applicable only when DisplayWireFrame property is set to true.
		/// </remarks>
		public double WireframeThickness
		{
			get
			{
				return m_fWireframeThickness;
			}
			set
			{
				m_fWireframeThickness = value;
			}
		}
	}
}
