/*
 * CBasering is a CDetail that only holds data. It stores ring diameters and thickness, two
 * material pairs (CMat and CBSMat, one for the ring and one for the bolts), bolt count, circle
 * diameter and root area, gusset, top-plate and tail-lug dimensions, and a set of option flags and
 * allowances. The full constructor copies each argument into its matching public field, and
 * nothing in the class computes with them. UpdateiProperties is its only behaviour and publishes
 * just the detail ID and from-node into the property dictionary obtained from CDetail.
 */
using System;
using System.Collections.Generic;

namespace GalveVio
{
    public class CBasering : CDetail
    {
        /// <summary>
        /// All fields are public and, within this class, are written only by the full constructor;
        /// no range, sign or unit check is made on any of them.
        /// </summary>
        public int m_nType;
        public CMat m_mat;
        public CBSMat m_bsMat;
        public float m_fInsideDiameter;
        public float m_fOutsideDiameter;
        public float m_fThkness;
        public float m_fNominalDiameter;
        public int m_nNumBolt;
        public float m_fCircleDiameter;
        public int m_nThreadType;
        public CMat m_boltMat;
        public CBSMat m_bsboltMat;
        public float m_fBoltCorroAllow;
        public float m_fStrength;
        public float m_fStrength_Fc;
        public float m_fCorroAllow;
        public Char m_chAorD;
        public float m_fRootArea;
        public float m_fTemperature;
        public int m_nMethod;
        public float m_fBoltShearAll;
        public float m_fEPlate;
        public float m_fSyPlate;
        public float m_fGussetThkness;
        public float m_fGussetDistance;
        public float m_fGussetWidth;
        public float m_fGussetWidthTop;
        public float m_fGussetHeight;
        public float m_fTopplateThkness;
        public float m_fTopplateWidth;
        public float m_fRadialWidth;

        /// <summary>
        /// In the constructor's parameter list, the flags and values from here down come after
        /// fRadialWidth and are interleaved with the tail-lug ones, so their positions there differ
        /// from their order here.
        /// </summary>
        public bool m_bEIL;
        public Int32 m_nBoltEIL;
        public bool m_bYldAllowed;
        public float m_fPreLoad;
        public bool m_b75PercentYld;
        public bool m_bUseSkirtStress;
        public bool m_bUseAisi;
        public bool m_bIncFcSbaStress;
        public bool m_bIncWldStr;
        public float m_fTopplateHoleDia;
        public float m_fModularRatio;
        public bool m_bBoltLoadCase;
        public float m_fLugStartAngle;

        public bool m_bPerformTailLug;
        public float m_fTailLugHeight;
        public float m_fTailLugOffset;
        public float m_fTailLugPinHole;
        public float m_fTailLugThickness;
        public float m_fTailLugWeldSize;
        public int m_nRadioTailLugType;
        public float m_fTailDistToHole;

        /// <summary>
        /// Leaves every field at its default (0, false, null, '\0'). Like the full constructor, it
        /// runs CDetail's parameterless constructor, so neither one sets m_nFromNode or
        /// m_strDetailID, which UpdateiProperties reads.
        /// </summary>
        public CBasering()
        {

        }

        /// <summary>
        /// Arguments are positional and their order does not follow the field order. fStrength_Fc,
        /// bsmat and bsboltMat come after fRadialWidth, fGussetWidthTop and fBoltShearAll come near
        /// the end, and fGussetsWidth fills m_fGussetWidth, so an argument shifted onto another
        /// parameter of the same type still compiles and lands in the wrong field.
        /// </summary>
        public CBasering(int nType, CMat mat, float fInsideDiameter, float fOutsideDiameter, float fThkness, float fNominalDiameter,
                         int nNumBolt, float fCircleDiameter, int nThreadType, CMat boltMat, float fBoltCorroAllow, float fStrength,
                         float fCorroAllow, char chAorD, float fRootArea, float fTemperature, int nMethod, float fEPlate,
                         float fSyPlate, float fGussetThkness, float fGussetDistance, float fGussetsWidth, float fGussetHeight,
                         float fTopplateThkness, float fTopplateWidth, float fRadialWidth, float fStrength_Fc, CBSMat bsmat, CBSMat bsboltMat,
                         bool bEIL, Int32 nBoltEIL, bool bPerformTailLug, float fTailLugHeight, float fTailLugOffset, float fTailLugPinHole,
                         float fTailLugThickness, float fTailLugWeldSize, int nRadioTailLugType, bool bYldAllowed, float fPreLoad,
                         bool b75PercentYld, bool bUseSkirtStress, bool bUseAisi, float fGussetWidthTop, bool bIncFcSbaStress, bool bIncWldStr,
                         float fTopplateHoleDia, float fModularRatio, bool bBoltLoadCase, float fLugStartAngle, float fTailDistToHole, float fBoltShearAll)
        {
            m_nType = nType;
            m_mat = mat;
            m_fInsideDiameter = fInsideDiameter;
            m_fOutsideDiameter = fOutsideDiameter;
            m_fThkness = fThkness;
            m_fNominalDiameter = fNominalDiameter;
            m_nNumBolt = nNumBolt;
            m_fCircleDiameter = fCircleDiameter;
            m_nThreadType = nThreadType;
            m_boltMat = boltMat;
            m_fBoltCorroAllow = fBoltCorroAllow;
            m_fStrength = fStrength;
            m_fCorroAllow = fCorroAllow;
            m_chAorD = chAorD;
            m_fRootArea = fRootArea;
            m_fTemperature = fTemperature;
            m_nMethod = nMethod;
            m_fEPlate = fEPlate;
            m_fSyPlate = fSyPlate;
            m_fGussetThkness = fGussetThkness;
            m_fGussetDistance = fGussetDistance;
            m_fGussetWidth = fGussetsWidth;
            m_fGussetHeight = fGussetHeight;
            m_fTopplateThkness = fTopplateThkness;
            m_fTopplateWidth = fTopplateWidth;
            m_fRadialWidth = fRadialWidth;
            m_fStrength_Fc = fStrength_Fc;
            m_bsMat = bsmat;
            m_bsboltMat = bsboltMat;

            m_bEIL = bEIL;
            m_nBoltEIL = nBoltEIL;
            m_bPerformTailLug = bPerformTailLug;
            m_fTailLugHeight = fTailLugHeight;
            m_fTailLugOffset = fTailLugOffset;
            m_fTailLugPinHole = fTailLugPinHole;
            m_fTailLugThickness = fTailLugThickness;
            m_fTailLugWeldSize = fTailLugWeldSize;
            m_nRadioTailLugType = nRadioTailLugType;
            m_bYldAllowed = bYldAllowed;
            m_fPreLoad = fPreLoad;
            m_b75PercentYld = b75PercentYld;
            m_bUseSkirtStress = bUseSkirtStress;
            m_bUseAisi = bUseAisi;
            m_fGussetWidthTop = fGussetWidthTop;
            m_bIncFcSbaStress = bIncFcSbaStress;
            m_bIncWldStr = bIncWldStr;
            m_fTopplateHoleDia = fTopplateHoleDia;
            m_fModularRatio = fModularRatio;
            m_bBoltLoadCase = bBoltLoadCase;
            m_fLugStartAngle = fLugStartAngle;

            m_fTailDistToHole = fTailDistToHole;
            m_fBoltShearAll = fBoltShearAll;
        }

        ~CBasering()
        {

        }

        /// <summary>
        /// Adds the detail ID under the element-description key and the from-node as text to the
        /// dictionary GetProperties returns; Dictionary.Add throws ArgumentException if that
        /// dictionary already holds either key.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> iProperties;
            iProperties = this.GetProperties();
            iProperties.Add(Properties.Resources.ElementDescription, m_strDetailID);
            iProperties.Add(Properties.Resources.FromNode, m_nFromNode.ToString());
        }
    }
}
