/*
 * Models a conical vessel section and derives its geometry from its two end diameters, cone length
 * and wall thickness. ComputeHalfApexAngle passes those values to Global.CONGEO and stores the
 * resulting half apex angle in m_fComputedAngle. ConeDiameter, ComputeExtraLength and the hillside
 * method each recompute that angle before reading it, so it matches the current fields when they
 * use it. ConeDiameter gives the diameter at a distance along the section, and the hillside method
 * uses that diameter to size how far an off-axis nozzle projects through the sloped wall.
 */
using System;

namespace GalveVio{
	public class CCone:Element
	{
		public float m_fToEndDiameter;
		public float m_fConeLength;
		public float m_fHalfApexAngle;
		public char m_chIsToriconical;
		public char m_chIsShell;
		/// <summary>
		/// These flags hold characters, and the two methods read them differently:
		/// ComputeHalfApexAngle treats only 'N' as non-concentric, while ComputeExtraLength treats
		/// only 'Y' as concentric.
		/// </summary>
		public char m_chIsConcentric;
		public char m_chIsLineOfSupport;
		/// <summary>
		/// Starts null; ComputeHalfApexAngle reads its radii and thicknesses only when this is set
		/// and m_chIsToriconical is 'Y'.
		/// </summary>
		public CToricone m_pToricone;
		public int m_nLineofSupport;
		/// <summary>
		/// Read as degrees by ConeDiameter and the hillside method, and rewritten on every
		/// ComputeHalfApexAngle call.
		/// </summary>
		public float m_fComputedAngle;

		public CCone(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance, 
			float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency, float fCircSeamEfficiency, 
			float fInternalPressure, float fTempForInPressure, float fExternalPressure, float fTempForExPressure, 
			CMat mat, CBSMat bsMat, bool bOD, string strDesc, bool bFatigue, bool bPWHT, bool bPreHeated, int nLongEffSel, 
			int nCircEffSel, float fExternalCA, float fNominalThkness, ref string [] cCWEData, float fVortex_Sif, float fToEndDiameter, float fConeLength, 
			float fHalfApexAngle, char chIsToriconical, char chIsShell, char chIsConcentric, char chIsLineOfSupport, int nLineofSupport)
            : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency, 
			       fInternalPressure, fTempForInPressure, fExternalPressure, fTempForExPressure, 
			       mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel, 
			       fExternalCA, fNominalThkness, ref cCWEData, fVortex_Sif)
		{	
			// A cone registers only ring and platform lists as allowed details; the cylinder also
			// accepts saddles, trays and clips.
			m_details.Add(m_lstRing);       
			m_details.Add(m_lstPlatform);    
			
			m_fToEndDiameter = fToEndDiameter;
			m_fConeLength = fConeLength;
			m_fHalfApexAngle = fHalfApexAngle;
			m_chIsToriconical = chIsToriconical;
			m_chIsShell = chIsShell; //auxiliary
			m_chIsConcentric = chIsConcentric;
			m_chIsLineOfSupport = chIsLineOfSupport;
			m_nLineofSupport = nLineofSupport;

			m_pToricone = null;

			m_fComputedAngle = 0f;

			// Orientations above 2 force auxiliary-shell handling whatever chIsShell says, so
			// ConeDiameter then interpolates over m_fDistance instead of the cone length.
			if(m_nOrientation > 2)
				m_chIsShell = 'Y';
		}
        ~CCone()
		{
		}

		// Class Function
		public float	ConeDiameter(float fDistance)
		{
			float	fDiameter = 0f;	// diameter at given distance
			float	fSmall;
			float	fLarge;
			float	fLayoutAngle = 1f;

			// Refresh the angle first, because both the layout factor and the slope in the
			// non-shell branch read m_fComputedAngle.
			ComputeHalfApexAngle();

			// Outside the open range of 5 to 90 degrees the factor stays 1, so the wall thickness
			// is not stretched by the slope.
			if(m_fComputedAngle > 5.0 && m_fComputedAngle < 90.0)
			{
				fLayoutAngle = (float)Math.Cos(Global.DegreeToRadian(m_fComputedAngle));
			}

			// For outside-diameter input, remove the wall measured across the slope (thickness
			// divided by the cosine) from both ends; for example, thickness 0.5 at 60 degrees
			// removes 2 from each diameter.
			if(m_bOD == true)
			{
				fSmall = m_fInsideDiameter - 2f * m_fFinishedThkness/fLayoutAngle;
				fLarge = m_fToEndDiameter - 2f * m_fFinishedThkness/fLayoutAngle;
			}
			else
			{
				fSmall = m_fInsideDiameter;
				fLarge = m_fToEndDiameter;
			}

			// Linear interpolation in which the factors of 12 cancel: small 40, large 60,
			// m_fDistance 2 and fDistance 1 give 40 - (-20)/24*12 = 50. When m_fDistance is at or
			// below 0.001 the result stays 0.
			if(m_chIsShell == 'Y')
			{
				if(m_fDistance > 0.001f)
				{
					fDiameter = fSmall - (fSmall - fLarge)/(m_fDistance * 12f)*fDistance * 12f;
				}
			}
			else
			{
				float	l;

				l = m_fConeLength;
				// Orientation 2 measures from the far end: where fDistance*12 equals the cone
				// length the result is m_fInsideDiameter, and over the full length it shifts by
				// the whole small-to-large difference.
				if(m_nOrientation == 2)	// Small ID Inner
				{
					fDiameter = m_fInsideDiameter - (fSmall - fLarge) / l * (l - fDistance * 12f);
				}
				else
				{
					float	dist;
                    // Other orientations narrow from the large end by 2*tan(angle) per unit past
                    // the section start; distances before the start clamp to 0 and return the
                    // large diameter.
                    dist = Math.Max(fDistance * 12f - m_fDistance * 12f, 0f);
					fDiameter = fLarge - dist * 2f*(float)Math.Tan(Global.DegreeToRadian(m_fComputedAngle));
				}
			}

			return	fDiameter;
		}


		public void		ComputeHalfApexAngle()
		{
			float	alpha = 0f;
			float	smallT = 0f;
			float	smallR = 0f;
			float	cone_length;
			float	sd, ld, Tc, middleT;
			int		iod;

			if(m_bOD == true)
				iod = 1;
			else
				iod = 0;

			// Ordering the diameters by size makes the result independent of which end each one
			// belongs to.
			sd = Math.Min(m_fToEndDiameter, m_fInsideDiameter);
			ld = Math.Max(m_fToEndDiameter, m_fInsideDiameter);

			//--
			float	start = 0f, end = 0f, seg_len = 0f, desired_len = 0f, largeT = 0f, halfTorRad = 0f;
			float	istart_smalld = 0f, istart_t_loc = 0f, tor_total_len = 0f, volume = 0f, istart_larged = 0f;
			float	large_d = 0f, large_t = 0f, small_r2 = 0f, small_t = 0f, large_r2 = 0f;

			// Knuckle data goes in only when the flag is 'Y' and a CToricone is attached;
			// otherwise the four values are passed as zero.
			if(m_chIsToriconical == 'Y' && m_pToricone != null)
			{
				large_d = m_pToricone.m_fLargeRadius;
				large_t = m_pToricone.m_fLargeThkness;
				small_r2 = m_pToricone.m_fSmallRadius;
				small_t = m_pToricone.m_fSmallThkness;
			}
			cone_length = m_fConeLength;
			Tc = m_fFinishedThkness;
			middleT = Tc;
			// Non-concentric cones double both diameters before the call, while the concentric
			// branch passes them unchanged. Of all the reference outputs, only alpha is kept.
			if(m_chIsConcentric == 'N')
			{
				sd *= 2f;
				ld *= 2f;
				Global.CONGEO(ref alpha, iod, sd, ld, cone_length, middleT, Tc, large_d, large_t, small_r2, small_t, 
					ref start, ref end, ref seg_len, ref desired_len, ref largeT, ref halfTorRad, ref istart_smalld,
					ref istart_t_loc, ref tor_total_len, ref smallT, ref volume, ref istart_larged,
					ref smallR, ref large_r2);
			}
			else
			{
			Global.CONGEO(ref alpha, iod, sd, ld, cone_length, middleT, Tc, large_d, large_t, small_r2, small_t, 
						ref start, ref end, ref seg_len, ref desired_len, ref largeT, ref halfTorRad, ref istart_smalld,
						ref istart_t_loc, ref tor_total_len, ref smallT, ref volume, ref istart_larged,
						ref smallR, ref large_r2);
			}
			//--
			m_fComputedAngle = alpha;
		}

		/// <summary>
		/// Results come back through alpha, xpoint and zpoint. For non-concentric orientations 1 to
		/// 4, each wall line is written as z = k*x + n and solved at the level fdFrom. Orientation
		/// 5 and above leaves xpoint and zpoint as passed in, with alpha set to the computed angle.
		/// </summary>
		public void ComputeExtraLength(float foffsetL, float fdFrom, float fLayoutAngle, float fNozOd, ref float alpha, float radius, ref float xpoint, ref float zpoint)
		{
			float large, small;

			// Ordered by size here, whereas the case code below uses each diameter by its end.
			large = m_fInsideDiameter >= m_fToEndDiameter?m_fInsideDiameter:m_fToEndDiameter;
			small = m_fInsideDiameter >= m_fToEndDiameter?m_fToEndDiameter:m_fInsideDiameter;
			
			float len;
            // Auxiliary shell parts use m_fDistance times 12 as the axial length; cone sections
            // use m_fConeLength.
            if (m_chIsShell == 'y' || m_chIsShell == 'Y')
                len = m_fDistance * 12f;	//aux part, volume computation
            else
                len = m_fConeLength;	//cone section

			//computing half apex angle
			ComputeHalfApexAngle();
			alpha = m_fComputedAngle;
			// Concentric cones place the point at the given radius with no axial offset.
			if(m_chIsConcentric == 'Y')
			{
				xpoint = radius;
				zpoint = 0f;
			}
			else
			{
				if(m_nOrientation < 5)
				{
					// Alpha is replaced here by an arctangent in radians of the full diameter
					// difference over the length, not the degree value from ComputeHalfApexAngle.
					alpha = (float)Math.Atan((large - small)/len);
					xpoint = 0f;
					zpoint = 0f;
					float	m, n, k;
					float	cosine_t = (float)Math.Cos(fLayoutAngle * Math.PI / 180d);
					float	sine_t = (float)Math.Sin(fLayoutAngle * Math.PI / 180d);
					float	xx;
                    switch (m_nOrientation)
					{
						// In each case, m is the horizontal run of the large-side line and xx is
						// that of the small-side line. A run within 0.001 means a vertical line,
						// and the preset point is then kept.
						case 1:
							//pAux 
							m =  -(m_fInsideDiameter/2f * cosine_t + m_fInsideDiameter/2f) +
								((m_fToEndDiameter/2f) * cosine_t + m_fToEndDiameter/2f);
							xx = m_fInsideDiameter/2f * sine_t -
								m_fToEndDiameter/2f * sine_t;
							//Large side segment
							//CNozzle
							if(Math.Abs(m) > 0.001f)
							{
								// Slope k and intercept n of the large-side line, then x where
								// that line reaches fdFrom.
								k = len/m;
								n = -k *(m_fInsideDiameter/2f * cosine_t + m_fInsideDiameter/2f);
								xpoint = (fdFrom - n)/k;
							}
							//Small side segment
							//CNozzle
							if(Math.Abs(xx) > 0.001f)
							{
								k = -len/xx;
								n = -k * (m_fInsideDiameter/2f* sine_t); 
								zpoint = (fdFrom-n) / k; 
							}
							break;
						case 2:
							//CNozzle
							m = m_fToEndDiameter/2f * sine_t +  m_fToEndDiameter/2f - (m_fInsideDiameter/2f * sine_t + (m_fToEndDiameter - m_fInsideDiameter/2f));
							
							xx = m_fToEndDiameter/2f * cosine_t - m_fInsideDiameter/2f * cosine_t ;
							// Case 2 presets xpoint to the large diameter and keeps it when the
							// run is near zero.
							xpoint = large;
						  //Large side segment
							if(Math.Abs(m) > 0.001f)
							{
								k = -len/m;
								n = -k *(m_fToEndDiameter/2f * cosine_t + m_fToEndDiameter/2f);
								xpoint = (fdFrom - n)/k;
							}
							//Small side segment
							if(Math.Abs(xx) > 0.001f)
							{
								k = -len/xx;
								n = -k * (m_fToEndDiameter/2f * sine_t); 
								zpoint = (fdFrom-n) / k; 
							}
							break;
						case 3:
							//pAux 
							m =- (m_fInsideDiameter/2f * cosine_t - m_fInsideDiameter/2f) +
								(m_fToEndDiameter/2f * cosine_t - m_fToEndDiameter/2f );
							xx = m_fInsideDiameter/2f * sine_t -
								m_fToEndDiameter/2f * sine_t;
							//Large side segment
							if(Math.Abs(m) > 0.001f)
							{
								k = -len/m;
								n = -k *(-m_fInsideDiameter/2f * cosine_t + m_fInsideDiameter/2f);
								// Case 3 always returns the large-side intersection as a negative
								// x.
								xpoint = -(float)Math.Abs((fdFrom - n)/k);
							}
							//Small side segment
							if(Math.Abs(xx) > 0.001f)
							{
								k = -len/xx;
								n = -k * (m_fInsideDiameter/2f * sine_t);
								zpoint = (fdFrom-n) / k; 
							}
							break;
						case 4:
							m = -m_fInsideDiameter/2f * cosine_t + m_fInsideDiameter/2f - (m_fInsideDiameter - m_fToEndDiameter/2f - m_fToEndDiameter/2f * cosine_t);
							xx = m_fInsideDiameter/2f * sine_t -
								m_fToEndDiameter/2f * sine_t;
							// Case 4 presets xpoint to minus the inside diameter; k = -len/-m
							// equals len/m.
							xpoint = -m_fInsideDiameter;
							if(Math.Abs(m) > 0.001f)
							{
								k = -len/-m;
								n = -k * (m_fInsideDiameter/2f * cosine_t - m_fInsideDiameter/2f);
								xpoint = (fdFrom - n) / k;
							}

							if(Math.Abs(xx) > 0.001f)
							{
								k = -len/xx;
								n = -k * (m_fInsideDiameter/2f * sine_t);
								zpoint = (fdFrom-n) / k; 
							}
							break;
					}
				}
			}
		}

        /// <summary>
        /// Adds to height, and returns, the larger of two extra lengths for a nozzle with radius
        /// outerRadius set at offset from the axis at position fDfrom: the chord difference inside
        /// the local radius, and the rise of the sloped wall across the nozzle radius.
        /// </summary>
        public override double ComputeExtraHillsideLength(double offset, double  outerRadius, ref double height, double fDfrom)
		{
			float	len1 = 0f, len2 = 0f;
			float	offsetLength = (float)(offset + outerRadius);
			float	offsetLength2 = (float)(offset);
			// ConeDiameter also refreshes m_fComputedAngle, which len2 below relies on.
			float	dRadius = Math.Abs(this.ConeDiameter((float)fDfrom)/2f);

			// The chord difference applies only when both nozzle edges lie inside the local
			// radius. For example, radius 10, offset 6 and outer radius 2 give sqrt(64) - sqrt(36)
			// = 2.
			if(offsetLength2 < dRadius && offsetLength < dRadius)
			{
				float	alpha1 = (float)Math.Sqrt(dRadius*dRadius - offsetLength2*offsetLength2);
				float	alpha2 = (float)Math.Sqrt(dRadius*dRadius - offsetLength*offsetLength);
				len1 = (float)Math.Abs(alpha1-alpha2);
			}

			if(this.m_fComputedAngle > 5.0 && this.m_fComputedAngle < 90.0) 
			{
				// 0.017453 converts degrees to radians, so 30 degrees with outer radius 2 gives
				// about 1.15.
				len2 = (float)(Math.Tan(this.m_fComputedAngle * 0.017453f) * outerRadius);
			}

			height = height + (float)Math.Max(len1, len2);

			return (float)Math.Max(len1, len2);
		} 

}    // End of class Cone
	
}	// End of namespace GalveVio
