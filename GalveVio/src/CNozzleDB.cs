/*
 * Reads nozzle records for a vessel model in two passes and turns each one into a nozzle object
 * attached to its vessel element. ReadLongString fills one slot of a set of static per-nozzle
 * arrays with loads, flags, vectors and other values. It takes them from fixed-width text fields
 * in older records, or from numbered columns of the document's "ExportNozzleMisc" table in newer
 * ones. ReadExtraLongString then parses the nozzle's geometry and material fields, adds the array
 * values at its instance's slot, builds both a CNozzle and a CBSNozzle, and adjusts them for older
 * records. The arrays are static and shared by every instance, so a nozzle's values sit at a slot
 * only after ReadLongString has stored them there.
 */
using System;
using System.Linq;

namespace GalveVio
{
    /// <summary>
    /// Instances differ only in their slot index; every parsed per-nozzle value lives in the static
    /// arrays shared by all instances.
    /// </summary>
    public class CNozzleDB : CDatabaseData
    {

        /// <summary>
        /// Capacity of every static array, so slots 0 to 149 exist; ReadLongString stores nothing
        /// for a slot index of 150 or more.
        /// </summary>
        public const int NOZZLECNT = 150;

        //segregated vars
        private static float[] UserNozzleTr;
        /// <summary>
        /// Each static array holds one value per nozzle slot, indexed by nCurrentNozzle, and all
        /// are allocated together by InitializeArrays, so every slot starts at 0 until a record
        /// writes it.
        /// </summary>
        private static float[] NozzleMc;
        private static float[] NozzleMl;
        private static float[] NozzleMt;
        private static float[] NozzleP;
        private static float[] NozzleVc;
        private static float[] NozzleVl;
        private static float[] NozzleRl;
        private static float[] NozzleDx;
        private static float[] NozzleMem;
        private static float[] NozzleMemBend;
        private static int[] NozzleCalcTyp;
        private static float[] fRefAngle;
        private static float[] NozzleMemPadEdge;
        private static float[] NozzleMemBendPadEdge;
        private static float[] fMiscOffset;
        private static int[] nPrintStress;
        /// <summary>
        /// Second set of the six load values, packed in pairs in fields 37 to 39 of older records
        /// or read from table columns 13, 16, 19, 4, 7 and 10 in declaration order.
        /// </summary>
        private static float[] NozzleMc2;
        private static float[] NozzleMl2;
        private static float[] NozzleMt2;
        private static float[] NozzleP2;
        private static float[] NozzleVc2;
        private static float[] NozzleVl2;
        /// <summary>
        /// Third set of the six load values, packed in fields 40 to 42 of older records or read
        /// from table columns 14, 17, 20, 5, 8 and 11 in declaration order.
        /// </summary>
        private static float[] NozzleMc3;
        private static float[] NozzleMl3;
        private static float[] NozzleMt3;
        private static float[] NozzleP3;
        private static float[] NozzleVc3;
        private static float[] NozzleVl3;
        /// <summary>
        /// Two three-component vectors, packed two per field in fields 43 to 45 of older records or
        /// read from table columns 35 to 40.
        /// </summary>
        private static float[] Vx;
        private static float[] Vy;
        private static float[] Vz;
        private static float[] Nx;
        private static float[] Ny;
        private static float[] Nz;
        private static float[] FilletPad;
        private static float[] FilletNoz;
        /// <summary>
        /// FVCNomDia, FVCClass, FVCType and FVCrelief are cut by character position from field 34;
        /// FVCLength comes from field 35 after its sixth character.
        /// </summary>
        private static int[] FVCNomDia;
        private static int[] FVCClass;
        private static int[] FVCType;
        private static float[] FVCLength;
        private static int[] FVCrelief;
        private static int[] LCS;
        private static int[] NozNode;
        /// <summary>
        /// These int arrays hold flags as 0 or nonzero; ReadExtraLongString turns them into
        /// booleans with Convert.ToBoolean, where any nonzero value means true.
        /// </summary>
        private static int[] bPThrust;
        private static int[] bIndices;
        private static int[] b368;
        private static int[] bKnKb;
        private static float[] fPvar;

        /// <summary>
        /// Slot this instance writes in ReadLongString and reads in ReadExtraLongString; because
        /// the arrays are static, it is the only per-instance state.
        /// </summary>
        private int nCurrentNozzle;

        /// <summary>
        /// The index given is the slot the next ReadLongString call fills; passing 0 makes that
        /// call reallocate every array first.
        /// </summary>
        public CNozzleDB(int _nCurrentNozzle)
        {
            nCurrentNozzle = _nCurrentNozzle;
        }

        ~CNozzleDB() { }

        /// <summary>
        /// Replaces every array with a new zero-filled one, discarding all slots stored so far. Any
        /// value a record does not supply therefore reads as 0, and as false for the flag arrays.
        /// </summary>
        private void InitializeArrays()
        {
            UserNozzleTr = new float[NOZZLECNT];
            NozzleMc = new float[NOZZLECNT];
            NozzleMl = new float[NOZZLECNT];
            NozzleMt = new float[NOZZLECNT];
            NozzleP = new float[NOZZLECNT];
            NozzleVc = new float[NOZZLECNT];
            NozzleVl = new float[NOZZLECNT];
            NozzleRl = new float[NOZZLECNT];
            NozzleDx = new float[NOZZLECNT];
            NozzleMem = new float[NOZZLECNT];
            NozzleMemBend = new float[NOZZLECNT];
            NozzleCalcTyp = new int[NOZZLECNT];
            fRefAngle = new float[NOZZLECNT];
            NozzleMemPadEdge = new float[NOZZLECNT];
            NozzleMemBendPadEdge = new float[NOZZLECNT];
            fMiscOffset = new float[NOZZLECNT];
            nPrintStress = new int[NOZZLECNT];
            NozzleMc2 = new float[NOZZLECNT];
            NozzleMl2 = new float[NOZZLECNT];
            NozzleMt2 = new float[NOZZLECNT];
            NozzleP2 = new float[NOZZLECNT];
            NozzleVc2 = new float[NOZZLECNT];
            NozzleVl2 = new float[NOZZLECNT];
            NozzleMc3 = new float[NOZZLECNT];
            NozzleMl3 = new float[NOZZLECNT];
            NozzleMt3 = new float[NOZZLECNT];
            NozzleP3 = new float[NOZZLECNT];
            NozzleVc3 = new float[NOZZLECNT];
            NozzleVl3 = new float[NOZZLECNT];
            Vx = new float[NOZZLECNT];
            Vy = new float[NOZZLECNT];
            Vz = new float[NOZZLECNT];
            Nx = new float[NOZZLECNT];
            Ny = new float[NOZZLECNT];
            Nz = new float[NOZZLECNT];
            FilletPad = new float[NOZZLECNT];
            FilletNoz = new float[NOZZLECNT];
            FVCNomDia = new int[NOZZLECNT];
            FVCClass = new int[NOZZLECNT];
            FVCType = new int[NOZZLECNT];
            FVCLength = new float[NOZZLECNT];
            FVCrelief = new int[NOZZLECNT];
            LCS = new int[NOZZLECNT];
            NozNode = new int[NOZZLECNT];
            bPThrust = new int[NOZZLECNT];
            bIndices = new int[NOZZLECNT];
            b368 = new int[NOZZLECNT];
            bKnKb = new int[NOZZLECNT];
            fPvar = new float[NOZZLECNT];
        }

        /// <summary>
        /// Stores one nozzle's loads, flags, vectors and positional values in the static arrays at
        /// slot nCurrentNozzle, then advances to the next slot. szVesDtl holds the record's fields
        /// as strings. pDoc.m_record.m_lKey decides whether most values come from those fields or
        /// from the document table.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            int nElemIndex = (int)float.Parse(szVesDtl[0]);

            // Returning here skips the increment at the end, so the next record is stored in the
            // same slot; no arrays are allocated either, even at slot 0.
            if (pElement == null)
            {
                System.Diagnostics.Debug.WriteLine("WARNING - problem reading file -:  Could not locate nozzle on vessel element!");
                return;
            }

            // Reaching slot 0 starts a new batch: all arrays are reallocated before any slot is
            // written, which also wipes values left by an earlier batch.
            if (nCurrentNozzle == 0)
                InitializeArrays();

            // Beyond capacity nothing is stored, but the counter below still increases, so every
            // later call on this instance also skips storing.
            if (nCurrentNozzle < NOZZLECNT)
            {
                // An empty field 11 leaves the slot at its current value, which is 0 right after
                // allocation.
                if (szVesDtl[11].Length > 0)
                    UserNozzleTr[nCurrentNozzle] = float.Parse(szVesDtl[11]);

                // Field 34 is read by character position: 0–1 nominal diameter, 2–3 class, 4–5
                // type (read only once the field reaches 8 characters), and 8 onward relief (only
                // character 8 in older files, where flags follow). The int casts truncate any
                // fraction toward zero, so 12.7 becomes 12. Example: "0603" gives diameter 6 and
                // class 3.
                if (szVesDtl[34].Length >= 2)
                    FVCNomDia[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(0, 2));

                if (szVesDtl[34].Length >= 4)
                    FVCClass[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(2, 2));

                if (szVesDtl[34].Length >= 8)
                    FVCType[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(4, 2));

                if (szVesDtl[34].Length > 8)
                    FVCrelief[nCurrentNozzle] = (int)float.Parse(pDoc.m_record.m_lKey > 1249L ? szVesDtl[34].Substring(8) : szVesDtl[34].Substring(8, 1));

                // Field 35 keeps the node number in its first six characters and this value from
                // the seventh on. Example "   12 48.5" gives a length of 48.5 here and, for older
                // records, node 12 further down.
                if (szVesDtl[35].Length > 6)
                    FVCLength[nCurrentNozzle] = float.Parse(szVesDtl[35].Substring(6));

                // Records with a key above 1249 take these values from the "ExportNozzleMisc"
                // table instead of the text fields; both branches fill the same arrays at the same
                // slot.
                if (pDoc.m_record.m_lKey > 1249L)
                {
                    // Each call asks for table row nCurrentNozzle + 1, since rows count from 1 and
                    // slots from 0, and the given column. Integer columns land in the middle ref
                    // argument; lValue and fValue fill the other positions.
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 1, ref lValue, ref NozzleCalcTyp[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 2, ref lValue, ref LCS[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 24, ref lValue, ref bPThrust[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 25, ref lValue, ref bIndices[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 26, ref lValue, ref b368[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 27, ref lValue, ref bKnKb[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 32, ref lValue, ref nPrintStress[nCurrentNozzle], ref fValue);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 41, ref lValue, ref NozNode[nCurrentNozzle], ref fValue);
                    // From this column on the targets are float arrays, so the value is taken
                    // through the last ref argument and nValue fills the middle position.
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 3, ref lValue, ref nValue, ref NozzleP[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 4, ref lValue, ref nValue, ref NozzleP2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 5, ref lValue, ref nValue, ref NozzleP3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 6, ref lValue, ref nValue, ref NozzleVc[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 7, ref lValue, ref nValue, ref NozzleVc2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 8, ref lValue, ref nValue, ref NozzleVc3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 9, ref lValue, ref nValue, ref NozzleVl[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 10, ref lValue, ref nValue, ref NozzleVl2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 11, ref lValue, ref nValue, ref NozzleVl3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 12, ref lValue, ref nValue, ref NozzleMc[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 13, ref lValue, ref nValue, ref NozzleMc2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 14, ref lValue, ref nValue, ref NozzleMc3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 15, ref lValue, ref nValue, ref NozzleMl[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 16, ref lValue, ref nValue, ref NozzleMl2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 17, ref lValue, ref nValue, ref NozzleMl3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 18, ref lValue, ref nValue, ref NozzleMt[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 19, ref lValue, ref nValue, ref NozzleMt2[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 20, ref lValue, ref nValue, ref NozzleMt3[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 21, ref lValue, ref nValue, ref NozzleRl[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 22, ref lValue, ref nValue, ref NozzleDx[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 23, ref lValue, ref nValue, ref fPvar[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 28, ref lValue, ref nValue, ref FilletNoz[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 29, ref lValue, ref nValue, ref FilletPad[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 30, ref lValue, ref nValue, ref NozzleMem[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 31, ref lValue, ref nValue, ref NozzleMemBend[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 33, ref lValue, ref nValue, ref NozzleMemPadEdge[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 34, ref lValue, ref nValue, ref NozzleMemBendPadEdge[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 35, ref lValue, ref nValue, ref Vx[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 36, ref lValue, ref nValue, ref Vy[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 37, ref lValue, ref nValue, ref Vz[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 38, ref lValue, ref nValue, ref Nx[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 39, ref lValue, ref nValue, ref Ny[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 40, ref lValue, ref nValue, ref Nz[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 42, ref lValue, ref nValue, ref fMiscOffset[nCurrentNozzle]);
                    GetActualDB(pDoc).GetItemValue("ExportNozzleMisc", nCurrentNozzle + 1, 43, ref lValue, ref nValue, ref fRefAngle[nCurrentNozzle]);
                }
                else
                {
                    // Older records keep the first set of six loads whole in fields 19 to 24, each
                    // parsed directly.
                    NozzleMc[nCurrentNozzle] = float.Parse(szVesDtl[19]);
                    NozzleMl[nCurrentNozzle] = float.Parse(szVesDtl[20]);
                    NozzleMt[nCurrentNozzle] = float.Parse(szVesDtl[21]);
                    NozzleVc[nCurrentNozzle] = float.Parse(szVesDtl[22]);
                    NozzleVl[nCurrentNozzle] = float.Parse(szVesDtl[23]);
                    NozzleP[nCurrentNozzle] = float.Parse(szVesDtl[24]);
                    // Fields 37 to 42 each pack two values: the first eight characters give one,
                    // and the rest gives the other when the field is longer than eight. Example "
                    // 12.500   3.750" gives 12.5 for NozzleMc2 and 3.75 for NozzleMl2. A field of
                    // eight characters or fewer sets only the first value.
                    if (szVesDtl[37].Length >= 8)
                        NozzleMc2[nCurrentNozzle] = float.Parse(szVesDtl[37].Substring(0, 8));
                    else
                        NozzleMc2[nCurrentNozzle] = float.Parse(szVesDtl[37].Substring(0));

                    if (szVesDtl[37].Length > 8)
                        NozzleMl2[nCurrentNozzle] = float.Parse(szVesDtl[37].Substring(8));

                    if (szVesDtl[38].Length >= 8)
                        NozzleMt2[nCurrentNozzle] = float.Parse(szVesDtl[38].Substring(0, 8));
                    else
                        NozzleMt2[nCurrentNozzle] = float.Parse(szVesDtl[38].Substring(0));
                    if (szVesDtl[38].Length > 8)
                        NozzleP2[nCurrentNozzle] = float.Parse(szVesDtl[38].Substring(8));
                    if (szVesDtl[39].Length >= 8)
                        NozzleVc2[nCurrentNozzle] = float.Parse(szVesDtl[39].Substring(0, 8));
                    else
                        NozzleVc2[nCurrentNozzle] = float.Parse(szVesDtl[39].Substring(0));

                    if (szVesDtl[39].Length > 8)
                        NozzleVl2[nCurrentNozzle] = float.Parse(szVesDtl[39].Substring(8));

                    if (szVesDtl[40].Length >= 8)
                        NozzleMc3[nCurrentNozzle] = float.Parse(szVesDtl[40].Substring(0, 8));
                    else
                        NozzleMc3[nCurrentNozzle] = float.Parse(szVesDtl[40].Substring(0));

                    if (szVesDtl[40].Length > 8)
                        NozzleMl3[nCurrentNozzle] = float.Parse(szVesDtl[40].Substring(8));

                    if (szVesDtl[41].Length >= 8)
                        NozzleMt3[nCurrentNozzle] = float.Parse(szVesDtl[41].Substring(0, 8));
                    else
                        NozzleMt3[nCurrentNozzle] = float.Parse(szVesDtl[41].Substring(0));

                    if (szVesDtl[41].Length > 8)
                        NozzleP3[nCurrentNozzle] = float.Parse(szVesDtl[41].Substring(8));

                    if (szVesDtl[42].Length >= 8)
                        NozzleVc3[nCurrentNozzle] = float.Parse(szVesDtl[42].Substring(0, 8));
                    else
                        NozzleVc3[nCurrentNozzle] = float.Parse(szVesDtl[42].Substring(0));

                    if (szVesDtl[42].Length > 8)
                        NozzleVl3[nCurrentNozzle] = float.Parse(szVesDtl[42].Substring(8));

                    // These single values occupy fields 25 to 28 and 30 whole.
                    NozzleRl[nCurrentNozzle] = float.Parse(szVesDtl[25]);
                    NozzleDx[nCurrentNozzle] = float.Parse(szVesDtl[26]);
                    NozzleMem[nCurrentNozzle] = float.Parse(szVesDtl[27]);
                    NozzleMemBend[nCurrentNozzle] = float.Parse(szVesDtl[28]);
                    fRefAngle[nCurrentNozzle] = float.Parse(szVesDtl[30]);
                    // Field 29 packs the calculation type in its first character and the
                    // print-stress flag in the rest; "21" gives type 2 with the flag set.
                    if (szVesDtl[29].Length >= 1)
                        NozzleCalcTyp[nCurrentNozzle] = (int)float.Parse(szVesDtl[29].Substring(0, 1));

                    if (szVesDtl[29].Length > 1)
                        nPrintStress[nCurrentNozzle] = (int)float.Parse(szVesDtl[29].Substring(1));

                    // Field 31 is split at characters 4 and 10: characters 0 to 3, 4 to 9, and 10
                    // onward. Example "0.251.500012.5" gives 0.25, 1.5 and 12.5. A field of 5 to 9
                    // characters takes the second value from everything after character 4 and
                    // leaves the offset at 0.
                    if (szVesDtl[31].Length >= 4)
                        NozzleMemPadEdge[nCurrentNozzle] = float.Parse(szVesDtl[31].Substring(0, 4));
                    else
                        NozzleMemPadEdge[nCurrentNozzle] = float.Parse(szVesDtl[31].Substring(0));

                    if (szVesDtl[31].Length > 4 && szVesDtl[31].Length >= 10)
                        NozzleMemBendPadEdge[nCurrentNozzle] = float.Parse(szVesDtl[31].Substring(4, 6));
                    else if (szVesDtl[31].Length > 4)
                        NozzleMemBendPadEdge[nCurrentNozzle] = float.Parse(szVesDtl[31].Substring(4));

                    if (szVesDtl[31].Length > 10)
                        fMiscOffset[nCurrentNozzle] = float.Parse(szVesDtl[31].Substring(10));

                    // Positions 6 and 7 of field 34 give LCS when the field has at least nine
                    // characters; a 7- or 8-character field gives LCS from position 6 to its end.
                    // Example "0603010211011" gives LCS 2, bPThrust 1, bIndices 0, b368 1 and
                    // bKnKb 1. Position 8 went to FVCrelief above.
                    if (szVesDtl[34].Length > 6 && szVesDtl[34].Length >= 9)
                        LCS[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(6, 2));
                    else if (szVesDtl[34].Length > 6)
                        LCS[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(6));

                    if (szVesDtl[34].Length > 9)
                        bPThrust[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(9, 1));

                    if (szVesDtl[34].Length > 10)
                        bIndices[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(10, 1));

                    if (szVesDtl[34].Length > 11)
                        b368[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(11, 1));

                    // bKnKb takes everything from position 12 on, so any nonzero number there
                    // later counts as true.
                    if (szVesDtl[34].Length > 12)
                        bKnKb[nCurrentNozzle] = (int)float.Parse(szVesDtl[34].Substring(12));

                    // The node is the first six characters when the field has eight or more,
                    // otherwise the whole field; "   12 48.5" gives node 12.
                    if (szVesDtl[35] != null)
                    {
                        if (szVesDtl[35].Length >= 8)
                            NozNode[nCurrentNozzle] = (int)float.Parse(szVesDtl[35].Substring(0, 6));
                        else
                            NozNode[nCurrentNozzle] = (int)float.Parse(szVesDtl[35].Substring(0));
                    }

                    // Field 36 splits at character 6: FilletPad from the first six characters,
                    // FilletNoz from the rest.
                    if (szVesDtl[36].Length >= 6)
                        FilletPad[nCurrentNozzle] = float.Parse(szVesDtl[36].Substring(0, 6));
                    else
                        FilletPad[nCurrentNozzle] = float.Parse(szVesDtl[36].Substring(0));

                    if (szVesDtl[36].Length > 6)
                        FilletNoz[nCurrentNozzle] = float.Parse(szVesDtl[36].Substring(6));

                    // Fields 43 to 45 each hold two vector components at the same 8-character
                    // split, giving Vx, Vy, Vz, Nx, Ny and Nz in that order.
                    if (szVesDtl[43].Length >= 8)
                        Vx[nCurrentNozzle] = float.Parse(szVesDtl[43].Substring(0, 8));
                    else
                        Vx[nCurrentNozzle] = float.Parse(szVesDtl[43].Substring(0));

                    if (szVesDtl[43].Length > 8)
                        Vy[nCurrentNozzle] = float.Parse(szVesDtl[43].Substring(8));

                    if (szVesDtl[44].Length >= 8)
                        Vz[nCurrentNozzle] = float.Parse(szVesDtl[44].Substring(0, 8));
                    else
                        Vz[nCurrentNozzle] = float.Parse(szVesDtl[44].Substring(0));

                    if (szVesDtl[44].Length > 8)
                        Nx[nCurrentNozzle] = float.Parse(szVesDtl[44].Substring(8));

                    if (szVesDtl[45].Length >= 8)
                        Ny[nCurrentNozzle] = float.Parse(szVesDtl[45].Substring(0, 8));
                    else
                        Ny[nCurrentNozzle] = float.Parse(szVesDtl[45].Substring(0));

                    if (szVesDtl[45].Length > 8)
                        Nz[nCurrentNozzle] = float.Parse(szVesDtl[45].Substring(8));

                    // fPvar is the whole of field 46.
                    fPvar[nCurrentNozzle] = float.Parse(szVesDtl[46]);
                }
            }

            // The counter advances after every call that got past the null-element check,
            // including calls beyond capacity.
            nCurrentNozzle++;
        }

        /// <summary>
        /// Builds the nozzle object for one record. It parses description, geometry and material
        /// fields from szVesEle and adds the values stored at slot nCurrentNozzle. It then creates
        /// a CNozzle and a CBSNozzle, adjusts both for older records, and adds the one matching
        /// pDoc.m_nDesignCode to pElement. The slot counter is not advanced here.
        /// </summary>
        public void ReadExtraLongString(CInput pDoc, ref string[] szVesEle, Element pElement)
        {
            int nElemIndex = (int)float.Parse(szVesEle[0]);

            // A missing element ends the read before any object is built, so nothing is added for
            // this record.
            if (pElement == null)
            {
                System.Diagnostics.Debug.WriteLine("WARNING - problem reading file -:  Could not locate nozzle on vessel element!");
                return;
            }

            // Field 2 is the description and field 5 the schedule text, which is normalized
            // further down.
            string szNozzleDesc = szVesEle[2];

            string szTemp;
            string szSchedule = szVesEle[5];

            szTemp = null;
            // Field 6 keeps the extra flags in its first eight characters, parsed and truncated to
            // an int; the text after them can be the PSP value below.
            if (szVesEle[6].Length >= 8)
                szTemp = szVesEle[6].Substring(0, 8);
            else
                szTemp = szVesEle[6].Substring(0);

            int nExtraFlags = 0;
            if (szTemp != null)
                nExtraFlags = (int)float.Parse(szTemp);

            szTemp = null;
            string szPSP = null;
            // Below version 2.95 the PSP text is the first eight characters of field 10. From 2.95
            // on it is the part of field 6 after character 8, or null when field 6 has eight
            // characters or fewer.
            if (pDoc.m_record.m_fVersion < 2.95f)
            {
                if (szVesEle[10].Length >= 8)
                    szPSP = szVesEle[10].Substring(0, 8);
                else
                    szPSP = szVesEle[10].Substring(0);
            }
            else
            {
                if (szVesEle[6].Length > 8)
                    szPSP = szVesEle[6].Substring(8);
            }

            // For keys above 1248 the whole of field 69 replaces whatever PSP text was picked
            // above.
            if (pDoc.m_record.m_lKey > 1248L)
            {
                szPSP = szVesEle[69];
            }

            string szMatN = szVesEle[11];

            szTemp = null;
            // Field 19 holds the material text code in its first eight characters and a number
            // after them.
            if (szVesEle[19].Length >= 8)
                szTemp = szVesEle[19].Substring(0, 8);
            else
                szTemp = szVesEle[19].Substring(0);
            string szMD = szTemp;

            float fMatM = 0.0f;
            szTemp = null;
            if (szVesEle[19].Length > 8)
                szTemp = szVesEle[19].Substring(8);

            int nMatC = 0;
            // The same tail is read twice: truncated to an int count for CMat and kept as a float
            // for CBSMat. Example tail "   2.5" gives nMatC 2 and fMatM 2.5. A missing tail or a
            // value below 1 leaves the count at 1, while fMatM keeps its parsed value or 0.
            if (szTemp != null)
            {
                nMatC = (int)float.Parse(szTemp);
                fMatM = float.Parse(szTemp);
            }
            if (nMatC < 1)
                nMatC = 1;

            string szNotes = null;
            // The first character of field 8 is passed to both constructors as a char; its text
            // after the eighth character becomes the notes.
            if (szVesEle[8].Length > 8)
                szNotes = szVesEle[8].Substring(8);

            string szNStiffRepad = null;
            // Field 27 splits at character 8: szNStiffRepad from the first eight characters,
            // szPStressUsed from the rest, or null when nothing follows.
            if (szVesEle[27].Length >= 8)
                szNStiffRepad = szVesEle[27].Substring(0, 8);
            else
                szNStiffRepad = szVesEle[27].Substring(0);

            string szPStressUsed = null;
            if (szVesEle[27].Length > 8)
                szPStressUsed = szVesEle[27].Substring(8);

            string szGenMatDesc = szVesEle[52];

            string szFrcAreaCalc = szVesEle[55];
            // For records below version 4.3 field 55 is ignored and null is passed instead.
            if (pDoc.m_record.m_fVersion < 4.3f)
            {
                szFrcAreaCalc = null;
            }

            // Design codes 0 and 1 build the long material name from field 11 alone; higher codes
            // also pass fields 58 and 59.
            if (pDoc.m_nDesignCode < 2)
            {
                pDoc.CreateLongMatName(ref szMatN, szVesEle, 11, -1, -1, -1);
            }
            else
            {
                pDoc.CreateLongMatName(ref szMatN, szVesEle, 11, 58, 59, -1);
            }

            float fMS;
            int nDSK = 0;
            // Field 16 splits at character 8; the number after it becomes the integer nDSK, which
            // stays 0 without a tail.
            if (szVesEle[16].Length >= 8)
                fMS = float.Parse(szVesEle[16].Substring(0, 8));
            else
                fMS = float.Parse(szVesEle[16].Substring(0));

            if (szVesEle[16].Length > 8)
                nDSK = (int)float.Parse(szVesEle[16].Substring(8));

            int ixS = 0;
            int iSpec = 0;
            // Field 18 splits the same way into ixS and iSpec, both truncated to int.
            if (szVesEle[18].Length >= 8)
                ixS = (int)float.Parse(szVesEle[18].Substring(0, 8));
            else
                ixS = (int)float.Parse(szVesEle[18].Substring(0));

            if (szVesEle[18].Length > 8)
                iSpec = (int)float.Parse(szVesEle[18].Substring(8));

            // Material Values
            float fMC = 0.0f;
            float fML = 0.0f;
            float fMt = 0.0f;
            float fYS = 0.0f;
            float fyh = 0.0f;
            float fST = 0.0f;
            // Fields 12 to 17 hold the material values, and an empty field leaves its value at 0;
            // field 16 again uses only its first eight characters.
            if (szVesEle[12].Length > 0)
                fMC = float.Parse(szVesEle[12]);
            if (szVesEle[13].Length > 0)
                fML = float.Parse(szVesEle[13]);
            if (szVesEle[14].Length > 0)
                fMt = float.Parse(szVesEle[14]);
            if (szVesEle[15].Length > 0)
                fYS = float.Parse(szVesEle[15]);
            if (szVesEle[16].Length >= 8)
                fyh = float.Parse(szVesEle[16].Substring(0, 8));
            else if (szVesEle[16].Length > 0)
                fyh = float.Parse(szVesEle[16].Substring(0));
            if (szVesEle[17].Length > 0)
                fST = float.Parse(szVesEle[17]);

            CMat pNewMat;
            // The CMat collects the values above for the CNozzle; a separate CBSMat is built later
            // from the same fields.
            pNewMat = new CMat(szMatN, fMC, fML, fMt,
                fYS, fyh, fST, ixS, iSpec, szMD, nMatC, nDSK);

            // if it reads a string as described (i.e.  SCH XX-STG) then convert it to the corresponding enumeration.
            if (szSchedule.Contains("SCH X-STG")) { szSchedule = "XS"; }
            // "SCH X-STG" is not a substring of "SCH XX-STG", so each maps on its own. Once
            // mapped, the "SCH " test below no longer matches.
            if (szSchedule.Contains("SCH XX-STG")) { szSchedule = "XXS"; }
            if (szSchedule.Contains("SCH STD")) { szSchedule = "STD"; }
            // TrimStart removes any leading run of S, C, H and space characters, so "SCH 80S"
            // becomes "80S" while the trailing S stays.
            if (szSchedule.Contains("SCH ")) { szSchedule = szSchedule.TrimStart(new char[] { 'S', 'C', 'H', ' ' }); }

            // Each flag defaults to false and is converted only when its array has been allocated;
            // Convert.ToBoolean treats any nonzero int as true.
            bool boolPrintStress = false;
            bool boolFVCrelief = false;
            bool boolPThrust = false;
            bool boolIndices = false;
            bool bool368 = false;
            bool boolKnKb = false;
            if (nPrintStress != null)
                boolPrintStress = Convert.ToBoolean(nPrintStress[nCurrentNozzle]);
            if (FVCrelief != null)
                boolFVCrelief = Convert.ToBoolean(FVCrelief[nCurrentNozzle]);
            if (bPThrust != null)
                boolPThrust = Convert.ToBoolean(bPThrust[nCurrentNozzle]);
            if (bIndices != null)
                boolIndices = Convert.ToBoolean(bIndices[nCurrentNozzle]);
            if (b368 != null)
                bool368 = Convert.ToBoolean(b368[nCurrentNozzle]);
            if (bKnKb != null)
                boolKnKb = Convert.ToBoolean(bKnKb[nCurrentNozzle]);

            // Trimming after the splits removes padding left by the fixed-width fields; null
            // values stay null.
            if (szPSP != null)
                szPSP = szPSP.Trim();
            if (szNStiffRepad != null)
                szNStiffRepad = szNStiffRepad.Trim();
            if (szPStressUsed != null)
                szPStressUsed = szPStressUsed.Trim();
            if (szNotes != null)
                szNotes = szNotes.Trim();
            if (szGenMatDesc != null)
                szGenMatDesc = szGenMatDesc.Trim();
            if (szFrcAreaCalc != null)
                szFrcAreaCalc = szFrcAreaCalc.Trim();


                // The constructor receives fields 3 to 34 and 48 to 67 parsed in place, then every
                // array value at this slot. Fields 50, 53, 54, 56, 62 and 63 are read as ints and
                // turned into booleans. Fields 29, 30, 51 and 57 are truncated to int.
                CNozzle pNewNozzle = new CNozzle(nElemIndex,
                    szNozzleDesc.Trim(), float.Parse(szVesEle[3]),
                    float.Parse(szVesEle[4]), szSchedule.Trim(), nExtraFlags, float.Parse(szVesEle[7]),
                    szVesEle[8][0], float.Parse(szVesEle[9]), szPSP,
                    float.Parse(szVesEle[34]), float.Parse(szVesEle[21]),
                    float.Parse(szVesEle[22]), float.Parse(szVesEle[20]),
                    float.Parse(szVesEle[23]), float.Parse(szVesEle[24]),
                    float.Parse(szVesEle[25]), float.Parse(szVesEle[26]),
                    szNStiffRepad, szPStressUsed, float.Parse(szVesEle[28]),
                    (int)float.Parse(szVesEle[29]), (int)float.Parse(szVesEle[30]), float.Parse(szVesEle[31]),
                    float.Parse(szVesEle[32]), float.Parse(szVesEle[33]), szNotes,
                    pNewMat, float.Parse(szVesEle[10]),
                    UserNozzleTr[nCurrentNozzle],
                    float.Parse(szVesEle[48]), float.Parse(szVesEle[49]),
                    Convert.ToBoolean(int.Parse(szVesEle[50])), (int)float.Parse(szVesEle[51]),
                    szGenMatDesc, Convert.ToBoolean(int.Parse(szVesEle[53])),
                    szFrcAreaCalc, Convert.ToBoolean(int.Parse(szVesEle[54])),
                    Convert.ToBoolean(int.Parse(szVesEle[56])), (int)float.Parse(szVesEle[57]),
                    NozzleMc[nCurrentNozzle],
                    NozzleMl[nCurrentNozzle],
                    NozzleMt[nCurrentNozzle],
                    NozzleP[nCurrentNozzle],
                    NozzleVc[nCurrentNozzle],
                    NozzleVl[nCurrentNozzle],
                    NozzleRl[nCurrentNozzle],
                    NozzleDx[nCurrentNozzle],
                    NozzleMem[nCurrentNozzle],
                    NozzleMemBend[nCurrentNozzle],
                    NozzleCalcTyp[nCurrentNozzle],
                    fRefAngle[nCurrentNozzle],
                    boolPrintStress,
                    NozzleMemPadEdge[nCurrentNozzle],
                    NozzleMemBendPadEdge[nCurrentNozzle],
                    fMiscOffset[nCurrentNozzle], ref pDoc.m_cCWEData,
                    FVCNomDia[nCurrentNozzle], FVCClass[nCurrentNozzle],
                    FVCType[nCurrentNozzle], FVCLength[nCurrentNozzle],
                    boolFVCrelief, LCS[nCurrentNozzle],
                    NozNode[nCurrentNozzle], boolPThrust,
                    boolIndices, bool368, boolKnKb,
                    FilletPad[nCurrentNozzle], FilletNoz[nCurrentNozzle],
                    NozzleMc2[nCurrentNozzle],
                    NozzleMl2[nCurrentNozzle],
                    NozzleMt2[nCurrentNozzle],
                    NozzleP2[nCurrentNozzle],
                    NozzleVc2[nCurrentNozzle],
                    NozzleVl2[nCurrentNozzle],
                    NozzleMc3[nCurrentNozzle],
                    NozzleMl3[nCurrentNozzle],
                    NozzleMt3[nCurrentNozzle],
                    NozzleP3[nCurrentNozzle],
                    NozzleVc3[nCurrentNozzle],
                    NozzleVl3[nCurrentNozzle],
                    Vx[nCurrentNozzle], Vy[nCurrentNozzle], Vz[nCurrentNozzle],
                    Nx[nCurrentNozzle], Ny[nCurrentNozzle], Nz[nCurrentNozzle],
                    fPvar[nCurrentNozzle],
                    Convert.ToBoolean(int.Parse(szVesEle[62])),
                    Convert.ToBoolean(int.Parse(szVesEle[63])),
                    float.Parse(szVesEle[64]),
                    float.Parse(szVesEle[65]),
                    float.Parse(szVesEle[66]),
                    float.Parse(szVesEle[67]));

            // Column 61 of the "ExportNozzle" table, row nCurrentNozzle + 1, supplies
            // m_NozJacketOrCore; only the integer result is used, converted to a boolean.
            int intNozJacketOrCore = 0;
            float fNozJacketOrCore = 0.0f;
            long lExtraFlags = 0L;
            GetActualDB(pDoc).GetItemValue("ExportNozzle", nCurrentNozzle + 1, 61, ref lExtraFlags, ref intNozJacketOrCore, ref fNozJacketOrCore);
            pNewNozzle.m_NozJacketOrCore = Convert.ToBoolean(intNozJacketOrCore);


            // clear the loads for nozzles without a load calculation
            if (pNewNozzle.m_nCalcMethod == 0)
            {
                // Zeroing happens after construction, so it overrides all eighteen load values the
                // arrays supplied: the base, EXP and OCC sets of six.
                pNewNozzle.m_fP = 0.0f;
                pNewNozzle.m_fVc = 0.0f;
                pNewNozzle.m_fVl = 0.0f;
                pNewNozzle.m_fMc = 0.0f;
                pNewNozzle.m_fMl = 0.0f;
                pNewNozzle.m_fMt = 0.0f;
                pNewNozzle.m_fEXPP = 0.0f;
                pNewNozzle.m_fEXPVc = 0.0f;
                pNewNozzle.m_fEXPVl = 0.0f;
                pNewNozzle.m_fEXPMc = 0.0f;
                pNewNozzle.m_fEXPMl = 0.0f;
                pNewNozzle.m_fEXPMt = 0.0f;
                pNewNozzle.m_fOCCP = 0.0f;
                pNewNozzle.m_fOCCVc = 0.0f;
                pNewNozzle.m_fOCCVl = 0.0f;
                pNewNozzle.m_fOCCMc = 0.0f;
                pNewNozzle.m_fOCCMl = 0.0f;
                pNewNozzle.m_fOCCMt = 0.0f;
            }

            // For design code 1 weld classes are renumbered: class 3 becomes 0 and higher classes
            // drop by one, so 4 becomes 3 and 5 becomes 4. The check for 3 runs first, so a class
            // just moved down to 3 is not reset to 0.
            if (pDoc.m_nDesignCode == 1)
            {
                if (pNewNozzle.m_nWeldClass == 3)
                {
                    pNewNozzle.m_nWeldClass = 0;
                }

                // shift the weld classes down one
                if (pNewNozzle.m_nWeldClass > 3)
                {
                    pNewNozzle.m_nWeldClass--;
                }
            }

            // For design code 0, fatigue nozzles from records with a key below 1246 get weld class
            // 0, and the document is flagged as holding such data.
            if (pDoc.m_nDesignCode == 0 && pNewNozzle.m_bFatigue && pDoc.m_record.m_lKey < 1246L)
            {
                pNewNozzle.m_nWeldClass = 0;
                pDoc.m_bHaveOldDiv1FatigueData = true;
            }

            // For records with a key of 1220 or below, the radial and lateral flags are derived
            // from angle and offset according to the element type. The int casts truncate, so an
            // angle of 0.7 counts as 0.
            if (pDoc.m_record.m_lKey <= 1220L)
            {
                // Element types 1 and 5: a nonzero angle means lateral; otherwise a nonzero offset
                // clears both flags and a zero offset means radial.
                if ((pElement.type() == 1L) || (pElement.type() == 5L))
                {
                    if ((int)pNewNozzle.m_fAngleShlNoz != 0)
                    {
                        pNewNozzle.m_bLateralNozzle = true;
                        pNewNozzle.m_bRadialNozzle = false;
                    }
                    else
                    {
                        if ((int)pNewNozzle.m_fOffset != 0)
                        {
                            pNewNozzle.m_bLateralNozzle = false;
                            pNewNozzle.m_bRadialNozzle = false;
                        }
                        else if ((int)pNewNozzle.m_fOffset == 0)
                        {
                            pNewNozzle.m_bLateralNozzle = false;
                            pNewNozzle.m_bRadialNozzle = true;
                        }
                    }
                    // Type 5 then rewrites the angle. An angle of 0 becomes 90 and lateral, 90
                    // becomes 0 and radial. Any other angle becomes 180 minus the sum of the
                    // cone's computed angle and the nozzle angle: cone 30 and nozzle 45 give 105.
                    // That branch casts the element to CCone and raises the special-nozzle message
                    // flag.
                    if (pElement.type() == 5L)
                    {
                        if ((int)pNewNozzle.m_fAngleShlNoz == 0)
                        {
                            pNewNozzle.m_fAngleShlNoz = 90.0f;
                            pNewNozzle.m_bLateralNozzle = true;
                            pNewNozzle.m_bRadialNozzle = false;
                        }
                        else if ((int)pNewNozzle.m_fAngleShlNoz == 90)
                        {
                            pNewNozzle.m_fAngleShlNoz = 0.0f;
                            pNewNozzle.m_bLateralNozzle = false;
                            pNewNozzle.m_bRadialNozzle = true;
                        }
                        else
                        {
                            // seems to still run - just display a message
                            float fHalfCone_MaxComputedAngle = ((CCone)(object)pElement).m_fComputedAngle;
                            pNewNozzle.m_fAngleShlNoz = 180.0f - (fHalfCone_MaxComputedAngle + pNewNozzle.m_fAngleShlNoz);
                            pDoc.m_bShowSpecialNozzleMessage = true;
                        }
                    }
                }
                else if (pElement.type() >= 2L && pElement.type() <= 4L)
                {
                    // This is a heuristic to determine nozzle type prior to version 1.2.2.0.
                    if ((int)pNewNozzle.m_fAngleShlNoz != 0)
                    {
                        // Types 2 to 4: a nonzero angle marks the nozzle lateral and raises the
                        // message flag; otherwise the offset decides as for types 1 and 5.
                        pDoc.m_bShowSpecialNozzleMessage = true;
                        pNewNozzle.m_bLateralNozzle = true;
                        pNewNozzle.m_bRadialNozzle = false;
                    }
                    else
                    {
                        if ((int)pNewNozzle.m_fOffset != 0)
                        {
                            pNewNozzle.m_bLateralNozzle = false;
                            pNewNozzle.m_bRadialNozzle = false;
                            // Offset nozzles on types 2 to 4 also take the larger of offset and
                            // distance as their distance; offset 12 and distance 8 give 12.
                            pNewNozzle.m_fDistance = (float)Math.Max((float)pNewNozzle.m_fOffset, (float)pNewNozzle.m_fDistance);
                        }
                        else if ((int)pNewNozzle.m_fOffset == 0)
                        {
                            pNewNozzle.m_bLateralNozzle = false;
                            pNewNozzle.m_bRadialNozzle = true;
                        }
                    }
                }
                else
                {
                    // Any other element type has its offset cleared first, so only the angle
                    // decides: nonzero is lateral, otherwise radial.
                    pNewNozzle.m_fOffset = 0.0f;
                    if ((int)pNewNozzle.m_fAngleShlNoz != 0)
                    {
                        pNewNozzle.m_bLateralNozzle = true;
                        pNewNozzle.m_bRadialNozzle = false;
                    }
                    else if (((int)pNewNozzle.m_fAngleShlNoz == 0) || ((int)pNewNozzle.m_fAngleShlNoz == 90))
                    {
                        pNewNozzle.m_bLateralNozzle = false;
                        pNewNozzle.m_bRadialNozzle = true;
                    }
                }
            }

            // The CBSMat values come from the same fields 12 to 18 as the CMat values, in
            // different roles. Field 14 gives fShellReinf, the first eight characters of fields 18
            // and 16 give fSp and fShellGap, and fields 12, 13, 15 and 17 give fHeadGap, fSv,
            // fActRt and fPadLength. Empty fields leave 0.
            float fShellReinf = 0.0f;
            float fSp = 0.0f;
            float fShellGap = 0.0f;
            float fHeadGap = 0.0f;
            float fSv = 0.0f;
            float fActRt = 0.0f;
            float fPadLength = 0.0f;

            if (szVesEle[14].Length > 0)
                fShellReinf = float.Parse(szVesEle[14]);
            if (szVesEle[18].Length >= 8)
                fSp = float.Parse(szVesEle[18].Substring(0, 8));
            else
                fSp = float.Parse(szVesEle[18].Substring(0));

            if (szVesEle[16].Length >= 8)
                fShellGap = float.Parse(szVesEle[16].Substring(0, 8));
            else
                fShellGap = float.Parse(szVesEle[16].Substring(0));

            if (szVesEle[12].Length > 0)
                fHeadGap = float.Parse(szVesEle[12]);
            if (szVesEle[13].Length > 0)
                fSv = float.Parse(szVesEle[13]);
            if (szVesEle[15].Length > 0)
                fActRt = float.Parse(szVesEle[15]);
            if (szVesEle[17].Length > 0)
                fPadLength = float.Parse(szVesEle[17]);

            // fMatM, the float form of the tail of field 19, is the last argument here.
            CBSMat pBSNewMat = new CBSMat(szMatN,
                fShellReinf, fSp, szMD, fShellGap,
                fHeadGap, fSv, fActRt, fPadLength, fMatM);

            // The CBSNozzle gets the same record fields and slot values as the CNozzle. It differs
            // in taking the CBSMat, an untrimmed description and schedule, and flags converted
            // straight from the arrays.
            CBSNozzle pNewBSNozzle = new CBSNozzle(nElemIndex, szNozzleDesc,
                float.Parse(szVesEle[3]),
                float.Parse(szVesEle[4]), szSchedule, nExtraFlags, float.Parse(szVesEle[7]),
                szVesEle[8][0], float.Parse(szVesEle[9]), szPSP,
                float.Parse(szVesEle[34]), float.Parse(szVesEle[21]), float.Parse(szVesEle[22]),
                float.Parse(szVesEle[20]), float.Parse(szVesEle[23]), float.Parse(szVesEle[24]),
                float.Parse(szVesEle[25]), float.Parse(szVesEle[26]), szNStiffRepad, szPStressUsed, float.Parse(szVesEle[28]),
                (int)float.Parse(szVesEle[29]), (int)float.Parse(szVesEle[30]), float.Parse(szVesEle[31]), float.Parse(szVesEle[32]), float.Parse(szVesEle[33]),
                szNotes,
                pBSNewMat, float.Parse(szVesEle[10]),
                UserNozzleTr[nCurrentNozzle],
                float.Parse(szVesEle[48]), float.Parse(szVesEle[49]),
                Convert.ToBoolean(int.Parse(szVesEle[50])), (int)float.Parse(szVesEle[51]),
                szGenMatDesc, Convert.ToBoolean(int.Parse(szVesEle[53])),
                szFrcAreaCalc, Convert.ToBoolean(int.Parse(szVesEle[54])),
                Convert.ToBoolean(int.Parse(szVesEle[56])), (int)float.Parse(szVesEle[57]),
                NozzleMc[nCurrentNozzle],
                NozzleMl[nCurrentNozzle],
                NozzleMt[nCurrentNozzle],
                NozzleP[nCurrentNozzle],
                NozzleVc[nCurrentNozzle],
                NozzleVl[nCurrentNozzle],
                NozzleRl[nCurrentNozzle],
                NozzleDx[nCurrentNozzle],
                NozzleMem[nCurrentNozzle],
                NozzleMemBend[nCurrentNozzle],
                NozzleCalcTyp[nCurrentNozzle],
                fRefAngle[nCurrentNozzle],
                Convert.ToBoolean(nPrintStress[nCurrentNozzle]),
                NozzleMemPadEdge[nCurrentNozzle],
                NozzleMemBendPadEdge[nCurrentNozzle],
                fMiscOffset[nCurrentNozzle], ref pDoc.m_cCWEData,
                FVCNomDia[nCurrentNozzle], FVCClass[nCurrentNozzle],
                FVCType[nCurrentNozzle], FVCLength[nCurrentNozzle],
                Convert.ToBoolean(FVCrelief[nCurrentNozzle]), LCS[nCurrentNozzle],
                NozNode[nCurrentNozzle], Convert.ToBoolean(bPThrust[nCurrentNozzle]),
                Convert.ToBoolean(bIndices[nCurrentNozzle]),
                Convert.ToBoolean(b368[nCurrentNozzle]
                ), Convert.ToBoolean(bKnKb[nCurrentNozzle]),
                FilletPad[nCurrentNozzle], FilletNoz[nCurrentNozzle],
                NozzleMc2[nCurrentNozzle],
                NozzleMl2[nCurrentNozzle],
                NozzleMt2[nCurrentNozzle],
                NozzleP2[nCurrentNozzle],
                NozzleVc2[nCurrentNozzle],
                NozzleVl2[nCurrentNozzle],
                NozzleMc3[nCurrentNozzle],
                NozzleMl3[nCurrentNozzle],
                NozzleMt3[nCurrentNozzle],
                NozzleP3[nCurrentNozzle],
                NozzleVc3[nCurrentNozzle],
                NozzleVl3[nCurrentNozzle],
                Vx[nCurrentNozzle],
                Vy[nCurrentNozzle],
                Vz[nCurrentNozzle],
                Nx[nCurrentNozzle],
                Ny[nCurrentNozzle],
                Nz[nCurrentNozzle],
                fPvar[nCurrentNozzle],
                Convert.ToBoolean(int.Parse(szVesEle[62])),
                Convert.ToBoolean(int.Parse(szVesEle[63])),
                float.Parse(szVesEle[64]),
                float.Parse(szVesEle[65]),
                float.Parse(szVesEle[66]),
                float.Parse(szVesEle[67]));

            // The same table cell as for the CNozzle is read again into the same locals.
            GetActualDB(pDoc).GetItemValue("ExportNozzle", nCurrentNozzle + 1, 61, ref lExtraFlags, ref intNozJacketOrCore, ref fNozJacketOrCore);
            pNewBSNozzle.m_NozJacketOrCore = Convert.ToBoolean(intNozJacketOrCore);

            // clear the loads for nozzles without a load calculation
            if (pNewBSNozzle.m_nCalcMethod == 0)
            {
                pNewBSNozzle.m_fP = 0.0f;
                pNewBSNozzle.m_fVc = 0.0f;
                pNewBSNozzle.m_fVl = 0.0f;
                pNewBSNozzle.m_fMc = 0.0f;
                pNewBSNozzle.m_fMl = 0.0f;
                pNewBSNozzle.m_fMt = 0.0f;
                pNewBSNozzle.m_fEXPP = 0.0f;
                pNewBSNozzle.m_fEXPVc = 0.0f;
                pNewBSNozzle.m_fEXPVl = 0.0f;
                pNewBSNozzle.m_fEXPMc = 0.0f;
                pNewBSNozzle.m_fEXPMl = 0.0f;
                pNewBSNozzle.m_fEXPMt = 0.0f;
                pNewBSNozzle.m_fOCCP = 0.0f;
                pNewBSNozzle.m_fOCCVc = 0.0f;
                pNewBSNozzle.m_fOCCVl = 0.0f;
                pNewBSNozzle.m_fOCCMc = 0.0f;
                pNewBSNozzle.m_fOCCMl = 0.0f;
                pNewBSNozzle.m_fOCCMt = 0.0f;
            }

            // The same angle and offset classification is repeated for the CBSNozzle. The
            // weld-class changes above apply to the CNozzle only.
            if (pDoc.m_record.m_lKey <= 1220L)
            {
                if ((pElement.type() == 1L) || (pElement.type() == 5L))
                {
                    if ((int)pNewBSNozzle.m_fAngleShlNoz != 0)
                    {
                        pNewBSNozzle.m_bLateralNozzle = true;
                        pNewBSNozzle.m_bRadialNozzle = false;
                    }
                    else
                    {
                        if ((int)pNewBSNozzle.m_fOffset != 0)
                        {
                            pNewBSNozzle.m_bLateralNozzle = false;
                            pNewBSNozzle.m_bRadialNozzle = false;
                        }
                        else if ((int)pNewBSNozzle.m_fOffset == 0)
                        {
                            pNewBSNozzle.m_bLateralNozzle = false;
                            pNewBSNozzle.m_bRadialNozzle = true;
                        }
                    }
                    // For the CBSNozzle only an angle of 0 is special on type 5, so an angle of 90
                    // also goes through the cone formula.
                    if (pElement.type() == 5L)
                    {
                        if ((int)pNewBSNozzle.m_fAngleShlNoz == 0)
                        {
                            pNewBSNozzle.m_fAngleShlNoz = 90.0f;
                            pNewBSNozzle.m_bLateralNozzle = true;
                            pNewBSNozzle.m_bRadialNozzle = false;
                        }
                        else
                        {
                            // seems to still run - just display a message
                            float fHalfCone_MaxComputedAngle = ((CCone)(object)pElement).m_fComputedAngle;
                            pNewBSNozzle.m_fAngleShlNoz = 180.0f - (fHalfCone_MaxComputedAngle + pNewBSNozzle.m_fAngleShlNoz);
                            pDoc.m_bShowSpecialNozzleMessage = true;
                        }
                    }
                }
                else if (pElement.type() >= 2L && pElement.type() <= 4L)
                {
                    // This is a heuristic to determine nozzle type prior to version 1.2.2.0.
                    if ((int)pNewBSNozzle.m_fAngleShlNoz != 0)
                    {
                        pDoc.m_bShowSpecialNozzleMessage = true;
                        pNewBSNozzle.m_bLateralNozzle = true;
                        pNewBSNozzle.m_bRadialNozzle = false;
                    }
                    else
                    {
                        // On types 2 to 4 an offset nozzle here keeps its distance unchanged.
                        if ((int)pNewBSNozzle.m_fOffset != 0)
                        {
                            pNewBSNozzle.m_bLateralNozzle = false;
                            pNewBSNozzle.m_bRadialNozzle = false;
                        }
                        else if ((int)pNewBSNozzle.m_fOffset == 0)
                        {
                            pNewBSNozzle.m_bLateralNozzle = false;
                            pNewBSNozzle.m_bRadialNozzle = true;
                        }
                    }
                }
                else
                {
                    pNewBSNozzle.m_fOffset = 0.0f;
                    if ((int)pNewBSNozzle.m_fAngleShlNoz != 0)
                    {
                        pNewBSNozzle.m_bLateralNozzle = true;
                        pNewBSNozzle.m_bRadialNozzle = false;
                    }
                    else if (((int)pNewBSNozzle.m_fAngleShlNoz == 0) || ((int)pNewBSNozzle.m_fAngleShlNoz == 90))
                    {
                        pNewBSNozzle.m_bLateralNozzle = false;
                        pNewBSNozzle.m_bRadialNozzle = true;
                    }
                }
            }

            // Field 29, already passed to both constructors, selects the reinforcement fields.
            // Types 1 and 4 read pad values from fields 44 to 47 and a pad material from fields 35
            // to 43. Type 5 reads hub values from fields 44 and 45, and type 6 adds field 46. Any
            // other type zeroes all of them.
            int nType = (int)float.Parse(szVesEle[29]);
            if ((nType == 1) || (nType == 4))
            {
                pNewNozzle.m_fPadDiameter = float.Parse(szVesEle[44]);
                pNewNozzle.m_fPadThkness = float.Parse(szVesEle[45]);
                pNewNozzle.m_fPadWeldDepth = float.Parse(szVesEle[46]);
                pNewNozzle.m_fPadWeldLeg = float.Parse(szVesEle[47]);
                // Field 68 is read only for the CNozzle.
                pNewNozzle.m_bPadReduceA5 = Convert.ToBoolean(int.Parse(szVesEle[68]));

                pNewBSNozzle.m_fPadDiameter = float.Parse(szVesEle[44]);
                pNewBSNozzle.m_fPadThkness = float.Parse(szVesEle[45]);
                pNewBSNozzle.m_fPadWeldDepth = float.Parse(szVesEle[46]);
                pNewBSNozzle.m_fPadWeldLeg = float.Parse(szVesEle[47]);

                string szMatN_Pad = szVesEle[35];

                string j2;
                string szMatMD_Pad;
                j2 = null;
                // Field 43 splits like field 19: a text code in the first eight characters and a
                // number after it. The number is read as an int count of at least 1 and as a
                // float.
                if (szVesEle[43].Length >= 8)
                    szMatMD_Pad = szVesEle[43].Substring(0, 8);
                else 
                    szMatMD_Pad = szVesEle[43].Substring(0);
                if (szVesEle[43].Length > 8)
                    j2 = szVesEle[43].Substring(8);

                int nnMatC_Pad = 0;
                float ffMatM_Pad = 0.0f;
                if (j2 != null)
                {
                    nnMatC_Pad = (int)float.Parse(j2);
                    ffMatM_Pad = float.Parse(j2);
                }

                if (nnMatC_Pad < 1)
                    nnMatC_Pad = 1;
               
                // The pad material name always passes fields 60 and 61, whatever the design code.
                pDoc.CreateLongMatName(ref szMatN_Pad, szVesEle, 35, 60, 61, -1);

                float ffS_Pad;
                int nnDSK_Pad;
                // Field 40 splits at character 8 into ffS_Pad and the integer nnDSK_Pad, which
                // stays 0 without a tail.
                if (szVesEle[40].Length >= 8)
                    ffS_Pad = float.Parse(szVesEle[40].Substring(0, 8));
                else
                    ffS_Pad = float.Parse(szVesEle[40].Substring(0));

                nnDSK_Pad = 0;
                if (szVesEle[40].Length > 8)
                    nnDSK_Pad = (int)float.Parse(szVesEle[40].Substring(8));

                // Pad fields 36 to 42 stand in for the main material's fields 12 to 18, shifted by
                // 24 and in the same roles. The only difference is 0 in the position where the
                // main CMat takes iSpec.
                pNewNozzle.m_padMat = new CMat(szMatN_Pad, float.Parse(szVesEle[36]), float.Parse(szVesEle[37]), float.Parse(szVesEle[38]), float.Parse(szVesEle[39]),
                    ffS_Pad, float.Parse(szVesEle[41]), (int)float.Parse(szVesEle[42]), 0, szMatMD_Pad, nnMatC_Pad, nnDSK_Pad);

                // The CBSMat takes the pad fields with the same shift of 24 as its main
                // counterpart: 38, 42, the text code, ffS_Pad from field 40, then 36, 37, 39, 41
                // and the float tail of field 43.
                pNewBSNozzle.m_padMat = new CBSMat(szMatN_Pad, float.Parse(szVesEle[38]),
                    float.Parse(szVesEle[42]), szMatMD_Pad, ffS_Pad, float.Parse(szVesEle[36]), float.Parse(szVesEle[37]), float.Parse(szVesEle[39]), float.Parse(szVesEle[41]), ffMatM_Pad);
            }
            else if (nType == 5)
            {
                // Hub types set only thickness and height here; the pad fields are not touched in
                // these branches.
                pNewNozzle.m_fHubThkness = float.Parse(szVesEle[44]);
                pNewNozzle.m_fHubHeight = float.Parse(szVesEle[45]);
                pNewBSNozzle.m_fHubThkness = float.Parse(szVesEle[44]);
                pNewBSNozzle.m_fHubHeight = float.Parse(szVesEle[45]);
            }
            else if (nType == 6)
            {
                pNewNozzle.m_fHubThkness = float.Parse(szVesEle[44]);
                pNewNozzle.m_fHubHeight = float.Parse(szVesEle[45]);
                pNewNozzle.m_fBevelHeight = float.Parse(szVesEle[46]);

                pNewBSNozzle.m_fHubThkness = float.Parse(szVesEle[44]);
                pNewBSNozzle.m_fHubHeight = float.Parse(szVesEle[45]);
                pNewBSNozzle.m_fBevelHeight = float.Parse(szVesEle[46]);
            }
            else
            {
                // Types without a pad or hub zero every pad and hub value on both objects.
                pNewNozzle.m_fPadDiameter = 0.0f;
                pNewNozzle.m_fPadThkness = 0.0f;
                pNewNozzle.m_fPadWeldDepth = 0.0f;
                pNewNozzle.m_fPadWeldLeg = 0.0f;
                pNewNozzle.m_bPadReduceA5 = false;
                pNewNozzle.m_fHubThkness = 0.0f;
                pNewNozzle.m_fHubHeight = 0.0f;
                pNewNozzle.m_fBevelHeight = 0.0f;

                pNewBSNozzle.m_fPadDiameter = 0.0f;
                pNewBSNozzle.m_fPadThkness = 0.0f;
                pNewBSNozzle.m_fPadWeldDepth = 0.0f;
                pNewBSNozzle.m_fPadWeldLeg = 0.0f;
                pNewBSNozzle.m_fHubThkness = 0.0f;
                pNewBSNozzle.m_fHubHeight = 0.0f;
                pNewBSNozzle.m_fBevelHeight = 0.0f;
            }

            // Both objects are built for every record, but only one is added: design codes below 2
            // add the CNozzle, other codes the CBSNozzle, and the other reference is dropped.
            if (pDoc.m_nDesignCode < 2)
            {
                AddToList(pElement, pNewNozzle);
                pNewBSNozzle = null;
            }
            else
            {
                AddToList(pElement, pNewBSNozzle);
                pNewNozzle = null;
            }
        }
    }
}
