/*
 * Loads unit conversion factors and their display labels for a document from two tables into fresh
 * CUnit and CUnitLabel objects on pDoc. ReadData is the entry point and calls ReadUnitData only
 * when bReadingPVI is false, so a PVI read leaves pDoc.m_unit and pDoc.m_unitLabel as they were.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace GalveVio
{
    public class UnitDB : CDatabaseData
    {
        public UnitDB() { }

        ~UnitDB() { }

        /// <summary>
        /// Factors are read by item number through the float ref of GetItemValue, with lValue and
        /// nValue as discarded outputs; labels are read one at a time with GetTableData into a
        /// single string variable.
        /// </summary>
        public void ReadUnitData(CInput pDoc)
        {
            // Both objects are replaced before reading, so no factor or label survives from the
            // objects held before this call.
            pDoc.m_unit = new CUnit();
            pDoc.m_unitLabel = new CUnitLabel();

            //Read Conversion Constants
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 0, ref lValue, ref nValue, ref pDoc.m_unit.m_fLength);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 1, ref lValue, ref nValue, ref pDoc.m_unit.m_fForce);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 2, ref lValue, ref nValue, ref pDoc.m_unit.m_fMass);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 3, ref lValue, ref nValue, ref pDoc.m_unit.m_fArea);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 4, ref lValue, ref nValue, ref pDoc.m_unit.m_fMoment);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 5, ref lValue, ref nValue, ref pDoc.m_unit.m_fStress);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 6, ref lValue, ref nValue, ref pDoc.m_unit.m_fTemperature);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 7, ref lValue, ref nValue, ref pDoc.m_unit.m_fOffset);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 8, ref lValue, ref nValue, ref pDoc.m_unit.m_fPressure);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 9, ref lValue, ref nValue, ref pDoc.m_unit.m_fModulus);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 10, ref lValue, ref nValue, ref pDoc.m_unit.m_fPipeDensity);
            // Items 11 and 12 are skipped here, and item 19 further down, so the numbering has
            // gaps; each item number must stay paired with its field.
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 13, ref lValue, ref nValue, ref pDoc.m_unit.m_fWindSpeed);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 14, ref lValue, ref nValue, ref pDoc.m_unit.m_fTrayWeight);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 15, ref lValue, ref nValue, ref pDoc.m_unit.m_fInertia);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 16, ref lValue, ref nValue, ref pDoc.m_unit.m_fGLoad);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 17, ref lValue, ref nValue, ref pDoc.m_unit.m_fWindLoad);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 18, ref lValue, ref nValue, ref pDoc.m_unit.m_fElevation);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 20, ref lValue, ref nValue, ref pDoc.m_unit.m_fDiameter);
            GetActualDB(pDoc).GetItemValue("UnitsConversionConstants", -1, 21, ref lValue, ref nValue, ref pDoc.m_unit.m_fThkness);

            //Read Labels
            String value = null;
            
            // Every label call passes 5 and a running number, and that number is one above the
            // item number of the factor with the same name: length is factor 0 and label 1, wind
            // speed is factor 13 and label 14.
            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 1);
            pDoc.m_unitLabel.m_strLength = value;

            // Because value is shared, each label takes the string the call leaves there; if a
            // call does not assign it, the label repeats the previous one.
            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 2);
            pDoc.m_unitLabel.m_strForce = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 3);
            pDoc.m_unitLabel.m_strMass = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 4);
            pDoc.m_unitLabel.m_strArea = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 5);
            pDoc.m_unitLabel.m_strMoment = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 6);
            pDoc.m_unitLabel.m_strStress = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 7);
            pDoc.m_unitLabel.m_strTemperature = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 8);
            pDoc.m_unitLabel.m_strOffset = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 9);
            pDoc.m_unitLabel.m_strPressure = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 10);
            pDoc.m_unitLabel.m_strModulus = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 11);
            pDoc.m_unitLabel.m_strPipeDensity = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 12);
            // Labels 12 and 13 have no factor read above, in line with the skipped factor items 11
            // and 12.
            pDoc.m_unitLabel.m_strInsulDensity = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 13);
            pDoc.m_unitLabel.m_strFluidDensity = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 14);
            pDoc.m_unitLabel.m_strWindSpeed = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 15);
            pDoc.m_unitLabel.m_strTrayWeight = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 16);
            pDoc.m_unitLabel.m_strInertia = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 17);
            pDoc.m_unitLabel.m_strGLoad = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 18);
            pDoc.m_unitLabel.m_strWindLoad = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 19);
            pDoc.m_unitLabel.m_strElevation = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 20);
            // Volume, label 20, likewise lines up with the skipped factor item 19.
            pDoc.m_unitLabel.m_strVolume = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 21);
            pDoc.m_unitLabel.m_strDiameter = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 22);
            pDoc.m_unitLabel.m_strThkness = value;

            GetActualDB(pDoc).GetTableData("UnitsConversionLabels",ref value, 5, 23);
            // The final label, number 23, has no factor counterpart.
            pDoc.m_unitLabel.m_strName = value;
        }

        /// <summary>
        /// Takes the same arguments as SetupDataDB.ReadData; with bReadingPVI true it reads nothing
        /// and returns.
        /// </summary>
        public void ReadData(CInput pDoc, bool bReadingPVI, String filename)
        {
            
            if (!bReadingPVI)
            {
                ReadUnitData(pDoc);
            }
        }
    }
}
