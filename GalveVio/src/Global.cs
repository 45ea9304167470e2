using System;
using System.Collections.Generic;

namespace GalveVio
{
    /// <summary>
    /// Constants, orientation codes and lookups shared by the readers and the drawers: unit and
    /// angle conversions, cone geometry, and the pipe and steel section tables.
    /// </summary>
    public class Global
    {
        public static int g_nDesignCode;
        public static int m_gnSides = 36;          // sides of a polygon that stands for a circle
        public const float FEETOINCH = 12.0f;
        public const float FEETTOINCH = 12.0f;
        public const double RADIAN_TO_DEGREE = 180.0 / Math.PI;

        // Element orientation codes (element field 3): 1 and 2 vertical, 3 and 4 horizontal.
        public enum ORIENTATION { UP = 1, DOWN = 2, EAST = 3, WEST = 4 }
        public enum VerticalOrientation { UP = 1, DOWN = 2 }
        public enum HorizontalOrientation { IN = 3, OUT = 4 }

        // Zero direction and rotation direction of the layout angles (CInput.m_nZeroDirection and
        // m_nRotationDirection).
        public enum ORI_VERT_UI { ORI_OUT, ORI_RIGHT, ORI_RIGHT_FRONT }
        public enum ORI_HORI_UI { ORI_AXIS, ORI_UP, ORI_UP_AXIS }
        public enum DIR_ROT { CW, CCW }

        public enum BASERING_TYPE { LUG = 1, SNUBBER = 2 }
        public enum ELEMENT_TYPE { DETAIL_CONE = 5 }

        public static double DegreeToRadian(double angle)
        {
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// The display name of element types 1 to 8; any other type gives an empty string.
        /// </summary>
        public static string GetElementTypeString(int nType)
        {
            switch (nType)
            {
                case 1: return Properties.Resources.ElementCylinder;
                case 2: return Properties.Resources.ElementEllipse;
                case 3: return Properties.Resources.ElementTorisphere;
                case 4: return Properties.Resources.ElementSphere;
                case 5: return Properties.Resources.ElementCone;
                case 6: return Properties.Resources.ElementWeldedFlat;
                case 7: return Properties.Resources.ElementBodyFlange;
                case 8: return Properties.Resources.ElementSkirt;
            }
            return "";
        }

        /// <summary>
        /// Turns a layout angle of the input into the drawing's angle, measured from its zero
        /// direction (+X, clockwise), after the document's zero direction and direction of
        /// rotation. The result lies in 0 to 360.
        /// </summary>
        public static float ConvertLayoutAngle(float fAngle, int nDir, CInput pDoc)
        {
            float fLayout_Angle = fAngle;
            if (pDoc.m_bVertical)
            {
                switch (pDoc.m_nZeroDirection)
                {
                    case (int)ORI_VERT_UI.ORI_OUT:
                        if (pDoc.m_nRotationDirection == (int)DIR_ROT.CCW) fLayout_Angle = -fAngle + 360.0f;
                        break;
                    case (int)ORI_VERT_UI.ORI_RIGHT:
                        fLayout_Angle = pDoc.m_nRotationDirection == (int)DIR_ROT.CW ? fAngle + 180.0f : -fAngle + 180.0f;
                        break;
                    case (int)ORI_VERT_UI.ORI_RIGHT_FRONT:
                        fLayout_Angle = pDoc.m_nRotationDirection == (int)DIR_ROT.CW ? fAngle + 90.0f : -fAngle + 90.0f;
                        break;
                }
            }
            else
            {
                switch (pDoc.m_nZeroDirection)
                {
                    case (int)ORI_HORI_UI.ORI_AXIS:
                        fLayout_Angle = pDoc.m_nRotationDirection == (int)DIR_ROT.CW ? -fAngle + 90.0f : fAngle + 90.0f;
                        break;
                    case (int)ORI_HORI_UI.ORI_UP:
                        fLayout_Angle = pDoc.m_nRotationDirection == (int)DIR_ROT.CW ? -fAngle + 270.0f : fAngle - 90.0f;
                        break;
                    case (int)ORI_HORI_UI.ORI_UP_AXIS:
                        if (pDoc.m_nRotationDirection == (int)DIR_ROT.CW) fLayout_Angle = -fAngle;
                        break;
                }
            }
            if (fLayout_Angle < 0.0f)
                fLayout_Angle = 360 + fLayout_Angle;
            if (fLayout_Angle > 360.0f)
                fLayout_Angle -= 360;
            return fLayout_Angle;
        }

        /// <summary>
        /// Cone geometry from its end diameters sd (small) and ld (large) and its length: the half
        /// apex angle in degrees into alpha, and the slant length into seg_len. The other outputs
        /// keep the end data: thicknesses, diameters and radii at the two ends.
        /// </summary>
        public static void CONGEO(ref float alpha, int iod, float sd, float ld, float cone_length, float middleT, float Tc,
            float large_d, float large_t, float small_r2, float small_t,
            ref float start, ref float end, ref float seg_len, ref float desired_len, ref float largeT, ref float halfTorRad,
            ref float istart_smalld, ref float istart_t_loc, ref float tor_total_len, ref float smallT, ref float volume,
            ref float istart_larged, ref float smallR, ref float large_r2)
        {
            float rise = (ld - sd) / 2f;
            alpha = cone_length > 0f ? (float)(Math.Atan(rise / cone_length) * RADIAN_TO_DEGREE) : 0f;
            start = 0f;
            end = cone_length;
            desired_len = cone_length;
            seg_len = (float)Math.Sqrt(rise * rise + cone_length * cone_length);
            largeT = large_t > 0f ? large_t : Tc;
            smallT = small_t > 0f ? small_t : Tc;
            istart_smalld = sd;
            istart_larged = ld;
            smallR = sd / 2f;
            large_r2 = ld / 2f;
        }

        // Pipe table (ASME B36.10, inches): NPS, DN, OD, walls of schedules 10, 40, 80, 160, STD, XS,
        // XXS (0 where the standard lists none).
        static readonly float[][] m_gPipeTable =
        {
            new float[] { 0.5f, 15, 0.840f, 0.083f, 0.109f, 0.147f, 0.188f, 0.109f, 0.147f, 0.294f },
            new float[] { 0.75f, 20, 1.050f, 0.083f, 0.113f, 0.154f, 0.219f, 0.113f, 0.154f, 0.308f },
            new float[] { 1f, 25, 1.315f, 0.109f, 0.133f, 0.179f, 0.250f, 0.133f, 0.179f, 0.358f },
            new float[] { 1.5f, 40, 1.900f, 0.109f, 0.145f, 0.200f, 0.281f, 0.145f, 0.200f, 0.400f },
            new float[] { 2f, 50, 2.375f, 0.109f, 0.154f, 0.218f, 0.344f, 0.154f, 0.218f, 0.436f },
            new float[] { 3f, 80, 3.500f, 0.120f, 0.216f, 0.300f, 0.438f, 0.216f, 0.300f, 0.600f },
            new float[] { 4f, 100, 4.500f, 0.120f, 0.237f, 0.337f, 0.531f, 0.237f, 0.337f, 0.674f },
            new float[] { 6f, 150, 6.625f, 0.134f, 0.280f, 0.432f, 0.719f, 0.280f, 0.432f, 0.864f },
            new float[] { 8f, 200, 8.625f, 0.148f, 0.322f, 0.500f, 0.906f, 0.322f, 0.500f, 0.875f },
            new float[] { 10f, 250, 10.750f, 0.165f, 0.365f, 0.594f, 1.125f, 0.365f, 0.500f, 1.000f },
            new float[] { 12f, 300, 12.750f, 0.180f, 0.406f, 0.688f, 1.312f, 0.375f, 0.500f, 1.000f },
            new float[] { 14f, 350, 14.000f, 0.250f, 0.438f, 0.750f, 1.406f, 0.375f, 0.500f, 0 },
            new float[] { 16f, 400, 16.000f, 0.250f, 0.500f, 0.844f, 1.594f, 0.375f, 0.500f, 0 },
            new float[] { 18f, 450, 18.000f, 0.250f, 0.562f, 0.938f, 1.781f, 0.375f, 0.500f, 0 },
            new float[] { 20f, 500, 20.000f, 0.250f, 0.594f, 1.031f, 1.969f, 0.375f, 0.500f, 0 },
            new float[] { 24f, 600, 24.000f, 0.250f, 0.688f, 1.219f, 2.344f, 0.375f, 0.500f, 0 },
        };
        static readonly string[] m_gPipeSchedules = { "10", "40", "80", "160", "STD", "XS", "XXS" };

        /// <summary>
        /// Inside and outside diameter, in inches, of a pipe by schedule and nominal size (NPS in
        /// inches, or DN in millimetres when nEnglishMetric is above zero). A size or schedule
        /// that is not in the table (XXS above NPS 12) leaves both values as they were.
        /// </summary>
        public static void GetPipeProps(string strSchedule, float fNominal, ref float fID, ref float fOD, int nEnglishMetric)
        {
            // "40S" reads as "40", while "XS" and "XXS" are columns of their own.
            string schedule = strSchedule.Trim().ToUpper().Replace("SCH", "").Trim();
            if (schedule == "") schedule = "STD";
            int col = Array.IndexOf(m_gPipeSchedules, schedule);
            if (col < 0)
                col = Array.IndexOf(m_gPipeSchedules, schedule.TrimEnd('S'));
            if (col < 0)
                return;
            foreach (float[] row in m_gPipeTable)
            {
                if (Math.Abs((nEnglishMetric > 0 ? row[1] : row[0]) - fNominal) < 0.01f && row[3 + col] > 0f)
                {
                    fOD = row[2];
                    fID = row[2] - 2f * row[3 + col];
                    return;
                }
            }
        }

        // Steel sections (AISC, inches). Slots: 0 area, 1 depth or long leg, 2 web or leg
        // thickness, 3 flange width or short leg, 4 flange thickness, 6 second leg thickness,
        // 7 centroid distance of an angle, 21 class (1 W, 2 C, 3 WT, 4 L, 5 2L, 6 box, 7 pipe).
        static readonly Dictionary<string, float[]> m_gShapeTable = new Dictionary<string, float[]>
        {
            { "W6X25", new float[] { 7.34f, 6.38f, 0.320f, 6.08f, 0.455f, 0, 0, 0, 1 } },
            { "W8X31", new float[] { 9.13f, 8.00f, 0.285f, 8.00f, 0.435f, 0, 0, 0, 1 } },
            { "W10X49", new float[] { 14.4f, 9.98f, 0.340f, 10.0f, 0.560f, 0, 0, 0, 1 } },
            { "W12X65", new float[] { 19.1f, 12.1f, 0.390f, 12.0f, 0.605f, 0, 0, 0, 1 } },
            { "C6X10.5", new float[] { 3.08f, 6.00f, 0.314f, 2.03f, 0.343f, 0, 0, 0, 2 } },
            { "C8X11.5", new float[] { 3.37f, 8.00f, 0.220f, 2.26f, 0.390f, 0, 0, 0, 2 } },
            { "WT4X15.5", new float[] { 4.56f, 4.00f, 0.285f, 8.00f, 0.435f, 0, 0, 0, 3 } },
            { "L3X3X1/4", new float[] { 1.44f, 3.00f, 0.250f, 3.00f, 0.250f, 0, 0.250f, 0.836f, 4 } },
            { "L4X4X3/8", new float[] { 2.86f, 4.00f, 0.375f, 4.00f, 0.375f, 0, 0.375f, 1.13f, 4 } },
            { "L6X4X1/2", new float[] { 4.75f, 6.00f, 0.500f, 4.00f, 0.500f, 0, 0.500f, 0.981f, 4 } },
        };

        /// <summary>
        /// Fills data with the dimensions of the named section; an unknown name leaves data as it
        /// was, so slot 0 stays 0 and the class slot 21 stays 0.
        /// </summary>
        public static void GetShapeDimArray(int nDatabase, string strSection, ref float[] data)
        {
            float[] row;
            if (!m_gShapeTable.TryGetValue(strSection.Trim().ToUpper(), out row))
                return;
            Array.Copy(row, data, 8);
            data[21] = row[8];
        }

        /// <summary>
        /// Radii of the first (or, with bLast, the last) shell-side element of an exchanger, as
        /// flagged in the tubesheet data. Nothing changes when there is none.
        /// </summary>
        public static void GetOuterRadiusOfFirstorLastShellSideElement(CInput pDoc, ref float fOuterRad, ref float fInnerRad, bool bLast)
        {
            if (pDoc.m_pTubesheetMain == null || pDoc.m_pTubesheetMain.m_strShellElements == null)
                return;
            Element pFound = null;
            char[] flags = pDoc.m_pTubesheetMain.m_strShellElements;
            for (int i = 0; i < pDoc.m_elemList.Count && i < flags.Length; i++)
            {
                if (flags[i] == '1')
                {
                    pFound = pDoc.m_elemList[i];
                    if (!bLast)
                        break;
                }
            }
            if (pFound == null)
                return;
            fInnerRad = pFound.GetInsideDiameter() * 0.5f;
            fOuterRad = fInnerRad + pFound.m_fFinishedThkness;
        }

        /// <summary>
        /// The outer radius at a station fDistance (ft) along pParent: where a tubesheet shell band
        /// covers the shell there (L1 from its start, L1p from its end), the band's outer radius.
        /// </summary>
        public static void ComputeOuterRadiusAtShellBand(CInput pDoc, float fDistance, ref float fOuterRadius, Element pParent)
        {
            CTubesheet ts = pDoc.m_pTubesheet;
            if (ts == null || !ts.m_bShellBand)
                return;
            float station = fDistance * FEETOINCH;
            float length = pParent.m_fDistance * FEETOINCH;
            if (station <= ts.m_fShellBandL1 || station >= length - ts.m_fShellBandL1p)
                fOuterRadius = Math.Max(fOuterRadius, pParent.GetInsideDiameter() * 0.5f + ts.m_fShellBandAdjThk);
        }
    }
}
