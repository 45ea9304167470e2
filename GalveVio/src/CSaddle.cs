/*
 * Holds the data of one saddle detail: a CDetail placed at a node and distance, with the saddle,
 * wear plate, base, rib, web and anchor bolt dimensions, and load values, kept in public fields.
 * The constructor copies every argument into its field, hands the node, detail ID and distance to
 * CDetail, and records the shell geometry code in the inherited valid-parent list.
 * UpdateiProperties later reads a subset of these fields, scales each one by a factor from the
 * CUnit argument, and adds it as text to the dictionary returned by GetProperties. Each key is a
 * resource label followed by the matching CUnitLabel unit text.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalveVio
{
    /// <summary>
    /// The fields are public and unchecked; within this class only the constructor sets them.
    /// </summary>
    public class CSaddle : CDetail
    {
        #region properties 

        public float m_fWidth;//!< width of the saddler. Only used to determine first and second failure model.
        public float m_fHeight;//!< height of the saddle. Only used to determine first and second failure model
        public float m_fContactAngle;//!< contact angle of the wear plate
        public float m_fThkness;//!< thickness of the wear plate
        /// <summary>
        /// UpdateiProperties shows this under the SaddlePlateWidth label after multiplying it by
        /// unit.m_fThkness, as it does the other plate and base lengths.
        /// </summary>
        public float m_fPlateWidth;
        public float m_fPlateThkness;
        /// <summary>
        /// An angle: UpdateiProperties shows it unscaled, with a literal " deg" at the end of the
        /// key, as it does m_fContactAngle.
        /// </summary>
        public float m_fPlateContactAngle;
        public char m_chPerformSaddle;//!< check saddle stress if 'Y' else no
        public float m_fYieldStress;//!< yield stress of the saddle plate. Used to calculate allowable.
        public float m_fEPlate;//!< joint efficiency of the saddle plate. Used to calculate allowable.
        public float m_fBaseLength; //!< saddle base length
        public float m_fBaseThkness;//!< saddle base thickness
        public float m_fBaseWidth;//!< saddle base width
        public int m_nNumRib; //!< number of ribs
        public float m_fRibThkness;//!< rib thickness
        public float m_fWebThkness; //!< saddle web thickness
        public float m_fWebHeight; //!< saddle web height
        public int m_nWebLocation;
        public float m_fDimA; //!< dimension A
        public float m_fDimH;//!< dimension H
        public float m_fMu;
        public float m_fAllowable;//!< allowable of the saddle
        public int m_nNumber;//!< number of anchor bolts that support the compression
        public int m_nNumberTension;//!< numer of anchor bolt that support tension
        public float m_fEdgeDistance; //!< edge of the anchor bolt from edge of the anchor bolt pad
        public float m_fCorrosion; //!< anchor bolt corrosion allowance
        public string m_strBoltMaterial; //!< anchor bolt materials
        /// <summary>
        /// Bolt allowable stress; it is displayed after multiplying by unit.m_fStress.
        /// </summary>
        public float m_fBoltAllowable;
        /// <summary>
        /// Displayed after multiplying by unit.m_fDiameter, not by the thickness factor that most
        /// saddle lengths use.
        /// </summary>
        public float m_fBoltDiameter;
        /// <summary>
        /// Shown as a plain integer under the SaddleThreadSeries label.
        /// </summary>
        public int m_nSeries;
        /// <summary>
        /// Bolt root area; it is displayed after multiplying by unit.m_fArea.
        /// </summary>
        public float m_fArea;
        public bool m_bAnchorBolts; //!< whether the saddle has anchor bolts
        /// <summary>
        /// After construction this refers to the array passed to the constructor itself, not to a
        /// copy.
        /// </summary>
        public string[] m_cCWEData;
        public bool m_bSaddleOnSteel;
        public bool m_bSaddleWearPlmatls;
        public float m_fE_BaseDim;
        public float m_fM1_Ope;
        public float m_fM1_Test;
        public float m_fM2_Ope;
        public float m_fM2_Test;
        public bool m_bWeldedSaddle;
        public float m_fE_OvrSaddle;
        public float m_fE_AtMidSpan;
        /// <summary>
        /// Scaled by unit.m_fLength for display, unlike the saddle dimensions, which use
        /// unit.m_fThkness.
        /// </summary>
        public float m_fTanTanDistance;
        #endregion

        #region constructor and destructor

        /// <summary>
        /// Copies each argument into the field of the same name and passes nFromNode, strDetailID
        /// and fDistance to CDetail. No value is checked, so zero or negative dimensions and counts
        /// are stored as given.
        /// </summary>
        public CSaddle(int nFromNode, string strDetailID, float fDistance, float fWidth, float fHeight,
            float fContactAngle, float fThkness, float fPlateWidth, float fPlateThkness, float fPlateContactAngle,
            char chPerformSaddle, float fYieldStress, float fEPlate, float fBaseLength,
            float fBaseThkness, float fBaseWidth, int nNumRib, float fRibThkness, float fWebThkness,
            float fWebHeight, int nWebLocation, float fDimA, float fDimH, float fMu, float fAllowable,
            int nNumber, int nNumberTension, float fEdgeDistance,
            float fCorrosion, string strBoltMaterial, float fBoltAllowable,
            float fBoltDiameter, int nSeries, float fArea, bool bAnchorBolts,
            ref string[] cCWEData, bool bSaddleOnSteel, bool bSaddleWearPlmatls, float fE_BaseDim,
            float fM1_Ope, float fM1_Test, float fM2_Ope, float fM2_Test, bool bWeldedSaddle,
            float fE_OvrSaddle, float fE_AtMidSpan, float fTanTanDistance)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_fWidth = fWidth;
            m_fHeight = fHeight;
            m_fContactAngle = fContactAngle;
            m_fThkness = fThkness;
            m_fPlateWidth = fPlateWidth;
            m_fPlateThkness = fPlateThkness;
            m_fPlateContactAngle = fPlateContactAngle;
            m_chPerformSaddle = chPerformSaddle;
            m_fYieldStress = fYieldStress;
            m_fEPlate = fEPlate;
            m_fBaseLength = fBaseLength;
            m_fBaseThkness = fBaseThkness;
            m_fBaseWidth = fBaseWidth;
            m_nNumRib = nNumRib;
            m_fRibThkness = fRibThkness;
            m_fWebThkness = fWebThkness;
            m_fWebHeight = fWebHeight;
            m_nWebLocation = nWebLocation;
            m_fDimA = fDimA;
            m_fDimH = fDimH;
            m_fMu = fMu;
            m_fAllowable = fAllowable;
            m_nNumber = nNumber;
            m_nNumberTension = nNumberTension;
            m_fEdgeDistance = fEdgeDistance;
            m_fCorrosion = fCorrosion;
            m_strBoltMaterial = strBoltMaterial;
            m_fBoltAllowable = fBoltAllowable;
            m_fBoltDiameter = fBoltDiameter;
            m_nSeries = nSeries;
            m_fArea = fArea;
            m_bAnchorBolts = bAnchorBolts;
            m_bSaddleOnSteel = bSaddleOnSteel;
            m_bSaddleWearPlmatls = bSaddleWearPlmatls;
            m_fE_BaseDim = fE_BaseDim;
            m_fM1_Ope = fM1_Ope;
            m_fM1_Test = fM1_Test;
            m_fM2_Ope = fM2_Ope;
            m_fM2_Test = fM2_Test;
            m_bWeldedSaddle = bWeldedSaddle;
            m_fE_OvrSaddle = fE_OvrSaddle;
            m_fE_AtMidSpan = fE_AtMidSpan;
            m_fTanTanDistance = fTanTanDistance;
            m_cCWEData = new string[(int)CUtilityClassDefine.CWE_INFO.CWEDataSize];
            // The field now shares the caller's array, so later changes to its entries through
            // either reference are seen by both.
            m_cCWEData = cCWEData;
            // Adds the geoShell code to the inherited m_validParents list for this detail.
            m_validParents.Add((int)CUtilityClassDefine.GEOM.geoShell);
        }

        ~CSaddle() { }
        #endregion

        /// <summary>
        /// Adds display text for this saddle to the dictionary from GetProperties. Each number is
        /// the stored value times a CUnit factor, converted with float.ToString in the current
        /// culture. For example, a width of 12 with unit.m_fThkness = 2 is added as "24".
        /// Dictionary.Add throws if a key is already present, so none of these keys may be in the
        /// dictionary before the call.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // The method returns nothing, so its whole output is the entries it adds to this
            // dictionary.
            Dictionary<string, string> propertyList = GetProperties();
            propertyList.Add(Properties.Resources.ElementDescription, m_strDetailID);
            propertyList.Add(Properties.Resources.FromNode, m_nFromNode.ToString());

            // Width
            string sValue = (m_fWidth * unit.m_fThkness).ToString();
            // Saddle width and height are converted with the thickness factor and label, not the
            // length ones.
            string sKey = global::GalveVio.Properties.Resources.SaddleWidth + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Height
            sValue = (m_fHeight * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SaddleHeight + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Contact angle
            sValue = m_fContactAngle.ToString();
            // Angles are added as stored, with no unit conversion.
            sKey = global::GalveVio.Properties.Resources.SaddleContactAngle + " deg";
            propertyList.Add(sKey, sValue ?? "");
            
            // Plate thickness
            sValue = (m_fPlateThkness * unit.m_fThkness).ToString();
            // Plate thickness and plate width both use the thickness factor.
            sKey = global::GalveVio.Properties.Resources.SaddlePlateThickness + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Plate width
            sValue = (m_fPlateWidth * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SaddlePlateWidth + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Plate contact angle
            sValue = m_fPlateContactAngle.ToString();
            sKey = global::GalveVio.Properties.Resources.SaddlePlateContactAngle + " deg";
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle base length
            sValue = (m_fBaseLength * unit.m_fThkness).ToString();
            // Base length, thickness and width use unit.m_fThkness, as do the rib, web, dimension
            // A, edge distance and corrosion entries further down.
            sKey = global::GalveVio.Properties.Resources.SaddleBaseLength + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle base thickness
            sValue = (m_fBaseThkness * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SaddleBaseThickness + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle base width
            sValue = (m_fBaseWidth * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SaddleBaseWidth + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");
            
            // Number of ribs
            sValue = m_nNumRib.ToString();
            // Counts are added with no unit text in the key.
            sKey = global::GalveVio.Properties.Resources.SaddleNumRib;
            propertyList.Add(sKey, sValue ?? "");
            
            // Rib thickness
            sKey = global::GalveVio.Properties.Resources.SaddleRibThickness + " " + unitLabel.m_strThkness;
            sValue = (m_fRibThkness * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Web thickness
            sKey = global::GalveVio.Properties.Resources.SaddleWebThickness + " " + unitLabel.m_strThkness;
            sValue = (m_fWebThkness * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Web height
            sKey = global::GalveVio.Properties.Resources.SaddleWebHeight + " " + unitLabel.m_strThkness;
            sValue = (m_fWebHeight * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Dimension A
            sKey = global::GalveVio.Properties.Resources.SaddleDimensionA + " " + unitLabel.m_strThkness;
            sValue = (m_fDimA * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");

            // Number of anchor bolts
            sKey = global::GalveVio.Properties.Resources.SaddleBoltNumber;
            // Only m_nNumber is shown; m_nNumberTension is not added.
            sValue = m_nNumber.ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Edge distance
            sKey = global::GalveVio.Properties.Resources.SaddleEdgeDistance + " " + unitLabel.m_strThkness;
            sValue = (m_fEdgeDistance * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Bolt corrosion allowance
            sKey = global::GalveVio.Properties.Resources.SaddleBoltCorrossionAllownace + " " + unitLabel.m_strThkness;
            sValue = (m_fCorrosion * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle bolt material
            sKey = global::GalveVio.Properties.Resources.SaddleBoltMaterial;
            // A null bolt material is added as an empty string.
            sValue = (m_strBoltMaterial) ?? "";
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle Bolt material name
            sKey = global::GalveVio.Properties.Resources.MaterialName;
            // The same bolt material text is added a second time, under the MaterialName key.
            sValue = (m_strBoltMaterial) ?? "";
            propertyList.Add(sKey, sValue?? "");

            // Bolt allowable
            sKey = global::GalveVio.Properties.Resources.SaddleBoltCorrossionStress + " " + unitLabel.m_strStress;
            // The allowable uses the stress factor and label, under the key text of the
            // SaddleBoltCorrossionStress resource.
            sValue = (m_fBoltAllowable * unit.m_fStress).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Saddle bolt diameter
            sKey = global::GalveVio.Properties.Resources.SaddleBoltDiameter + " " + unitLabel.m_strDiameter;
            // The bolt diameter uses the diameter factor and label.
            sValue = (m_fBoltDiameter * unit.m_fDiameter).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Thread series
            sKey = global::GalveVio.Properties.Resources.SaddleThreadSeries;
            sValue = m_nSeries.ToString();
            propertyList.Add(sKey, sValue ?? "");

            // Bolt root area
            sKey = global::GalveVio.Properties.Resources.SaddleBoltRootArea + " " + unitLabel.m_strArea;
            // The root area uses the area factor and label.
            sValue = (m_fArea * unit.m_fArea).ToString();
            propertyList.Add(sKey, sValue ?? "");

            // Dimension E at base
            sKey = global::GalveVio.Properties.Resources.SaddleDimensionEAtBase + " " + unitLabel.m_strThkness;
            // Dimension E at the base uses the thickness factor; m_fE_OvrSaddle and m_fE_AtMidSpan
            // are not added.
            sValue = (m_fE_BaseDim * unit.m_fThkness).ToString();
            propertyList.Add(sKey, sValue ?? "");
            
            // Tan to tan distance
            sKey = global::GalveVio.Properties.Resources.SaddleTanTanDia + " " + unitLabel.m_strLength;
            // The tan-to-tan distance is the only entry here scaled by the length factor. Fields
            // not listed in this method, such as m_fMu, the M1/M2 values, the yield stress and
            // m_bWeldedSaddle, are not added.
            sValue = (m_fTanTanDistance * unit.m_fLength).ToString();
            propertyList.Add(sKey, sValue ?? "");
        }
    }
}
