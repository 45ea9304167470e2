/*
 * Holds plain data records for a file header and for unit factors and labels, a platform detail
 * that turns its stored values into labelled display strings, and two readers that build platform
 * and ring details from records already split into string fields. Each reader takes a field array,
 * a document (CInput) and a target Element, parses values by fixed field position, builds any
 * material object first and then the detail, and hands the result to AddToList. The document
 * supplies shared state: pDoc.m_cCWEDataDtl is passed into every detail built here, and the ring
 * reader checks pDoc.m_record.m_fVersion to adjust how older records are read. The platform's
 * property output scales each stored value by a factor from CUnit and labels it with the matching
 * CUnitLabel string.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace GalveVio
{
    #region CRecord
    /// <summary>
    /// Header values for a loaded input file, one public field per value. Of these fields, only
    /// m_fVersion is read in this file.
    /// </summary>
    public class CRecord
    {
        public long m_lKey;
        public string m_szCode;
        /// <summary>
        /// CRingDB compares this number against 3.01 and 5 to choose how it reads older ring
        /// records, so a wrong version changes which fields are read as ring width and offset.
        /// </summary>
        public float m_fVersion;
        public long m_lElement;
        public long m_lDetail;
        public long m_lGlobal;
        public long m_lAddition;
        public long m_lHead;
        public long m_lcrcdealer;
        public long m_lcrcfullrun;
        public long m_lcrclimited;
        public int m_nEslNumber;
        public int m_nTubesheetLoadCaseRecs;
        public int m_nTubesheetMainRecs;
    }
    #endregion

    #region CUnit
    /// <summary>
    /// Conversion factors paired with label strings. UpdateiProperties multiplies a stored value by
    /// a float factor to get the shown number. The m_sz labels sit beside the factors but are only
    /// read by CUnitLabel.Convert.
    /// </summary>
    public class CUnit
    {
        /// <summary>
        /// Also used as a divisor for per-length quantities. A zero value makes the float division
        /// give infinity or NaN rather than throwing.
        /// </summary>
        public float m_fLength;
        public float m_fForce;
        public float m_fMass;
        public float m_fArea;
        public float m_fMoment;
        public float m_fStress;
        public float m_fTemperature;
        public float m_fOffset;
        public float m_fPressure;
        public float m_fModulus;
        public float m_fPipeDensity;
        public float m_fInsulDensity;
        public float m_fFluidDensity;
        public float m_fWindSpeed;
        public float m_fTrayWeight;
        public float m_fInertia;
        public float m_fGLoad;
        public float m_fWindLoad;
        public float m_fElevation;
        public float m_fVolume;
        public float m_fDiameter;
        public float m_fThkness;
        public string m_szName;
        public string m_szNominal;
        public string m_szLength;
        public string m_szForce;
        public string m_szMass;
        public string m_szArea;
        public string m_szMoment;
        public string m_szStress;
        public string m_szTemperature;
        public string m_szOffset;
        public string m_szPressure;
        public string m_szModulus;
        public string m_szPipeDensity;
        public string m_szInsulDensity;
        public string m_szFluidDensity;
        public string m_szWindSpeed;
        public string m_szTrayWeight;
        public string m_szInertia;
        public string m_szGLoad;
        public string m_szWindLoad;
        public string m_szElevation;
        public string m_szVolume;
        public string m_szDiameter;
        public string m_szThkness;

    }

    #region CUnitLabel
    /// <summary>
    /// Label strings that UpdateiProperties appends to property keys after a space, so the unit
    /// text becomes part of each key.
    /// </summary>
    public class CUnitLabel
    {
        public string m_strName;
        public string m_strNominal;
        public string m_strLength;
        public string m_strForce;
        public string m_strMass;
        public string m_strArea;
        public string m_strMoment;
        public string m_strStress;
        public string m_strTemperature;
        public string m_strOffset;
        public string m_strPressure;
        public string m_strModulus;
        public string m_strPipeDensity;
        public string m_strInsulDensity;
        public string m_strFluidDensity;
        public string m_strWindSpeed;
        public string m_strTrayWeight;
        public string m_strInertia;
        public string m_strGLoad;
        public string m_strWindLoad;
        public string m_strElevation;
        public string m_strVolume;
        public string m_strDiameter;
        public string m_strThkness;

        /// <summary>
        /// Copies only eight of the labels from pUnit. Every other label keeps its previous value,
        /// which is null on a new object.
        /// </summary>
        private void Convert(CUnit pUnit)
        {
            m_strName = pUnit.m_szName;
            m_strDiameter = pUnit.m_szDiameter;
            m_strThkness = pUnit.m_szThkness;
            m_strNominal = pUnit.m_szNominal;
            m_strPressure = pUnit.m_szPressure;
            m_strTemperature = pUnit.m_szTemperature;
            m_strLength = pUnit.m_szLength;
            m_strForce = pUnit.m_szForce;
        }
    }
    #endregion

    #endregion

    #region CPlatform
    /// <summary>
    /// Platform detail attached to a vessel element. Lengths, weights and areas are stored unscaled
    /// and converted only when properties are built.
    /// </summary>
    public class CPlatform : CDetail
    {
        public float m_fStartAngle;
        public float m_fEndAngle;
        public float m_fWindArea;
        public float m_fWeight;
        public float m_fRailingWeight;
        public float m_fGratingWeight;
        public float m_fWidth;
        public float m_fHeight;
        public float m_fClearance;
        public float m_fForceCoefficient;
        public float m_fLadderLayoutAngle;
        public float m_fLadderStartElevation;
        public float m_fLadderStopElevation;
        public float m_fLadderUnitWeight;
        public bool m_bCagedLadder;
        public bool m_bTopHeadPlatform;
        public float m_fPlatformLength;
        /// <summary>
        /// Array supplied by the reader from pDoc.m_cCWEDataDtl. Because it is assigned rather than
        /// copied, every detail built from the same document shares one array instance.
        /// </summary>
        public string[] m_cCWEData;
        public bool m_bIncludeInAnalysis;
        public bool m_bUserArea;
        public bool m_bUserWeight;
        /// <summary>
        /// Neither constructor sets this field, so a new platform reports 0 railing sides until the
        /// field is assigned.
        /// </summary>
        public int m_nRailingSides;

        /// <summary>
        /// Copies each argument into its matching field, then registers the parent element types.
        /// This is the path the reader uses, with one argument per parsed field.
        /// </summary>
        public CPlatform(int nFromNode, string strDetailID, float fDistance,
            float fStartAngle, float fEndAngle, float fWindArea, float fWeight,
            float fRailingWeight, float fGratingWeight, float fWidth, float fHeight,
            float fClearance, float fForceCoefficient, float fLadderLayoutAngle,
            float fLadderStartElevation, float fLadderStopElevation, float fLadderUnitWeight,
            bool bCagedLadder, bool bTopHeadPlatform, float fPlatformLength,
            string[] cCWEData, bool bIncludeInAnalysis, bool bUserArea, bool bUserWeight)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_fStartAngle = fStartAngle;
            m_fEndAngle = fEndAngle;
            m_fWindArea = fWindArea;
            m_fWeight = fWeight;
            m_fRailingWeight = fRailingWeight;
            m_fGratingWeight = fGratingWeight;
            m_fWidth = fWidth;
            m_fHeight = fHeight;
            m_fClearance = fClearance;
            m_fForceCoefficient = fForceCoefficient;
            m_fLadderLayoutAngle = fLadderLayoutAngle;
            m_fLadderStartElevation = fLadderStartElevation;
            m_fLadderStopElevation = fLadderStopElevation;
            m_fLadderUnitWeight = fLadderUnitWeight;
            m_bCagedLadder = bCagedLadder;
            m_bTopHeadPlatform = bTopHeadPlatform;
            m_fPlatformLength = fPlatformLength;
            m_bIncludeInAnalysis = bIncludeInAnalysis;
            m_bUserArea = bUserArea;
            m_bUserWeight = bUserWeight;

            // Only the reference is stored. A change made to the caller's array shows up in this
            // platform too.
            m_cCWEData = cCWEData;

            // Adds six element type codes to the base class list m_validParents. Both constructors
            // add the same six codes.
            m_validParents.Add((int)EType.EL_ELEVEL);
            m_validParents.Add((int)EType.EL_LEG);
            m_validParents.Add((int)EType.EL_SKIRT);
            m_validParents.Add((int)EType.EL_LUG);
            m_validParents.Add((int)EType.EL_BRACKET);
            m_validParents.Add((int)EType.EL_SADDLE);
        }

        /// <summary>
        /// Leaves all platform-specific fields at their defaults (zero, false or null) and only
        /// records the node, ID and distance plus the allowed parent types.
        /// </summary>
        public CPlatform(int nFromNode, string strDetailID, float fDistance)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_validParents.Add((int)EType.EL_ELEVEL);
            m_validParents.Add((int)EType.EL_LEG);
            m_validParents.Add((int)EType.EL_SKIRT);
            m_validParents.Add((int)EType.EL_LUG);
            m_validParents.Add((int)EType.EL_BRACKET);
            m_validParents.Add((int)EType.EL_SADDLE);
        }

        /// <summary>
        /// Adds one display entry per property to the dictionary from GetProperties. Each key is a
        /// resource text plus a unit label, and each value is the stored number scaled by the
        /// matching CUnit factor and turned to text.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // Dictionary.Add throws ArgumentException if a key is already present. Entries added
            // here must therefore not clash with keys that GetProperties already holds, or with
            // each other once the labels are appended.
            Dictionary<string, string> dic = GetProperties();
            dic.Add(Properties.Resources.ElementDescription, this.m_strDetailID);
            dic.Add(Properties.Resources.FromNode, this.m_nFromNode.ToString());

            // Angles are not scaled. They get a fixed " deg." suffix in place of a unit label.
            string temp = this.m_fStartAngle.ToString();
            string key = Properties.Resources.PlatformStartAngle + " deg.";
            dic.Add(key, temp == null ? "" : temp);

            temp = this.m_fEndAngle.ToString();
            key = Properties.Resources.PlatformEndAngle + " deg.";
            dic.Add(key, temp == null ? "" : temp);

            // Example: a stored wind area of 3 with m_fArea 2 is shown as "6" under the key text
            // plus the area label.
            temp = (this.m_fWindArea * unit.m_fArea).ToString();
            key = Properties.Resources.PlatformWindArea + " " + unitLabel.m_strArea;
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fWeight * unit.m_fForce).ToString();
            key = Properties.Resources.PlatformWeight + " " + unitLabel.m_strForce;
            dic.Add(key, temp == null ? "" : temp);


            // Per-length value: stored value times the force factor, divided by the length factor.
            // Example: 50 with m_fForce 2 and m_fLength 4 gives 50*2/4 = 25, labelled
            // force/length.
            temp = (this.m_fRailingWeight * unit.m_fForce / unit.m_fLength).ToString();
            key = Properties.Resources.PlatformRailingWeight + " " + unitLabel.m_strForce + "/" + unitLabel.m_strLength;
            dic.Add(key, temp == null ? "" : temp);

            // Grating weight uses the tray-weight factor and label, not the force pair used for
            // other weights.
            temp = (this.m_fGratingWeight * unit.m_fTrayWeight).ToString();
            key = Properties.Resources.PlatformGratingWeight + " " + unitLabel.m_strTrayWeight;
            dic.Add(key, temp == null ? "" : temp);

            // Width, height, clearance and platform length all use the diameter factor and label,
            // not the length factor used for ladder elevations.
            temp = (this.m_fWidth * unit.m_fDiameter).ToString();
            key = Properties.Resources.PlatformWidth + " " + unitLabel.m_strDiameter;
            dic.Add(key, temp == null ? "" : temp);


            temp = (this.m_fHeight * unit.m_fDiameter).ToString();
            key = Properties.Resources.PlatformHeight + " " + unitLabel.m_strDiameter;
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fClearance * unit.m_fDiameter).ToString();
            key = Properties.Resources.PlatformClearance + " " + unitLabel.m_strDiameter;
            dic.Add(key, temp == null ? "" : temp);

            temp = this.m_fLadderLayoutAngle.ToString();
            key = Properties.Resources.PlatformLadderLayoutAngle + " deg.";
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fLadderStartElevation * unit.m_fLength).ToString();
            key = Properties.Resources.PlatformLadderStartElevation + " " + unitLabel.m_strLength;
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fLadderStopElevation * unit.m_fLength).ToString();
            key = Properties.Resources.PlatformLadderStopElevation + " " + unitLabel.m_strLength;
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fLadderUnitWeight * unit.m_fForce / unit.m_fLength).ToString();
            key = Properties.Resources.PlatformLadderUnitWeight + " " + unitLabel.m_strForce + "/" + unitLabel.m_strLength;
            dic.Add(key, temp == null ? "" : temp);

            temp = (this.m_fPlatformLength * unit.m_fDiameter).ToString();
            key = Properties.Resources.PlatformPlatformLength + " " + unitLabel.m_strDiameter;
            dic.Add(key, temp == null ? "" : temp);

            // A plain count with no scaling. The key carries no unit suffix.
            temp = (this.m_nRailingSides).ToString();
            key = Properties.Resources.PlatformRailingSides;
            dic.Add(key, temp == null ? "" : temp);
        }
    }
    #endregion

    #region CPlatformDB
    /// <summary>
    /// Reads one platform record from its split fields and attaches the new CPlatform to an
    /// element.
    /// </summary>
    class CPlatformDB : CDatabaseData
    {
        public CPlatformDB()
        {

        }
        /// <summary>
        /// Field layout by index: 0 from-node, 2 detail ID, 3 distance, 4–17 the float values in
        /// constructor order, 18 caged ladder, 19 top-head platform, 20 platform length, 21
        /// include-in-analysis, 22 user area, 23 user weight. szVesDtl must hold at least 24
        /// entries.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            // The node is parsed before the null check, so a non-integer field 0 throws
            // FormatException even when pElement is null. A null element ends the read with
            // nothing added.
            int nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;
            string strDetailID = szVesDtl[2];
            float pdist = 0;
            float platformStartAngle = 0;
            float platformEndAngle = 0;
            float platformArea = 0;
            float platformWeight = 0;
            float platformRailingWeight = 0;
            float platformGratingWeight = 0;
            float platformWidth = 0;
            float platformHeight = 0;
            float platformClearance = 0;
            float platformForceCoefficient = 0;
            float platformLadderLayoutAngle = 0;
            float platformLadderStartElevation = 0;
            float platformLadderStopElevation = 0;
            float platformLadderForceWeight = 0;
            float platformLength = 0;

            int nCagedLadder = 0;
            int nTopHeadPlatform = 0;
            int nIncludeInAnalysis = 0;
            int nUserArea = 0;
            int nUserWeight = 0;

            
            // An empty or malformed float field becomes 0 rather than stopping the read.
            // float.TryParse already sets its out value to 0 on failure, so the explicit reset
            // yields the same value.
            if (!float.TryParse(szVesDtl[3], out pdist)) pdist= 0;
            if (!float.TryParse(szVesDtl[4], out platformStartAngle)) platformStartAngle= 0;
            if (!float.TryParse(szVesDtl[5], out platformEndAngle)) platformEndAngle= 0;
            if (!float.TryParse(szVesDtl[6], out platformArea)) platformArea= 0;
            if (!float.TryParse(szVesDtl[7], out platformWeight)) platformWeight= 0;
            if (!float.TryParse(szVesDtl[8], out platformRailingWeight)) platformRailingWeight= 0;
            if (!float.TryParse(szVesDtl[9], out platformGratingWeight)) platformGratingWeight= 0;
            if (!float.TryParse(szVesDtl[10], out platformWidth)) platformWidth= 0;
            if (!float.TryParse(szVesDtl[11], out platformHeight)) platformHeight= 0;
            if (!float.TryParse(szVesDtl[12], out platformClearance)) platformClearance= 0;
            if (!float.TryParse(szVesDtl[13], out platformForceCoefficient)) platformForceCoefficient= 0;
            if (!float.TryParse(szVesDtl[14], out platformLadderLayoutAngle)) platformLadderLayoutAngle= 0;
            if (!float.TryParse(szVesDtl[15], out platformLadderStartElevation)) platformLadderStartElevation= 0;
            if (!float.TryParse(szVesDtl[16], out platformLadderStopElevation)) platformLadderStopElevation= 0;
            if (!float.TryParse(szVesDtl[17], out platformLadderForceWeight)) platformLadderForceWeight= 0;
            // Platform length sits at index 20, between the two ladder flags at 18–19 and the
            // later flags at 21–23. The field order is therefore not the parse order.
            if (!float.TryParse(szVesDtl[20], out platformLength)) platformLength= 0;
            if (!int.TryParse(szVesDtl[18], out nCagedLadder)) nCagedLadder= 0;
            if (!int.TryParse(szVesDtl[19], out nTopHeadPlatform)) nTopHeadPlatform= 0;
            if (!int.TryParse(szVesDtl[21], out nIncludeInAnalysis)) nIncludeInAnalysis= 0;
            if (!int.TryParse(szVesDtl[22], out nUserArea)) nUserArea = 0;
            if (!int.TryParse(szVesDtl[23], out nUserWeight)) nUserWeight= 0;

            bool bCagedLadder = false;
            bool bTopHeadPlatform = false;
            bool bIncludeInAnalysis = false;
            bool bUserArea = false;
            bool bUserWeight = false;

            // A flag is true only when its field is exactly 1. Values such as 2, -1 or unparseable
            // text all give false.
            if (nCagedLadder == 1) bCagedLadder = true;
            if (nTopHeadPlatform == 1) bTopHeadPlatform = true;
            if (nIncludeInAnalysis == 1) bIncludeInAnalysis = true;
            if (nUserArea == 1) bUserArea = true;
            if (nUserWeight == 1) bUserWeight = true;

            CPlatform pDtl = null;

            // Every platform read for this document receives the same pDoc.m_cCWEDataDtl array
            // reference.
            pDtl = new CPlatform(nFromNode,
                strDetailID,
                pdist,
                platformStartAngle,
                platformEndAngle,
                platformArea,
                platformWeight,
                platformRailingWeight,
                platformGratingWeight,
                platformWidth,
                platformHeight,
                platformClearance,
                platformForceCoefficient,
                platformLadderLayoutAngle,
                platformLadderStartElevation,
                platformLadderStopElevation,
                platformLadderForceWeight,
                bCagedLadder,
                bTopHeadPlatform,
                platformLength,
                pDoc.m_cCWEDataDtl,
                bIncludeInAnalysis,
                bUserArea,
                bUserWeight);
            // The detail is only attached here. If any earlier step throws, nothing is added to
            // pElement.
            AddToList(pElement, pDtl);


        }
    }
    #endregion

    #region CRingDB
    /// <summary>
    /// Reads ring records in two formats: a long string that builds CSectionRing or CBarRing, and
    /// an extra-long string that builds CSectionBSRing or CBarBSRing.
    /// </summary>
    class CRingDB : CDatabaseData
    {
        public CRingDB()
        {

        }
        /// <summary>
        /// Builds a CMat material from fields 7 and 12–19, then picks the ring kind from field 20
        /// (2 means section ring, anything else bar ring) and attaches the ring to pElement.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            int nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;
            string elementId;
            int nnn = 0;

            int type;
            elementId = szVesDtl[2];
            CMat pMat;
            CRing pRing;
            // Field 7 is the material name. Field 19 is passed whole as the label, even though its
            // text after position 8 is also read below as nLandDef.
            string maname = szVesDtl[7];
            string alabel = szVesDtl[19];
            int angle = 0;
            int issecn;
            // Field 18 packs two numbers into fixed-width text: the first 8 characters are the
            // angle and any remaining characters are nDef. Example: "      45       3" gives angle
            // 45 and nDef 3, since int.Parse accepts leading and trailing spaces. A field of 8
            // characters or fewer gives nDef 0.
            if (szVesDtl[18].Length < 8)
                angle = int.Parse(szVesDtl[18]);
            else
                angle = int.Parse(szVesDtl[18].Substring(0, 8));

            int nDef = 0;
            if (szVesDtl[18].Length > 8)
                nDef = int.Parse(szVesDtl[18].Substring(8));

            // nLandDef is read from characters after position 8 of field 19 and raised to at least
            // 1. Example: a short field or a parsed 0 both end as 1.
            int nLandDef = 0;
            if (szVesDtl[19].Length > 8)
                nLandDef = int.Parse(szVesDtl[19].Substring(8));

            if (nLandDef < 1)
                nLandDef = 1;

            string csnam = szVesDtl[21];
            float ifact;
            // Field 16 uses the same 8-character split. The first part becomes ifact and any
            // remainder becomes issecn.
            if (szVesDtl[16].Length < 8)
                ifact = float.Parse(szVesDtl[16]);
            else
                ifact = float.Parse(szVesDtl[16].Substring(0, 8));
            
            if (szVesDtl[16].Length > 8)
                issecn = (int)float.Parse(szVesDtl[16].Substring(8));
            else
                issecn = 0;

            // Fields 12–15 and 17 use strict float.Parse, so empty or malformed text there throws
            // FormatException and aborts the whole read.
            pMat = new CMat(maname,
            float.Parse(szVesDtl[12]),
             float.Parse(szVesDtl[13]),
              float.Parse(szVesDtl[14]),
               float.Parse(szVesDtl[15]),
            ifact,
             float.Parse(szVesDtl[17]),
              angle,
              nDef,
              alabel,
              nLandDef, issecn);
            // The type variable is reused below for the field 22 and 34 flags, so its ring-kind
            // value is only valid up to this test.
            type = int.Parse(szVesDtl[20]);
            if (type == 2)
            {
                float offset, width;
                bool bCorr;
                bool nContainer;
                int NJTO = 0;
                int INDTIP = 0;
                int CJOINT = 0;
                float INDOP = 0.0f;
                float CEF = 0.0f;
                width = float.Parse(szVesDtl[5]);
                offset = float.Parse(szVesDtl[6]);
                // For records older than version 3.01, fields 5 and 6 hold width and offset the
                // other way round. The swap makes both versions pass the same values to the
                // constructor.
                if (pDoc.m_record.m_fVersion < 3.01f)
                {
                    float temp1;
                    temp1 = offset;
                    offset = width;
                    width = temp1;
                }
                // Field 22 gives the corrosion flag and field 34 the container flag. Any nonzero
                // integer counts as true, and non-integer text throws.
                type = int.Parse(szVesDtl[22]);
                if (type == 0)
                    bCorr = false;
                else
                    bCorr = true;
                type = int.Parse(szVesDtl[34]);
                if (type == 0)
                    nContainer = false;
                else
                    nContainer = true;
                // ifact is reused as a parse buffer from here on. The material already holds the
                // value parsed from field 16, so overwriting it does not change pMat.
                ifact = 0.0f;
                nnn = 0;
                // Fields 23–27 are optional. A failed TryParse leaves the target at its initial 0,
                // because the assignment inside the if only runs on success.
                if (float.TryParse(szVesDtl[23], out ifact))
                {
                    CEF = ifact;
                }
                nnn = 0;
                if (int.TryParse(szVesDtl[24], out nnn))
                {
                    NJTO = nnn;
                }

                nnn = 0;
                if (int.TryParse(szVesDtl[25], out nnn))
                {
                    INDTIP = nnn;
                }
                nnn = 0;
                if (int.TryParse(szVesDtl[26], out nnn))
                {
                    CJOINT = nnn;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[27], out ifact))
                {
                    INDOP = ifact;
                }

                // Fields 35–40 supply six section properties. Each defaults to 0 when missing or
                // unparseable, so szVesDtl must still reach index 40.
                float sectionProp1 = 0.0f;
                float sectionProp2 = 0.0f;
                float sectionProp3 = 0.0f;
                float sectionProp4 = 0.0f;
                float sectionProp5 = 0.0f;
                float sectionProp6 = 0.0f;
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[35], out ifact))
                {
                    sectionProp1 = ifact;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[36], out ifact))
                {
                    sectionProp2 = ifact;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[37], out ifact))
                {
                    sectionProp3 = ifact;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[38], out ifact))
                {
                    sectionProp4 = ifact;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[39], out ifact))
                {
                    sectionProp5 = ifact;
                }
                ifact = 0.0f;
                if (float.TryParse(szVesDtl[40], out ifact))
                {
                    sectionProp6 = ifact;
                }

                pRing = null;
                pRing = new CSectionRing(nFromNode, elementId,
                    float.Parse(szVesDtl[3]),
                    pMat,
                    float.Parse(szVesDtl[4]),
                    offset, width,
                    csnam,
                    bCorr,
                    CEF,
                    NJTO,
                    INDTIP,
                    CJOINT,
                    INDOP,
                    pDoc.m_cCWEDataDtl,
                    nContainer,
                    sectionProp1,
                    sectionProp2,
                    sectionProp3,
                    sectionProp4,
                    sectionProp5,
                    sectionProp6);

                // Rings read from records before version 5 get m_nRingLocation set to 1 after
                // construction. Newer records keep whatever value the constructor gives.
                if (pDoc.m_record.m_fVersion < 5)
                {
                    ((CSectionRing)(pRing)).m_nRingLocation = 1;
                }
            }
            else
            {
                // Bar ring branch. Fields 5 and 6 are taken in file order, with no version swap.
                float rng2, rng3;
                bool bCorr;
                type = int.Parse(szVesDtl[22]);
                if (type == 0)
                    bCorr = false;
                else
                    bCorr = true;
                rng2 = float.Parse(szVesDtl[5]);
                rng3 = float.Parse(szVesDtl[6]);
                // Unlike the section branch, fields 23–25 here use strict Parse, so empty or
                // malformed text throws instead of defaulting to 0.
                pRing = new CBarRing(nFromNode, elementId,
                    float.Parse(szVesDtl[3]),
                    pMat,
                    float.Parse(szVesDtl[4]),
                    rng2, rng3, bCorr,
                    float.Parse(szVesDtl[23]),
                    int.Parse(szVesDtl[24]),
                    int.Parse(szVesDtl[25]),
                    pDoc.m_cCWEDataDtl);
                if (pDoc.m_record.m_fVersion < 5)
                {
                    ((CBarRing)(pRing)).m_nRingLocation = 1;
                }
            }

            // Both branches end here, so the ring is attached only if every parse above succeeded.
            AddToList(pElement, pRing);


        }
        /// <summary>
        /// Reads the extra-long ring format. Field 4 selects the ring kind, fields 21–29 describe
        /// the CBSMat material, and fields 3 and 5–19 are passed straight to the ring constructor.
        /// </summary>
        public void ReadExtraLongString(CInput pDoc, ref string[] szVesEle, Element pElement)
        {
            int nFromNode = int.Parse(szVesEle[0]);
            if (pElement == null)
                return;

            int type;
            string elementId,
             radialmat, lndmat;
            elementId = szVesEle[2];
            string temp1, alabel;
            // Field 29 packs the label and an angle. When it is longer than 10 characters, the
            // label is the first 9 and the angle text starts at index 10, so the character at
            // index 9 is skipped. Example: "ABCDEFGHI 30.0" gives label "ABCDEFGHI" and angle 30.
            // Otherwise the whole field is used as both label and angle text.
            if (szVesEle[29].Length > 10)
                temp1 = szVesEle[29].Substring(0, 9);
            else
                temp1 = szVesEle[29].Substring(0);
            alabel = temp1;
            if (szVesEle[29].Length > 10)
                temp1 = szVesEle[29].Substring(10);

            // When field 29 is 10 characters or shorter, this parses the same text used as the
            // label, so it must then be a valid number or FormatException is thrown.
            float jangle = float.Parse(temp1);
            radialmat = szVesEle[20];
            lndmat = szVesEle[21];
            // lndmat is passed by ref along with field positions 21, 32 and 33. The material is
            // named with whatever value the call leaves in lndmat.
            pDoc.CreateLongMatName(ref lndmat, szVesEle, 21, 32, 33, -1);
            CBSMat pMat;
            // The material is built before the ring kind is chosen, so its fields 22–28 must parse
            // even for the bar ring.
            pMat = new CBSMat(lndmat,
            float.Parse(szVesEle[22]),
             float.Parse(szVesEle[23]), alabel,
              float.Parse(szVesEle[24]),
               float.Parse(szVesEle[25]),
              float.Parse(szVesEle[26]),
              float.Parse(szVesEle[27]),
              float.Parse(szVesEle[28]),
              jangle);
            // The ring kind comes from field 4 here, not field 20 as in ReadLongString. The value
            // 2 means section ring.
            type = int.Parse(szVesEle[4]);
            CRing pRing;
            if (type == 2)
            {
                // The section variant also takes the radial material name from field 20 and an
                // integer from field 31.
                pRing = new CSectionBSRing(nFromNode,
                    elementId,
                    float.Parse(szVesEle[3]),
                    float.Parse(szVesEle[5]),
                    pMat,
                    float.Parse(szVesEle[6]),
                    float.Parse(szVesEle[7]),
                    float.Parse(szVesEle[8]),
                    float.Parse(szVesEle[9]),
                    float.Parse(szVesEle[10]),
                    float.Parse(szVesEle[11]),
                    float.Parse(szVesEle[12]),
                    float.Parse(szVesEle[13]),
                    float.Parse(szVesEle[14]),
                    float.Parse(szVesEle[15]),
                    float.Parse(szVesEle[16]),
                    float.Parse(szVesEle[17]),
                    float.Parse(szVesEle[18]),
                    float.Parse(szVesEle[19]),
                    radialmat,
                    float.Parse(szVesEle[30]),
                    int.Parse(szVesEle[31]),
                    pDoc.m_cCWEDataDtl);
            }
            else
            {
                // The bar variant takes field 30 but not field 31 or the radial material from
                // field 20.
                pRing = new CBarBSRing(nFromNode,
                    elementId,
                    float.Parse(szVesEle[3]),
                    float.Parse(szVesEle[5]),
                    pMat,
                    float.Parse(szVesEle[6]),
                    float.Parse(szVesEle[7]),
                    float.Parse(szVesEle[8]),
                    float.Parse(szVesEle[9]),
                    float.Parse(szVesEle[10]),
                    float.Parse(szVesEle[11]),
                    float.Parse(szVesEle[12]),
                    float.Parse(szVesEle[13]),
                    float.Parse(szVesEle[14]),
                    float.Parse(szVesEle[15]),
                    float.Parse(szVesEle[16]),
                    float.Parse(szVesEle[17]),
                    float.Parse(szVesEle[18]),
                    float.Parse(szVesEle[19]),
                    float.Parse(szVesEle[30]),
                    pDoc.m_cCWEDataDtl);
            }
            // As in ReadLongString, the ring is attached only after every parse has succeeded.
            AddToList(pElement, pRing);


        }
    }
    #endregion
}
