/*
 * Holds the input for a lifting lug on a vessel element: lug and hole geometry, weld sizes,
 * optional pad and slot dimensions, load factors, sling data and one material record per design
 * code family. The full constructor copies its arguments into fields. GetDiameterofParentAtLug
 * walks the document's element list to find the diameter and thickness of the element at a given
 * distance. UpdateiProperties converts the stored dimensions to display units and adds them, with
 * the material that matches Global.g_nDesignCode, to the property dictionary.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace GalveVio
{
    public class CLiftingLug : CDetail
    {
        public float m_fLayoutAngle;
        public float m_fContactWidth;  //w 
        public float m_fHoleDiameter;  //DH Nominal hole diameter
        public float m_fArcRadius;     //ro
        public float m_fHeightToHole;  // E
        public float m_fOffsetToCenterofHole;  //Y
        public float m_fFilletWeldThickness;   //tw1
        public float m_fWeldLengthWL;
        public float m_fWeldLengthWB;
        public float m_fCollarThickness;       //tc
        public float m_fLugThickness;          //tm
        public float m_fOccasionalLoadFactor;
        public float m_fImpactFactor;
        public float m_fCircWidthpad;      //w0
        public float m_fLongLengthPad;     // L0
        public float m_fPadThickness;      //t0
        public float m_fPadWeldSize;
        public float m_fSlotRadius;        //r1
        public float m_fSlotHeight;        //h
        public string m_strLugMaterial;
        public bool m_bPadPresent;
        public bool m_bLugSlotted;
        /// <summary>
        /// Both material objects are stored, but UpdateiProperties reads m_mat only when
        /// Global.g_nDesignCode is below 2 and m_bsmat for any other code.
        /// </summary>
        public CMat m_mat;                // ASME
        public CBSMat m_bsmat;               // BS    
        public int m_nType;    // if Lug is elliptical type, add by sacrificed nHoleNumber
        public int m_nLugs;
        public float m_fCollarDiameter;
        public float m_fNormalForce;
        public int  m_nSlingAngle;
        public bool m_bFlat;

        /// <summary>
        /// Leaves every field at its default and, unlike the full constructor, adds no parent codes
        /// to m_validParents.
        /// </summary>
        public CLiftingLug()
        {

        }
        /// <summary>
        /// Copies each argument into its field. The parameter order differs from the field order
        /// (type and materials come first), and CLiftingLugDB passes values by position, so the two
        /// lists must be kept in step.
        /// </summary>
        public CLiftingLug(int nFromNode
                    , string strDetailID
                    , float fDistance
                    , int   nType       //Type of the lifting lug
                    , CMat     mat
                    , CBSMat   bsmat
                    , float fLayoutAngle
                    , float fContactWidth  
                    , float fHoleDiameter  
                    , float fArcRadius     
                    , float fHeightToHole   
                    , float fOffsetToCenterofHole  
                    , float fFilletWeldThickness   
                    , float fWeldLengthWL
                    , float fWeldLengthWB
                    , float fCollarThickness       //tc
                    , float fLugThickness          //tm
                    , float fOccasionalLoadFactor
                    , float fImpactFactor
                    , float fCircWidthpad      //w0
                    , float fLongLengthPad     // L0
                    , float fPadThickness      //t0
                    , float fPadWeldSize
                    , float fSlotRadius        //r1
                    , float fSlotHeight        //h
                    , string strLugMaterial
                    , bool bPadPresent
                    , bool bLugSlotted
                    ,int   nLugs
                    ,float fCollarDiameter
                    ,float fNormalForce
                    ,int nSlingAngle
            )
            : base(nFromNode, strDetailID, fDistance)
        {

              m_fLayoutAngle = fLayoutAngle;
              m_fContactWidth = fContactWidth;  //w 
              m_fHoleDiameter = fHoleDiameter;  //DH Nominal hole diameter
              m_fArcRadius = fArcRadius;    //ro
              m_fHeightToHole = fHeightToHole;  // E
              m_fOffsetToCenterofHole =  fOffsetToCenterofHole;  //Y
              m_fFilletWeldThickness = fFilletWeldThickness;   //tw1
              m_fWeldLengthWL = fWeldLengthWL;
              m_fWeldLengthWB = fWeldLengthWB;
              m_fCollarThickness = fCollarThickness ;      // tc
              m_fLugThickness = fLugThickness ;            // tm
              m_fOccasionalLoadFactor = fOccasionalLoadFactor ;
              m_fImpactFactor = fImpactFactor;
              m_fCircWidthpad = fCircWidthpad ;   //w0
              m_fLongLengthPad = fLongLengthPad ;   // L0
              m_fPadThickness = fPadThickness ;    //t0
              m_fPadWeldSize = fPadWeldSize ;
              m_fSlotRadius = fSlotRadius ;      //r1
              m_fSlotHeight = fSlotHeight ;       //h
              m_strLugMaterial = strLugMaterial ;
              m_bPadPresent = bPadPresent ;
              m_bLugSlotted = bLugSlotted ;
              m_nType = nType;

              m_mat = mat;              // ASME
              m_bsmat = bsmat;             // BS
              m_nLugs = nLugs;
              m_fCollarDiameter =  fCollarDiameter ;
              m_fNormalForce =  fNormalForce;

              m_nSlingAngle = nSlingAngle;
            // Only parent codes 1 to 3 are registered, fewer than the leg and lining details
            // accept.
            m_validParents.Add(1);
            m_validParents.Add(2);
            m_validParents.Add(3);
        }
 
    
        /// <summary>
        /// Both ref outputs are reset to 0 first, so if no element reaches fDistance the caller
        /// gets 0 for both. fIn is a running end position built from each element's m_fDistance
        /// times 12, so fDistance must be in those scaled units: with element distances 10 and 5,
        /// fIn becomes 120 then 180, and fDistance 150 selects the second element.
        /// </summary>
        public void GetDiameterofParentAtLug(CInput pDoc, float fDistance, ref float fDiameter, ref float fThickness)
        {
            Element pElement = null;
            List<Element>  list =pDoc.GetElementList();
            fThickness = 0;
            fDiameter = 0;
            float  fIn;
            fIn = 0;
            
          for(int i=0; i< list .Count; i++)
          {
              pElement = list[i];
              if (pElement != null)
              {
                  // The position is advanced before the test, so each element is matched by its
                  // far end, not its start.
                  fIn += pElement.m_fDistance * 12;
                  // Type code 5 is cast to CCone. For a non-concentric cone both branches give
                  // m_fToEndDiameter minus m_fInsideDiameter: inside 48 and end 60 give 12, inside
                  // 60 and end 48 give -12.
                  if (pElement.type() == 5)
                  {
                      if (((CCone)pElement).m_chIsConcentric == 'N')
                      {
                          if (pElement.m_fInsideDiameter < ((CCone)pElement).m_fToEndDiameter)
                              fDiameter = (float)Math.Abs(((CCone)pElement).m_fToEndDiameter - pElement.m_fInsideDiameter);
                          else
                              fDiameter = -(float)Math.Abs(((CCone)pElement).m_fToEndDiameter - pElement.m_fInsideDiameter);
                      }
                  }

                         // get OD of the lug, where OD is the element at L with a dimension Cylindrical Length

                        if( fDistance <= fIn)		// at L
		                { 
			                // The first element whose end reaches fDistance supplies the result
			                // and the loop stops.
			                fThickness = pElement.m_fFinishedThkness;
			                // fDiameter is not reset per element, so an offset left by an earlier
			                // non-concentric cone is still added to the inside diameter of the
			                // element found here.
			                fDiameter = fDiameter + pElement.m_fInsideDiameter;
			                // When the element's m_bOD flag is set the thickness output is forced
			                // to 0 while the diameter is still returned.
			                if(pElement.m_bOD)
				                fThickness =0;
			                break;
		                }
               }
            }
         

        }
        /// <summary>
        /// Adds entries to the GetProperties dictionary with Dictionary.Add, which throws on a
        /// repeated key. Every dimension here, collar diameter and weld lengths included, is
        /// multiplied by unit.m_fThkness and labelled with the thickness unit; angles are listed as
        /// stored with a degree label and counts as plain integers.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> dicProperties = GetProperties();
            dicProperties.Add(Properties.Resources.ElementDescription, m_strDetailID);
            dicProperties.Add(Properties.Resources.FromNode, m_nFromNode.ToString());
            string szValue = ((float)(m_fLayoutAngle)).ToString();
            string szDescription = Properties.Resources.LiftingLugLayoutAngle + " deg.";
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fContactWidth * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugContactWidth + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fHoleDiameter * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugHoleDia + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fArcRadius * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugArcRadius + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fHeightToHole * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugHeightToHole + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fOffsetToCenterofHole * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugOffsettocenterofhole + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fFilletWeldThickness * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugFilledWeldThk + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fWeldLengthWL * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugWeldLengthWL + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fWeldLengthWB * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugWeldLengthWB + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fCollarThickness * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugCollartThk + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fLugThickness * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugLugThk + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fCircWidthpad * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugCircWidthPad + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fLongLengthPad * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugLongLengthPad + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fPadThickness * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugPadThk + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fPadWeldSize * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugPadWeldSize + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fSlotRadius * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugslotRadius + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fSlotHeight * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugSlotHeight + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = m_nType.ToString();
            szDescription = Properties.Resources.LiftingLugType;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = m_nLugs.ToString();
            szDescription = Properties.Resources.LiftingLugLugs;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fCollarDiameter * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiftingLugCollarDia + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = m_nSlingAngle.ToString(); ;
            szDescription = Properties.Resources.LiftingLugSlingAngle + " deg.";
            dicProperties.Add(szDescription, szValue ?? "");
            // Design codes below 2 use the ASME record and any other value the BS record; name and
            // density are added only when that record exists and its name is not empty, so a blank
            // material adds neither entry.
            if (Global.g_nDesignCode < 2)		// ASME
            {
                if ((m_mat != null) && (m_mat.m_strName.CompareTo("") != 0))
                {
                    szValue = ((string)m_mat.m_strName ) ?? "";
                    szDescription = Properties.Resources.MaterialName; ;
                    dicProperties.Add(szDescription, szValue ?? "");
                    // Density is added as the raw stored value, with no unit conversion or unit
                    // label.
                    dicProperties.Add(  Properties.Resources.MaterialDensity , m_mat.m_fDensity.ToString ()    );
                }
            }
            else		// BS
            {
                if ((m_bsmat != null) && (m_bsmat.m_strName.CompareTo("") != 0))
                {
                    szValue = ((string)m_bsmat.m_strName) ?? "";
                    szDescription = Properties.Resources.MaterialName; ;
                    dicProperties.Add(szDescription, szValue ?? "");
                    dicProperties.Add(Properties.Resources.MaterialDensity, m_bsmat.m_fDensity.ToString());
                }
            }
        }
    }
}
