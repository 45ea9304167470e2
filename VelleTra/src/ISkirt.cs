using System;
using System.Collections.Generic;
using Inventor;
using GalveVio;
using System.Windows.Forms;
using System.Reflection;

namespace VelleTra
{
	public class ISkirt : IElement
	{
		private GalveVio.CInput m_active_inp;
		private GalveVio.CSkirt m_Skirt;
		private Point m_oSkirtBase;

		public ISkirt()
		{
		}

		~ISkirt()
		{
		}

		///<summary>
		///Drawing skirt for a pvelement
		///</summary>
		public void Draw3D(ref Point center, PartDocument oPartDoc, 
								GalveVio.CInput active_inp, 
									GalveVio.CSkirt skirt)
		{
			m_active_inp = active_inp;
			m_Skirt = skirt;

			try
			{
				List<Element> oList = active_inp.GetElementList();
				GalveVio.Element pReference = null;
				GalveVio.Element pElement = null;
				float fRefElementVShift = 0.0f; //vertical shift made by reference element between equipment center and copupling at bottom
				// Finds a non-shell cone whose end node meets the skirt's start node and is
				// narrower than the skirt. Such a cone makes the skirt hang below it, so the
				// orientation becomes DOWN and the cone's height is recorded as an extra downward
				// shift. Only the first match counts.
				for (int i = 0; i < oList.Count; i++)
				{
					pElement = oList[i];
					pReference =  pElement;
					if (pReference.m_nToNode == skirt.m_nFromNode
							&& pReference.type() == (long)GalveVio.Global.ELEMENT_TYPE.DETAIL_CONE)
					{
						CCone pCone = (CCone)pReference;
						if (pCone.m_chIsShell != 'Y')
						{
							if (skirt.m_fInsideDiameter > pCone.m_fToEndDiameter)
							{
								// The cone's height is in feet; multiplying by FEETOINCH keeps
								// every shift in inches before the conversion to cm.
								fRefElementVShift += ((CCone)pCone).m_fDistance * Global.FEETOINCH;
								skirt.m_nOrientation = (int)Global.ORIENTATION.DOWN;
								break;
							}
						}
					}
				}// end for

				//Outside diameter of skirt without finished thkness
				float fOutDia = skirt.m_fBaseInDiameter/2;
				float fInDia = skirt.m_fInsideDiameter/2;

				// With m_bOD the inputs are outside diameters, so the radii are reduced to the
				// inner wall. Adding m_fFinishedThkness below then restores the outer wall.
				// Example with base 60 and thickness 0.5: inner radius 29.5, outer 30.
				if(skirt.m_bOD)
				{
					fOutDia = skirt.m_fBaseInDiameter/2 - skirt.m_fFinishedThkness;
					fInDia = skirt.m_fInsideDiameter/2 - skirt.m_fFinishedThkness;
				}

				//Inventor does not check for Degenerate case
				float fOuterSkirtDia = fOutDia + skirt.m_fFinishedThkness;
				float fInnerSkirtDia = fInDia + skirt.m_fFinishedThkness;
				float fHeight = skirt.m_fDistance * Global.FEETOINCH;

				Inventor.Application oApp = IGlobalRenderer.GetApplication();
				PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				Point oStartPoint = null;
				Point oEndPoint = null;

				switch(skirt.m_nOrientation)//at this time used for vertical exchanger and pump
				{
					case (int)Global.ORIENTATION.UP: 
							oStartPoint = oApp.TransientGeometry.CreatePoint(
													center.X*IGlobalRenderer.InchtoCmMultiplier,
													(center.Y)*IGlobalRenderer.InchtoCmMultiplier,
													center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
					case (int)Global.ORIENTATION.DOWN: //case when exchanger has a skirt element at bottom
							oStartPoint = oApp.TransientGeometry.CreatePoint(
													center.X*IGlobalRenderer.InchtoCmMultiplier,
													center.Y*IGlobalRenderer.InchtoCmMultiplier,
													center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
					case (int)Global.ORIENTATION.EAST:	break;
					case (int)Global.ORIENTATION.WEST:	break;
				}

				TransientBRep oTempSolid = oApp.TransientBRep;

				//exchanger draws downward on x-axis beyond zero
				//so its entity must be shifted downwards vertically
				m_oSkirtBase = oApp.TransientGeometry.CreatePoint(center.X, center.Y, center.Z);
				if(skirt.m_nOrientation == (int)Global.ORIENTATION.DOWN)
				{
					// For DOWN the skirt is drawn from the centre downwards by its own height plus
					// the cone's shift, so its top ends up at the bottom of the cone.
					oStartPoint.Y -= (fHeight + fRefElementVShift)*IGlobalRenderer.InchtoCmMultiplier;
					oEndPoint.Y -= (fHeight + fRefElementVShift)*IGlobalRenderer.InchtoCmMultiplier;
					m_oSkirtBase.Y -= fHeight + fRefElementVShift;
				}

				//creating outer solid
				SurfaceBody oOuterSkirtSolid = oApp.TransientBRep.CreateSolidCylinderCone(
						oStartPoint, oEndPoint, 
						fOuterSkirtDia * IGlobalRenderer.InchtoCmMultiplier,	//start base radii  
						fOuterSkirtDia * IGlobalRenderer.InchtoCmMultiplier,   //end base radii
						fInnerSkirtDia * IGlobalRenderer.InchtoCmMultiplier,   //open radii
						System.Reflection.Missing.Value);                                // top radi //not used 

				//creating inner solid
				SurfaceBody oInnerSkirtSolid = oApp.TransientBRep.CreateSolidCylinderCone(
						oStartPoint, oEndPoint, 
						fOutDia * IGlobalRenderer.InchtoCmMultiplier,	//start base radii  
						fOutDia * IGlobalRenderer.InchtoCmMultiplier,   //end base radii
						fInDia * IGlobalRenderer.InchtoCmMultiplier,   //open radii
						System.Reflection.Missing.Value );                                // top radi //not used

				//creating skirt body
				oTempSolid.DoBoolean(oOuterSkirtSolid, oInnerSkirtSolid, BooleanTypeEnum.kBooleanTypeDifference);
				//drawing openings on skirt
				DrawHoles(oPartDoc, ref oOuterSkirtSolid);

				//Create solid for skirt
				NonParametricBaseFeature oBaseFeature = null;

				oBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oOuterSkirtSolid);

				//Rendering solid
				System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().SkirtColor;
				RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Skirt Color");
				PartFeature oPartFeature;
				// The last feature is taken to be the one CreateSolid just added, so no other
				// feature may be created between these two calls.
				oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
				oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideStyleSource, oRenderStyle);

				//drawing basering on Skirt
				if (skirt.m_pBasering != null)
				{
					// The base ring is drawn at the skirt bottom, before base.Draw3D and before
					// center moves upward.
					DrawBasering3D(oPartDoc, skirt, m_oSkirtBase);
				}

				base.Draw3D(ref center, oPartDoc, active_inp, skirt);

				if(skirt.m_nOrientation == (int)Global.ORIENTATION.UP) //exchanger
				{
					// center is passed by ref. For UP, the next element starts at the top of the
					// skirt, in inches.
					center.Y += fHeight; //for other elements including annotations
				}
			}
			catch
			{
				active_inp.GetLogHandler().WriteLog(skirt.m_nType, skirt.m_strDesc);
			}
		}//end of function

		/// <summary>
		/// Inserting skirt access in skirt
		/// </summary>
		/// <param name="oPartDoc"></param>
		/// <param name="Skirtbody"></param>
		private void DrawHoles(PartDocument oPartDoc, ref SurfaceBody Skirtbody)
		{
			float fRadius = 0;				//Opening Radius
			float fDist = 0;				//distance
			float fAngle = 0;				//angle measured clockwise
			double dOuterAxisDist = 0;
			double dInnerAxisDist = 0;
			double dExposed = 0;			//exposed cone radiud

			if(m_Skirt.m_bHasOpenings && m_Skirt.m_pSkirtAccData != null)
			{
				for(int i = 0; i < m_Skirt.m_pSkirtAccData.m_nNumOpenings; i++)
				{
					fRadius = m_Skirt.m_pSkirtAccData.m_fOpeningData[i,0]/2;
					fDist = m_Skirt.m_pSkirtAccData.m_fOpeningData[i,1];
					fAngle = ConvertLayoutAngle(m_Skirt.m_pSkirtAccData.m_fOpeningData[i,5],0);

					float fHeight = m_Skirt.m_fDistance * Global.FEETOINCH;
					// The value computed here never feeds the cut geometry below.
					float fSupWallThk = m_Skirt.GetInsideDiameter(fDist)/4;
					
					dExposed = m_Skirt.GetInsideDiameter(0.0f)/2;

					// The sqrt below needs fRadius no larger than dExposed, or it would get a
					// negative argument. Openings wider than the shell, and near-zero openings,
					// are skipped rather than cut.
					if( (fRadius > (dExposed)) ||  (fRadius <=0.001f))
						continue;

					if(fAngle > 360.0f )
						continue;

					// Openings placed above the skirt height or below its base are skipped.
					if(fDist > fHeight || fDist < 0)
						continue;

					// dExposed becomes the sagitta of the shell arc that the opening spans, r -
					// sqrt(r^2 - a^2). Example with shell radius 30 and opening radius 6: 30 -
					// sqrt(864) ≈ 0.61. The cutting cylinder is lengthened by this amount on both
					// sides so it clears the curved wall completely.
					dExposed = dExposed - Math.Sqrt(dExposed*dExposed - fRadius*fRadius);

					//as shell edge exposed we are keeping opening almost as circle as much as possible
					//since geometry operations does not deliver this shape also, it spreads equally
					//to other drawn edges resulting in a dense hole
					dOuterAxisDist =  0.5f*SkirtDiameter(fDist/Global.FEETOINCH) + m_Skirt.m_fFinishedThkness + dExposed;
					dInnerAxisDist = 0.5f*SkirtDiameter(fDist/Global.FEETOINCH) - dExposed;

					//NOTE : ORIENTATION in inventor  neglt 90deg rotation about z axis

					//Calculation of Opening Position in Rectangular Coordinate System
					double x , y , z , x1 , y1 , z1;
					y = y1 = fDist + m_oSkirtBase.Y;
					x = m_oSkirtBase.X + dOuterAxisDist*IGlobalRenderer.cosd(fAngle);
					// z is negated so that angles run clockwise in the XZ plane, as the fAngle
					// comment states.
					z = m_oSkirtBase.Z - dOuterAxisDist*IGlobalRenderer.sind(fAngle);
					x1 = m_oSkirtBase.X + dInnerAxisDist*IGlobalRenderer.cosd(fAngle);
					z1 = m_oSkirtBase.Z - dInnerAxisDist*IGlobalRenderer.sind(fAngle);

					Inventor.Application oApp = null;
					try
					{
						// The application the add-in was activated with; null before Activate.
						oApp = IGlobalRenderer.GetApplication();
					}
					catch
					{
					}

					PartComponentDefinition oPartCompDef = null;
					oPartCompDef = oPartDoc.ComponentDefinition;

					//Create the outer cylinder for the cut
					Point oStartPoint = null;
					Point oEndPoint = null;

					oStartPoint = oApp.TransientGeometry.CreatePoint(
											x*IGlobalRenderer.InchtoCmMultiplier, 
											y*IGlobalRenderer.InchtoCmMultiplier, 
											z*IGlobalRenderer.InchtoCmMultiplier);

					oEndPoint = oApp.TransientGeometry.CreatePoint(
											 x1*IGlobalRenderer.InchtoCmMultiplier, 
											 y1*IGlobalRenderer.InchtoCmMultiplier, 
											 z1*IGlobalRenderer.InchtoCmMultiplier);


					SurfaceBody oCylinder = oApp.TransientBRep.CreateSolidCylinderCone(
						oStartPoint, oEndPoint, 
						fRadius * IGlobalRenderer.InchtoCmMultiplier,		//start base radii  
						fRadius * IGlobalRenderer.InchtoCmMultiplier,		//end base radii
						fRadius * IGlobalRenderer.InchtoCmMultiplier,		//open radii
						Missing.Value);										// top radi //not used

					//Perform a Boolean cut to remove the cylinder from Skirt Body
					
					TransientBRep oTempSolid = oApp.TransientBRep;
					// The cut is made in place on Skirtbody, so each opening accumulates on the
					// same body that Draw3D turns into a solid afterwards.
					oTempSolid.DoBoolean(Skirtbody, oCylinder, BooleanTypeEnum.kBooleanTypeDifference);
				}
			}
		}


		///<summary>
		///converting appl layout angle to exchanger orientation according
		///to ZeroDirection and rotation direction
		///exchanger drawing works at orientation EAST means 0 which are default
		///in app in input all possible orientation are present but nothing in drawing
		///there this function converts orienation according to ZeroDirection and
		///rotation direction
		///</summary>
		private float ConvertLayoutAngle(float fAngle, int nDir) 
		{
			float fLayout_Angle = fAngle; 

			//converting angle according to user defined zerodirection and direction of rotation
			if(m_active_inp.m_bVertical)
			{
				switch(m_active_inp.m_nZeroDirection)
				{
					case (int)GalveVio.Global.ORI_VERT_UI.ORI_OUT:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW : break;
								case (int)GalveVio.Global.DIR_ROT.CCW : fLayout_Angle = -fAngle + 360.0f; break;
							}break;
						}
					case (int)GalveVio.Global.ORI_VERT_UI.ORI_RIGHT:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW : fLayout_Angle = fAngle + 180.0f; break;
								case (int)GalveVio.Global.DIR_ROT.CCW : fLayout_Angle = -1 * fAngle + 180.0f; break;
							}break;
						}
					case (int)GalveVio.Global.ORI_VERT_UI.ORI_RIGHT_FRONT:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW : fLayout_Angle += 90.0f; break;
								case (int)GalveVio.Global.DIR_ROT.CCW : fLayout_Angle = -1 * fAngle + 90.0f; break;
							}break;
						}
				}
			}
			else
			{
				switch(m_active_inp.m_nZeroDirection)
				{
					case (int)GalveVio.Global.ORI_HORI_UI.ORI_AXIS:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW : fLayout_Angle = -1 * fAngle + 90.0f; break;
								case (int)GalveVio.Global.DIR_ROT.CCW : fLayout_Angle += 90.0f; break;
							}break;
						}
					case (int)GalveVio.Global.ORI_HORI_UI.ORI_UP:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW   : fLayout_Angle = -fAngle + 270.0f; break;
								case (int)GalveVio.Global.DIR_ROT.CCW : fLayout_Angle =  fAngle - 90.0f; break;
							}break;
						}
					case (int)GalveVio.Global.ORI_HORI_UI.ORI_UP_AXIS:
						{
							switch (m_active_inp.m_nRotationDirection)
							{
								case (int)GalveVio.Global.DIR_ROT.CW : fLayout_Angle = -1 * fAngle; break;
								case (int)GalveVio.Global.DIR_ROT.CCW : break;
							}break;
						}
				}
			}

			//angle fallen are converted to 0-360 range
			if(fLayout_Angle < 0.0f)
				fLayout_Angle = 360 + fLayout_Angle;

			if(fLayout_Angle > 360.0f)
				fLayout_Angle -=360;

			return fLayout_Angle;
		}

		private float SkirtDiameter(float fDistance)
		{
			float fBotDiameter, fTopDiameter;

			// With m_bOD the stored diameters are outside diameters, so two finished thicknesses
			// are taken off to get the inside diameter that the rest of the skirt geometry is
			// built on.
			if(m_Skirt.m_bOD)
			{
				fTopDiameter = m_Skirt.m_fInsideDiameter - 2.0f *m_Skirt.m_fFinishedThkness;
				fBotDiameter = m_Skirt.m_fBaseInDiameter - 2.0f * m_Skirt.m_fFinishedThkness;
			}
			else
			{
				fTopDiameter = m_Skirt.m_fInsideDiameter;
				fBotDiameter = m_Skirt.m_fBaseInDiameter;
			}

			float fHeight = 0.0f;

			if(m_Skirt.m_fDistance != 0.0f)
			{
				// Linear taper of the skirt diameter with height: base diameter at fDistance 0 and
				// top diameter at fDistance equal to m_fDistance, both in the same feet unit.
				// Example with base 60, top 48 and m_fDistance 10: fDistance 5 gives 60 - 12/10*5
				// = 54. A zero m_fDistance returns 0 instead of dividing by zero.
				fHeight = fBotDiameter - (fBotDiameter - fTopDiameter)/m_Skirt.m_fDistance*fDistance;
			}
			
			return fHeight;
		}

		/// <summary>
		/// creates insulation for a skirt
		/// </summary>
		/// <param name="oPartDoc">part document</param>
		/// <param name="pElement">skirt</param>
		/// <param name="center">center</param>
		public override Inventor.ObjectCollection  DrawInsulation3D(PartDocument oPartDoc, 
																	GalveVio.Element pElement, 
																	Inventor.Point center)
		{
			CSkirt pSkirt = (CSkirt)pElement; 

			try
			{
				if(pSkirt.m_pInsulation != null)
				{
					// A zero or negative thickness needs the user's choice. Yes draws with 0.01
					// inches, and No logs the skip and returns without drawing.
					if(pSkirt.m_pInsulation.m_fThkness <= 0.0f)
					{
						string msg = "Insulation Thickness for " 
									+ ((pSkirt.m_strDesc == null || pSkirt.m_strDesc.Trim().Length  == 0)? "Skirt" : pSkirt.m_strDesc) + " is 0.";

						if(MessageBox.Show(msg+"\nDo you want to continue with default thickness = 0.1 inch?", 
							"Insulation Thickness",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							pSkirt.m_pInsulation.m_fThkness = 0.01f;
							// msg already ends in " is 0.", so the logged text repeats that
							// phrase.
							msg += " is 0. So drawn with default thickness 0.01";
							m_active_inp.GetLogHandler().WriteLog("\t" + msg);
						}
						else
						{
							msg += " You choosed to skip drawing with default thickness.";
							m_active_inp.GetLogHandler().WriteLog("\t"+ msg);
							return null;
						}

					}

					//as for skirt insulation should be drawn outside it should be brought IDDIA while skirt
					//drawing is OID then..
					//we are using inside and outside thkness to caclulate outer insulation thickness
					//reduce it again skrirt outer radii to get exact insulation id,od values
				float fOutDia = (pSkirt.m_fBaseInDiameter + 2.0f * pSkirt.m_fFinishedThkness)/2;
				float fInDia = (pSkirt.m_fInsideDiameter +2.0f * pSkirt.m_fFinishedThkness)/2;

					if(pSkirt.m_bOD)
					{
						fOutDia = pSkirt.m_fBaseInDiameter/2;
						fInDia = pSkirt.m_fInsideDiameter/2;
					}

				float fOuterInsulationDia = fOutDia + pSkirt.m_pInsulation.m_fThkness;
				float fInnerInsulationDia = fInDia + pSkirt.m_pInsulation.m_fThkness;
				float fHeight = pSkirt.m_pInsulation.m_fHeight * Global.FEETOINCH;
				float fVerticalShift = pSkirt.m_fDistance * Global.FEETOINCH;

				Inventor.Application oApp = IGlobalRenderer.GetApplication();
				PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				Point oStartPoint = null;
				Point oEndPoint = null;

				switch(pSkirt.m_nOrientation)//at this time used for vertical exchanger and pump
				{
					case (int)Global.ORIENTATION.UP: 
							oStartPoint = oApp.TransientGeometry.CreatePoint(
								center.X*IGlobalRenderer.InchtoCmMultiplier,
								(center.Y + pSkirt.m_pInsulation.m_fDistance*Global.FEETOINCH)*IGlobalRenderer.InchtoCmMultiplier,
								center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
					case (int)Global.ORIENTATION.DOWN: //case when exchanger has a skirt element at bottom
							oStartPoint = oApp.TransientGeometry.CreatePoint(
													center.X*IGlobalRenderer.InchtoCmMultiplier,
													center.Y*IGlobalRenderer.InchtoCmMultiplier,
													center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
				}

				TransientBRep oTempSolid = oApp.TransientBRep;

				//exchanger draws downward on x-axis beyond zero
				//so its entity must be shifted downwards vertically
				if(pSkirt.m_nOrientation == (int)Global.ORIENTATION.DOWN)
				{
					// For DOWN the insulation is shifted only by its own height, without any
					// offset from a cone.
					oStartPoint.Y -= fHeight*IGlobalRenderer.InchtoCmMultiplier;
					oEndPoint.Y -= fHeight*IGlobalRenderer.InchtoCmMultiplier;
				}

				//Outer Cylinder
				SurfaceBody oOuterCylinder = oApp.TransientBRep.CreateSolidCylinderCone(
					oStartPoint, oEndPoint, 
					fOuterInsulationDia*IGlobalRenderer.InchtoCmMultiplier,
					fOuterInsulationDia*IGlobalRenderer.InchtoCmMultiplier,
					fInnerInsulationDia*IGlobalRenderer.InchtoCmMultiplier,
					Missing.Value );

				//Inner Cylinder
				SurfaceBody oInnerCylinder = oApp.TransientBRep.CreateSolidCylinderCone(
					oStartPoint, oEndPoint, 
					fOutDia * IGlobalRenderer.InchtoCmMultiplier,
					fOutDia * IGlobalRenderer.InchtoCmMultiplier,
					fInDia * IGlobalRenderer.InchtoCmMultiplier,
					Missing.Value );

				//creating shell
				oTempSolid.DoBoolean(oOuterCylinder, oInnerCylinder, BooleanTypeEnum.kBooleanTypeDifference);

				NonParametricBaseFeature oBaseFeature; 

                
				oBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oOuterCylinder);

				//Rendering solid
				System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().InsulationColor;
				RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Insulation");
				PartFeature oPartFeature;
				// The newest feature is assumed to be the insulation solid, as it is for the skirt
				// body.
				oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
				oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideStyleSource, oRenderStyle);

				if(m_active_inp != null)
				{
					pSkirt.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
					IGlobalRenderer.UpdateiPropertes(pSkirt.m_pInsulation.GetProperties(), oPartDoc);
				}

				}
			}
			catch
			{
				m_active_inp.GetLogHandler().WriteLog(	pElement.m_nType, 
													pSkirt.m_strDesc,
													"Insulation",
													pSkirt.m_pInsulation.m_strDetailID);
			}

			// The return value is always null, whether drawing succeeded, was skipped or failed.
			return null;
		}///end of function DrawInsulation3D

		/// <summary>
		/// creates basering for a skirt
		/// </summary>
		/// <param name="oPartDoc">part document</param>
		/// <param name="pElement">skirt</param>
		/// <param name="center">start center</param>
		public void DrawBasering3D(PartDocument oPartDoc, GalveVio.Element pElement, Inventor.Point center)
		{
			CSkirt pSkirt = (CSkirt) pElement;

			try
			{
				//keeping a sane lugstart angle
				if(pSkirt.m_pBasering.m_fLugStartAngle < -360.0f || 
					pSkirt.m_pBasering.m_fLugStartAngle > 360.0f)
				{
					pSkirt.m_pBasering.m_fLugStartAngle = 0.0f;
				}

				//dimension
				float fInnerRadial = pSkirt.m_pBasering.m_fInsideDiameter/2;
				float fOuterRadial = pSkirt.m_pBasering.m_fOutsideDiameter/2;
				float fBaseRingHeight = pSkirt.m_pBasering.m_fThkness;					//thickness of the baseRing

				IMyCreateCylinder oCylinder = new IMyCreateCylinder();
				Inventor.Point oPoint;

				//location
				IPoint oBottom = new IPoint();					//bottom location
				IPoint oMiddle = new IPoint();					//origin of baseRing elements,start of gusset
				IPoint oTop = new IPoint();						//location of gusset

				//setting locations
				oBottom.Set(0.0,0.0,0.0);
				// oMiddle lies one ring thickness below the origin, so the base plate's top face
				// is at center.Y. oTop is the gusset height above that face, where the top plate
				// starts.
				oMiddle.Set(oBottom.X,oBottom.Y - pSkirt.m_pBasering.m_fThkness,oBottom.Z);
				oTop.Set(oMiddle.X,oMiddle.Y + pSkirt.m_pBasering.m_fThkness + pSkirt.m_pBasering.m_fGussetHeight,oMiddle.Z);
				
				//finding top and bot dia of skirt
				float fSkirtTopDia = SkirtDiameter(pSkirt.m_pBasering.m_fGussetHeight / Global.FEETOINCH) + 2*pSkirt.m_fFinishedThkness;
				float fSkirtBotDia = fSkirtTopDia + pSkirt.m_pBasering.m_fRadialWidth*2;

				//calculating radials in centimetre
				float fTopInnerRadial = pSkirt.m_pBasering.m_fInsideDiameter/2;
				float fTopOuterRadial = pSkirt.m_pBasering.m_fOutsideDiameter/2;
				float fTopRadial =(float)fSkirtTopDia/2; 
				float fBottomRadial =(float)fSkirtBotDia/2;

				//creating angle per degree
				float fDegreePerBolt = (2*(float)Math.PI/pSkirt.m_pBasering.m_nNumBolt);			

				float fSkirtBaseDia = (pSkirt.m_fBaseInDiameter + (2*pSkirt.m_fFinishedThkness))/2;

				if(pSkirt.m_bOD)
				{
					fSkirtBaseDia = pSkirt.m_fBaseInDiameter/2;
				}

				//creating Inventor Point Collection
				Inventor.Application oApp = IGlobalRenderer.GetApplication();
				Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				TransientObjects oTransientObjects = IGlobalRenderer.GetApplication().TransientObjects;
				ObjectCollection oPartCollection = oTransientObjects.CreateObjectCollection(Missing.Value);

				//common for all types
				//baseRing Start
				SurfaceBody oRing;
				ObjectCollection oPartialCollection = null;

				Inventor.Point oStartPoint = null;
				Inventor.Point oEndPoint = null;
										
				//add Base plate
				oStartPoint = oApp.TransientGeometry.CreatePoint(
												(center.X + oMiddle.X)*IGlobalRenderer.InchtoCmMultiplier,
												(center.Y + oMiddle.Y)*IGlobalRenderer.InchtoCmMultiplier,
												(center.Z + oMiddle.Z)*IGlobalRenderer.InchtoCmMultiplier);

				oEndPoint = oApp.TransientGeometry.CreatePoint(
												(center.X + oMiddle.X)*IGlobalRenderer.InchtoCmMultiplier,
												(center.Y + (oMiddle.Y + pSkirt.m_pBasering.m_fThkness))*IGlobalRenderer.InchtoCmMultiplier,
												(center.Z + oMiddle.Z)*IGlobalRenderer.InchtoCmMultiplier);

				oRing = oCylinder.Insert_Cylinder(oPartDoc, oStartPoint, oEndPoint, fOuterRadial, fInnerRadial);
				oPartCollection.Add(oRing);
				
				if(pSkirt.m_pBasering.m_nType == (int)Global.BASERING_TYPE.LUG) //lug
				{
					oStartPoint = oApp.TransientGeometry.CreatePoint(
													(center.X + oTop.X)*IGlobalRenderer.InchtoCmMultiplier,
													(center.Y + oTop.Y)*IGlobalRenderer.InchtoCmMultiplier,
													(center.Z + oTop.Z)*IGlobalRenderer.InchtoCmMultiplier);

					oEndPoint = oApp.TransientGeometry.CreatePoint(
													(center.X + oTop.X)*IGlobalRenderer.InchtoCmMultiplier,
													(center.Y + (oTop.Y + pSkirt.m_pBasering.m_fTopplateThkness))*IGlobalRenderer.InchtoCmMultiplier,
													(center.Z + oTop.Z)*IGlobalRenderer.InchtoCmMultiplier);

					oRing = oCylinder.Insert_Cylinder(oPartDoc, oStartPoint, oEndPoint, fBottomRadial, fTopRadial);
					oPartCollection.Add(oRing);
				}
				else if (pSkirt.m_pBasering.m_nType == (int)Global.BASERING_TYPE.SNUBBER)   //snubber
				{
					float fWidthAngle = pSkirt.m_pBasering.m_fTopplateWidth/2;
					// Half the plate width divided by the radius gives a half angle in radians
					// (arc length over radius). It is converted to degrees per segment below.
					float fWidthHalf = fWidthAngle/fTopRadial;

					for(int i = 0; i < pSkirt.m_pBasering.m_nNumBolt; i++)
					{
						float fStart = (i * fDegreePerBolt - fWidthHalf)/((float)Math.PI/180);
						float fEnd = (i * fDegreePerBolt + fWidthHalf)/((float)Math.PI/180);

						//creates a partial cylinder for snubber type
						IPoint oTopPoint = new IPoint();
						oTopPoint.Set(center.X + oTop.X,center.Y + oTop.Y,center.Z + oTop.Z);
						oPartialCollection = oCylinder.CreatePartialCylinder(oPartDoc, 
														oTopPoint, 
														fTopRadial, 
														fBottomRadial, 
														pSkirt.m_pBasering.m_fTopplateThkness, 
														2 *Global.m_gnSides, 1, 
														fStart, fEnd);

						foreach(Object oSolid2 in oPartialCollection)
						{
							oPartCollection.Add(oSolid2);
						}

					}///end for
				}///end snubber

				// Only ring types numbered above 1 get gussets. Each bolt gets a pair of gussets
				// placed ±fWidthHalf around its angle, with 57.2958 converting radians to degrees.
				if(pSkirt.m_pBasering.m_nType > 1)//for not collar
				{
					oPoint = null;
					// This point is given in inches, unlike the cm points used for the base plate,
					// and InsertGusset converts it by the same factor when it builds sketches.
					oPoint = oApp.TransientGeometry.CreatePoint(	
						center.X + oMiddle.X, 
						center.Y + oMiddle.Y + pSkirt.m_pBasering.m_fThkness, 
						center.Z + oMiddle.Z);

					float fWidthAngle = pSkirt.m_pBasering.m_fGussetDistance/2;
					float fWidthHalf = fWidthAngle/fInnerRadial;

					for(int i = 0; i < pSkirt.m_pBasering.m_nNumBolt; i++)
					{
						oPartialCollection = InsertGusset(oPartDoc, oPoint, pElement, fSkirtBaseDia, fTopRadial,(i * fDegreePerBolt - fWidthHalf)*57.2958f);

						foreach(Object oSolid2 in oPartialCollection)
						{
							oPartCollection.Add(oSolid2);
						}

						oPartialCollection = InsertGusset(oPartDoc, oPoint, pElement, fSkirtBaseDia, fTopRadial ,(i * fDegreePerBolt + fWidthHalf)*57.2958f);

						foreach(Object oSolid2 in oPartialCollection)
						{
							oPartCollection.Add(oSolid2);
						}
					}///end for
				}

				//split all solids
				//create a workplane parallel to the xz plane
				TransientGeometry oGeometry = oApp.TransientGeometry;

				// A work axis along Y through center serves as the pivot. Rotating the whole
				// collection by the converted lug start angle places the bolts, and a 0° angle
				// leaves everything where it is.
				WorkPlane oWorkPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(
										oPartCompDef.WorkPlanes[3], 
										center.Z * IGlobalRenderer.InchtoCmMultiplier, 
										true);

				//Create a sketch on the workplane
				PlanarSketch oSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);

				//Create two sketch points
				SketchPoint oSketchPoint1 = oSketch.SketchPoints.Add(
											oGeometry.CreatePoint2d( 
													center.X * IGlobalRenderer.InchtoCmMultiplier, 
													center.Y * IGlobalRenderer.InchtoCmMultiplier), 
											true);

				SketchPoint oSketchPoint2 = oSketch.SketchPoints.Add(
												oGeometry.CreatePoint2d( 
														center.X * IGlobalRenderer.InchtoCmMultiplier, 
														(center.Y+1) * IGlobalRenderer.InchtoCmMultiplier), 
												true);

				//Create a sketch line from the two sketch points
				SketchLine oSketchLine = oSketch.SketchLines.AddByTwoPoints(oSketchPoint1, oSketchPoint2);

				//could have used the workaxis from workplane since active plane only
				WorkAxis oWorkAxis = oPartCompDef.WorkAxes.AddByLine(oSketchLine, true);

				//hide the original sketch for clarity
				oSketch.Visible = false;

				//split
				MoveDefinition oMovedefinition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(oPartCollection);
				
				//if 0 degree given then no effect
				oMovedefinition.AddRotateAboutAxis(	
					oWorkAxis,
					true, 
					-Global.DegreeToRadian(Global.ConvertLayoutAngle(pSkirt.m_pBasering.m_fLugStartAngle, 0,m_active_inp))
					);//angle
				
				MoveFeature oMF=  oPartCompDef.Features.MoveFeatures.Add(oMovedefinition);
			}
			catch
			{
				m_active_inp.GetLogHandler().WriteLog(pSkirt.m_nType,
													pElement.m_strDesc,
													"Basering on Skirt",
												pSkirt.m_pBasering.m_strDetailID);
			}

		}///end of function

		/// <summary>
		/// Creates a gusset
		/// </summary>
		/// <param name="oPartDoc">part document</param>
		/// <param name="center">bottom center of gusset, used for calculating bottom and top points for gussets</param>
		/// <param name="pElement">Skirt Element</param>
		/// <param name="bpRadius">Inner Radius of base ring</param>
		/// <param name="tpRadius">Outer Radius of top plate</param>
		/// <param name="angle">angle from x</param>
		public Inventor.ObjectCollection InsertGusset(	PartDocument oPartDoc, 
														Inventor.Point center, 
														GalveVio.Element pElement,
														float bpRadius, 
														float tpRadius,
														float angle)
		{
			CSkirt pSkirt = (CSkirt) pElement;

			// Half the thickness divided by the radius gives the half angle in radians, converted
			// to degrees below. Example with thickness 1 and radius 30: 0.5/30 rad ≈ 0.95°.
			float fGussetThkness = pSkirt.m_pBasering.m_fGussetThkness/2/bpRadius;
			float fTopPlateWidth = pSkirt.m_pBasering.m_fGussetWidthTop;
			float fBottomPlateWidth = pSkirt.m_pBasering.m_fGussetWidth;

			//location
			IPoint oBottom = new IPoint();					//bottom location
			IPoint oTop = new IPoint();						//top location

			//setting locations
			oBottom.Set(0.0,0.0,0.0);
			oTop.Set(oBottom.X,oBottom.Y + pSkirt.m_pBasering.m_fGussetHeight,oBottom.Z);

			//setting fr polar vectors
			int i =0;
			IPoint[] pts = new IPoint[8];
			for(i=0; i<8; i++)
				pts[i] = new IPoint();

			fGussetThkness *= 57.2958f;

			IGlobalRenderer.GeneratePointOnCircle(ref pts[0], oBottom, bpRadius, 1, angle + fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[1], oBottom, bpRadius + fBottomPlateWidth, 1, angle + fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[2], oTop, tpRadius, 1, angle + fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[3], oTop, tpRadius + fTopPlateWidth, 1, angle + fGussetThkness);

			IGlobalRenderer.GeneratePointOnCircle(ref pts[4], oBottom, bpRadius, 1, angle - fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[5], oBottom, bpRadius + fBottomPlateWidth, 1, angle - fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[6], oTop, tpRadius, 1, angle - fGussetThkness);
			IGlobalRenderer.GeneratePointOnCircle(ref pts[7], oTop, tpRadius + fTopPlateWidth, 1, angle - fGussetThkness);

			Inventor.Application oApp = IGlobalRenderer.GetApplication();
			PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
			Inventor.TransientGeometry oTransientGeometry = oApp.TransientGeometry;

			TransientObjects oTransientObjects = IGlobalRenderer.GetApplication().TransientObjects;
			ObjectCollection oPartCollection = oTransientObjects.CreateObjectCollection(Missing.Value);

			// The sketch planes are offset from WorkPlanes[2] by the Y heights of the bottom and
			// top points. Each quadrilateral is drawn in that plane's X/Z coordinates.
			WorkPlane oFirstWorkPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(
										oPartCompDef.WorkPlanes[2], 
										(center.Y + pts[0].Y)*IGlobalRenderer.InchtoCmMultiplier, 
										true);

			PlanarSketch oFirstSketch = oPartCompDef.Sketches.Add(oFirstWorkPlane, false);
			
			//create 4 sketch points on first plane
			SketchPoint[] oSketchPoints = new SketchPoint[4];
			SketchLine[] oSketchLines = new SketchLine[4];
			Profile oSilhouetteProfile = null;

			oSketchPoints[0] = oFirstSketch.SketchPoints.Add(
				oTransientGeometry.CreatePoint2d( 
										(center.X + pts[0].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[0].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints[1] = oFirstSketch.SketchPoints.Add(
				oTransientGeometry.CreatePoint2d( 
										(center.X + pts[1].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[1].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints[2] = oFirstSketch.SketchPoints.Add(
				oTransientGeometry.CreatePoint2d( 
										(center.X + pts[5].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[5].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints[3] = oFirstSketch.SketchPoints.Add(
				oTransientGeometry.CreatePoint2d( 
											(center.X + pts[4].X)*IGlobalRenderer.InchtoCmMultiplier, 
											(center.Z + pts[4].Z)*IGlobalRenderer.InchtoCmMultiplier), 
											true);

			// The points go in order around the outline (inner, outer, outer, inner) so that the
			// four lines form a closed, non-crossing profile for AddForSolid.
			oSketchLines[0] = oFirstSketch.SketchLines.AddByTwoPoints(oSketchPoints[0],oSketchPoints[1]);
			oSketchLines[1] = oFirstSketch.SketchLines.AddByTwoPoints(oSketchPoints[1],oSketchPoints[2]);
			oSketchLines[2] = oFirstSketch.SketchLines.AddByTwoPoints(oSketchPoints[2],oSketchPoints[3]);
			oSketchLines[3] = oFirstSketch.SketchLines.AddByTwoPoints(oSketchPoints[3],oSketchPoints[0]);

			oSilhouetteProfile = oFirstSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
			
			//************** second profile

			//create a workplane parallel to the xz plane
            WorkPlane oSecondWorkPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(
										oPartCompDef.WorkPlanes[2], 
										(center.Y + pts[2].Y)*IGlobalRenderer.InchtoCmMultiplier, 
										true);

			//Create a sketch on the workplane
			PlanarSketch oSecondSketch = oPartCompDef.Sketches.Add(oSecondWorkPlane, false);

			SketchPoint[] oSketchPoints2 = new SketchPoint[4];
			SketchLine[] oSketchLines2 = new SketchLine[4];

			//Create four sketch points
			oSketchPoints2[0] = oSecondSketch.SketchPoints.Add(
										oTransientGeometry.CreatePoint2d(
										(center.X + pts[2].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[2].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints2[1] = oSecondSketch.SketchPoints.Add(
										oTransientGeometry.CreatePoint2d(
										(center.X + pts[3].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[3].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints2[2] = oSecondSketch.SketchPoints.Add(
										oTransientGeometry.CreatePoint2d(
										(center.X + pts[7].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[7].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			oSketchPoints2[3] = oSecondSketch.SketchPoints.Add(
										oTransientGeometry.CreatePoint2d(
										(center.X + pts[6].X)*IGlobalRenderer.InchtoCmMultiplier, 
										(center.Z + pts[6].Z)*IGlobalRenderer.InchtoCmMultiplier), 
										true);

			//Create four sketch lines
			oSketchLines2[0] = oSecondSketch.SketchLines.AddByTwoPoints(oSketchPoints2[0], oSketchPoints2[1]);
			oSketchLines2[1] = oSecondSketch.SketchLines.AddByTwoPoints(oSketchPoints2[1], oSketchPoints2[2]);
			oSketchLines2[2] = oSecondSketch.SketchLines.AddByTwoPoints(oSketchPoints2[2], oSketchPoints2[3]);
			oSketchLines2[3] = oSecondSketch.SketchLines.AddByTwoPoints(oSketchPoints2[3], oSketchPoints2[0]);

			Profile oSecondProfile = oSecondSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);

			//------------------------

			ObjectCollection profileColl = null;
			profileColl = oApp.TransientObjects.CreateObjectCollection(Missing.Value);
			profileColl.Add(oSilhouetteProfile);
			profileColl.Add(oSecondProfile);

            // kNewBodyOperation keeps every gusset as its own body, so the caller can add them to
            // the move collection.
            LoftDefinition oLD1 = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(
															profileColl, 
															PartFeatureOperationEnum.kNewBodyOperation);

			LoftFeature oLF1 = oPartCompDef.Features.LoftFeatures.Add(oLD1);

			//fill buffer with gussets
			for(i = 1; i <= oLF1.SurfaceBodies.Count; i++)
				oPartCollection.Add(oLF1.SurfaceBodies[i]);
			
            return oPartCollection; 

		}///end of function

		/// <summary>
		/// draws lining for a skirt
		/// </summary>
		/// <param name="oPartDoc">part document</param>
		/// <param name="pElement">Skirt</param>
		/// <param name="center">center</param>
		public override void DrawLining3D(PartDocument oPartDoc, GalveVio.Element pElement, Inventor.Point center)
		{
			CSkirt pSkirt = (CSkirt)pElement;

            if (pSkirt.m_pLining != null)
            {
				float fOutDia = pSkirt.m_fBaseInDiameter/2;
				float fInDia = pSkirt.m_fInsideDiameter/2;

				if(pSkirt.m_bOD)
				{
					fOutDia = pSkirt.m_fBaseInDiameter/2 - pSkirt.m_fFinishedThkness;
					fInDia = pSkirt.m_fInsideDiameter/2 - pSkirt.m_fFinishedThkness;
				}

                //as we are making skirt shell OD, lining id od calculated using skirt inner dia
				float fOuterLiningDia = fInDia - pSkirt.m_pLining.m_fThkness;
				float fInnerLiningDia = fOutDia - pSkirt.m_pLining.m_fThkness;
				float fHeight = pSkirt.m_pLining.m_fHeight * Global.FEETOINCH;
				float fVerticalShift = pSkirt.m_fDistance * Global.FEETOINCH;

				Inventor.Application oApp = IGlobalRenderer.GetApplication();
				PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				Point oStartPoint = null;
				Point oEndPoint = null;

				switch(pSkirt.m_nOrientation)// using for vertical exchanger and pump
				{
					case (int)Global.ORIENTATION.UP: 
							oStartPoint = oApp.TransientGeometry.CreatePoint(
								center.X*IGlobalRenderer.InchtoCmMultiplier,
								(center.Y + pSkirt.m_pLining.m_fDistance*Global.FEETOINCH)*IGlobalRenderer.InchtoCmMultiplier,
								center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
					case (int)Global.ORIENTATION.DOWN: //case when exchanger has a skirt element at bottom
							oStartPoint = oApp.TransientGeometry.CreatePoint(
													center.X*IGlobalRenderer.InchtoCmMultiplier,
													center.Y*IGlobalRenderer.InchtoCmMultiplier,
													center.Z*IGlobalRenderer.InchtoCmMultiplier);
							oEndPoint = oApp.TransientGeometry.CreatePoint(
													oStartPoint.X,
													oStartPoint.Y + fHeight*IGlobalRenderer.InchtoCmMultiplier,
													oStartPoint.Z);
							break;
				}

				TransientBRep oTempSolid = oApp.TransientBRep;

				//exchanger draws downward on x-axis beyond zero
				//so its entity must be shifted downwards vertically
				if(pSkirt.m_nOrientation == (int)Global.ORIENTATION.DOWN)
				{
					// As for insulation, a DOWN lining is shifted only by its own height.
					oStartPoint.Y -= fHeight*IGlobalRenderer.InchtoCmMultiplier;
					oEndPoint.Y -= fHeight*IGlobalRenderer.InchtoCmMultiplier;
				}

				//Outer Cylinder
				SurfaceBody oOuterCylinder = oApp.TransientBRep.CreateSolidCylinderCone(
					oStartPoint, oEndPoint, 
					fOutDia*IGlobalRenderer.InchtoCmMultiplier,
					fOutDia*IGlobalRenderer.InchtoCmMultiplier,
					fInDia*IGlobalRenderer.InchtoCmMultiplier,
					Missing.Value );

				//Inner Cylinder
				SurfaceBody oInnerCylinder = oApp.TransientBRep.CreateSolidCylinderCone(
					oStartPoint, oEndPoint, 
					fInnerLiningDia * IGlobalRenderer.InchtoCmMultiplier,
					fInnerLiningDia * IGlobalRenderer.InchtoCmMultiplier,
					fOuterLiningDia * IGlobalRenderer.InchtoCmMultiplier,
					Missing.Value );

				//creating shell
				oTempSolid.DoBoolean(oOuterCylinder, oInnerCylinder, BooleanTypeEnum.kBooleanTypeDifference);

				NonParametricBaseFeature oBaseFeature; 

                
				oBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oOuterCylinder);

				//Rendering solid
				System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().LiningColor;
				RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Lining");
				PartFeature oPartFeature;
				oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
				oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideStyleSource, oRenderStyle);
            }
		
		}///end of function
		
	}//END OF CLASS ISkirt
}//End of namespace
