/*
 * Holds the sizes of a lug support detail as public fields and lists them for display. The
 * constructor only passes the node, detail ID and distance to CDetail, so every lug size starts at
 * its default until a caller assigns it. UpdateiProperties writes the values into the dictionary
 * returned by GetProperties. It scales each value by a factor from CUnit and labels it with the
 * matching text from CUnitLabel.
 */
using System;
using System.Collections.Generic;

namespace GalveVio
{
    /// <summary>
    /// One lug support detail: the number of lugs around the shell and the sizes of their top and
    /// bottom plates, gussets, pad and anchor bolt. The drawing flags are set by the drawer.
    /// </summary>
    public class CLug : CDetail
    {
        public int m_nNumber;              // number of lugs around the shell
        public int m_nType;                // 1 bottom plate, 2 bottom and top plate, 3 full rings
        public float m_fLugAngle;          // layout angle of the first lug
        public float m_fDistMidPoint;
        public float m_fWidth;
        public float m_fWeight;
        public float m_fBoltDiameter;
        public float m_fRootArea;
        public float m_fThreads;
        public float m_fTopWidth;
        public float m_fTopThkness;
        public float m_fTopPlateCircWidth;
        public float m_fBottomWidth;
        public float m_fBottomLength;
        public float m_fBottomThkness;
        public float m_fGussetHeight;
        public float m_fGussetThkness;
        public float m_fGussetDistance;
        public float m_fGussetWidth;
        public float m_fPadWidth;
        public float m_fPadLength;
        public float m_fPadThickness;
        public bool m_bDrawingPad;
        public bool m_bDrawingBottomPlateEdges;
        public bool m_bDrawingTopPlateEdges;

        /// <summary>
        /// Only the base fields are set here. m_nNumber, m_nType and every size stay zero, and the
        /// drawing flags stay false, until a caller assigns them.
        /// </summary>
        public CLug(int nFromNode, string strDetailID, float fDistance)
            : base(nFromNode, strDetailID, fDistance)
        {
        }

        /// <summary>
        /// Fills the property dictionary in a fixed order. Dictionary.Add throws when a key is
        /// already present, so every label built here must be distinct. Calling this on a
        /// dictionary that still holds these labels throws.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> dicProperties = GetProperties();
            dicProperties.Add(Properties.Resources.ElementDescription, m_strDetailID);
            dicProperties.Add(Properties.Resources.FromNode, m_nFromNode.ToString());
            dicProperties.Add(Properties.Resources.LugNumber, m_nNumber.ToString());
            // The lug angle is shown as stored, labelled in degrees, with no unit factor applied.
            dicProperties.Add(Properties.Resources.LugLugAngle + " deg.", m_fLugAngle.ToString());
            // Lengths are multiplied by the diameter factor before display. For example, a stored
            // 10 with a factor of 2 shows as 20.
            dicProperties.Add(Properties.Resources.LugDistMidPoint + " " + unitLabel.m_strDiameter, (m_fDistMidPoint * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugWidth + " " + unitLabel.m_strDiameter, (m_fWidth * unit.m_fDiameter).ToString());
            // Weight is scaled by the force factor, and the root area below by the area factor.
            // Each is labelled with its own unit text.
            dicProperties.Add(Properties.Resources.LugWeigth + " " + unitLabel.m_strForce, (m_fWeight * unit.m_fForce).ToString());
            dicProperties.Add(Properties.Resources.LugBoltDiameter + " " + unitLabel.m_strDiameter, (m_fBoltDiameter * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugRootArea + " " + unitLabel.m_strArea, (m_fRootArea * unit.m_fArea).ToString());
            // The thread count is shown unscaled and with no unit label.
            dicProperties.Add(Properties.Resources.LugThreads, m_fThreads.ToString());
            dicProperties.Add(Properties.Resources.LugTopWidth + " " + unitLabel.m_strDiameter, (m_fTopWidth * unit.m_fDiameter).ToString());
            // Plate and gusset thicknesses use the thickness factor and label instead of the
            // diameter ones.
            dicProperties.Add(Properties.Resources.LugTopThck + " " + unitLabel.m_strThkness, (m_fTopThkness * unit.m_fThkness).ToString());
            dicProperties.Add(Properties.Resources.LugTopPlateCircWidth + " " + unitLabel.m_strDiameter, (m_fTopPlateCircWidth * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugBottomWidth + " " + unitLabel.m_strDiameter, (m_fBottomWidth * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugBottomLength + " " + unitLabel.m_strDiameter, (m_fBottomLength * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugBottomThck + " " + unitLabel.m_strThkness, (m_fBottomThkness * unit.m_fThkness).ToString());
            dicProperties.Add(Properties.Resources.LugGussetHeight + " " + unitLabel.m_strDiameter, (m_fGussetHeight * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugGussetThck + " " + unitLabel.m_strThkness, (m_fGussetThkness * unit.m_fThkness).ToString());
            dicProperties.Add(Properties.Resources.LugGussetDistance + " " + unitLabel.m_strDiameter, (m_fGussetDistance * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugGussetWidth + " " + unitLabel.m_strDiameter, (m_fGussetWidth * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugPadWidth + " " + unitLabel.m_strDiameter, (m_fPadWidth * unit.m_fDiameter).ToString());
            dicProperties.Add(Properties.Resources.LugPadLength + " " + unitLabel.m_strDiameter, (m_fPadLength * unit.m_fDiameter).ToString());
            // Pad thickness is the last entry, so it appears last in the list.
            dicProperties.Add(Properties.Resources.LugPadThck + " " + unitLabel.m_strThkness, (m_fPadThickness * unit.m_fThkness).ToString());
        }
    }
}
