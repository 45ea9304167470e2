/*
 * Wraps a SQLite connection for reading single values or strings from named tables, and routes
 * vessel details into the lists of the element that owns them. OpenDB must run first: it creates
 * and opens m_dbCon, which GetItemValue, GetTableData and CloseDB all use. Each read either
 * selects a whole table or one row by its ID column, and copies the requested column into a ref
 * argument, leaving it unchanged when no row matches. AddToList dispatches on the detail's exact
 * runtime type and on the element's numeric type code, casting the element to the matching shape
 * class.
 */
namespace GalveVio
{
    using System;
    using System.Data.SQLite;
    using System.Windows.Forms;

    public class CDatabaseData
    {
        public CDatabaseData()
        {
            // Allocates 50 setup integers and 96 element strings; these sizes are fixed here.
            this.nSetup = new int[50];
            this.szVesEle = new string[0x60];
        }

        /// <summary>
        /// Does nothing when either argument is null. Types are compared with GetType() ==, so a
        /// subclass of CNozzle or another detail class matches no branch and is silently dropped.
        /// Any pairing of detail and element type code that has no case below is also ignored.
        /// </summary>
        public void AddToList(Element pElement, CDetail pDetail)
        {
            if ((pDetail != null) && (pElement != null))
            {
                // Element type codes map to classes by the casts: 1 CCylinder, 2 CEllipse, 3
                // CToriSphere, 4 CSphere, 5 CCone, 6 CWeldFlat, 7 CBodyFlange, 8 CSkirt. Nozzles
                // may go on codes 1 to 7.
                if (pDetail.GetType() == typeof(CNozzle))
                {
                    switch (pElement.type())
                    {
                        case 1L:
                            ((CCylinder) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 2L:
                            ((CEllipse) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 3L:
                            ((CToriSphere) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 4L:
                            ((CSphere) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 5L:
                            ((CCone) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 6L:
                            ((CWeldFlat) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;

                        case 7L:
                            ((CBodyFlange) pElement).GetNozzleList().Add((CNozzle) pDetail);
                            break;
                    }
                }
                else if (pDetail.GetType() == typeof(CBSNozzle))
                {
                    switch (pElement.type())
                    {
                        case 1L:
                            ((CCylinder) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 2L:
                            ((CEllipse) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 3L:
                            ((CToriSphere) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 4L:
                            ((CSphere) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 5L:
                            ((CCone) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 6L:
                            ((CWeldFlat) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;

                        case 7L:
                            ((CBodyFlange) pElement).GetBSNozzleList().Add((CBSNozzle) pDetail);
                            break;
                    }
                }
                else if (((pDetail.GetType() == typeof(CBarRing)) || (pDetail.GetType() == typeof(CBarBSRing))) || ((pDetail.GetType() == typeof(CSectionRing)) || (pDetail.GetType() == typeof(CSectionBSRing))))
                {
                    switch (pElement.type())
                    {
                        case 1L:
                            ((CCylinder) pElement).GetRingList().Add((CRing) pDetail);
                            break;

                        case 5L:
                            ((CCone) pElement).GetRingList().Add((CRing) pDetail);
                            break;
                    }
                }
                else if (pDetail.GetType() == typeof(CSaddle))
                {
                    // Saddles attach only to cylinders.
                    if (pElement.type() == 1L)
                    {
                        ((CCylinder) pElement).GetSaddleList().Add((CSaddle) pDetail);
                    }
                }
                else if (pDetail.GetType() == typeof(CTray))
                {
                    // Trays attach only to cylinders and are added as the CDetail without a cast.
                    if (pElement.type() == 1L)
                    {
                        ((CCylinder) pElement).GetTrayList().Add(pDetail);
                    }
                }
                else if (pDetail.GetType() == typeof(CLeg))
                {
                    // A leg is set on the element rather than appended to a list; codes 1 to 5
                    // accept it.
                    switch (pElement.type())
                    {
                        case 1L:
                            ((CCylinder) pElement).SetLeg((CLeg) pDetail);
                            break;

                        case 2L:
                            ((CEllipse) pElement).SetLeg((CLeg) pDetail);
                            break;

                        case 3L:
                            ((CToriSphere) pElement).SetLeg((CLeg) pDetail);
                            break;

                        case 4L:
                            ((CSphere) pElement).SetLeg((CLeg) pDetail);
                            break;

                        case 5L:
                            ((CCone) pElement).SetLeg((CLeg) pDetail);
                            break;
                    }
                }
                else if (pDetail.GetType() == typeof(CPlatform))
                {
                    // Platforms accept codes 1 to 5 and the skirt (8), but not codes 6 or 7.
                    switch (pElement.type())
                    {
                        case 1L:
                            ((CCylinder) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;

                        case 2L:
                            ((CEllipse) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;

                        case 3L:
                            ((CToriSphere) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;

                        case 4L:
                            ((CSphere) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;

                        case 5L:
                            ((CCone) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;

                        case 8L:
                            ((CSkirt) pElement).GetPlatformList().Add((CPlatform) pDetail);
                            break;
                    }
                }
            }
        }

        public void CloseDB()
        {
            // Requires OpenDB to have run; before that m_dbCon is null and this call throws.
            this.m_dbCon.Close();
        }

        /// <summary>
        /// Makes a table name usable as a SQLite identifier by wrapping it in double quotes and
        /// doubling any quote inside it, so my"tbl becomes "my""tbl".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The column is read as a double and cast to each output type; the casts to int and long
        /// truncate toward zero, so 3.7 gives 3, 3 and 3.7f. Outputs are assigned only inside the
        /// read loop, so if no row matches they keep the values the caller passed in.
        /// </summary>
        public void GetItemValue(string from_table, int row_number, int nColumn, ref long lValue, ref int nValue, ref float fValue)
        {
            // A negative row_number reads the whole table. Every row overwrites the outputs, so
            // the last row returned wins. Row 0 goes to the ID query below, unlike GetTableData,
            // where row 0 reads the whole table.
            if (row_number < 0)
            {
                try
                {
                    SQLiteCommand command = new SQLiteCommand();
                    command.Connection = this.m_dbCon;
                    string str = string.Format("SELECT * FROM {0}", QuoteIdentifier(from_table));
                    command.CommandText = str;
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        nValue = (int) reader.GetDouble(nColumn);
                        lValue = (long) reader.GetDouble(nColumn);
                        fValue = (float) reader.GetDouble(nColumn);
                    }
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }
            try
            {
                SQLiteCommand command2 = new SQLiteCommand();
                command2.Connection = this.m_dbCon;
                // row_number is an int formatted straight into the SQL and matched against the
                // table's ID column; the table name goes through QuoteIdentifier.
                string str2 = string.Format("SELECT * FROM {0} where ID = {1}", QuoteIdentifier(from_table), row_number);
                command2.CommandText = str2;
                SQLiteDataReader reader2 = command2.ExecuteReader();
                while (reader2.Read())
                {
                    nValue = (int) reader2.GetDouble(nColumn);
                    lValue = (long) reader2.GetDouble(nColumn);
                    fValue = (float) reader2.GetDouble(nColumn);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the text in column col_number into row_data. As in GetItemValue, the last row
        /// read wins, and row_data is left unchanged when no row is returned.
        /// </summary>
        public void GetTableData(string from_table, ref string row_data, int row_number, int col_number)
        {
            // A row_number below 1 (including 0) reads the whole table; otherwise the row whose ID
            // equals row_number is read.
            if (row_number < 1)
            {
                try
                {
                    SQLiteCommand command = new SQLiteCommand();
                    command.Connection = this.m_dbCon;
                    string str = string.Format("SELECT * FROM {0}", QuoteIdentifier(from_table));
                    command.CommandText = str;
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        row_data = reader.GetString(col_number);
                    }
                    return;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    return;
                }
            }
            try
            {
                SQLiteCommand command2 = new SQLiteCommand();
                command2.Connection = this.m_dbCon;
                string str2 = string.Format("SELECT * FROM {0} where ID = {1}", QuoteIdentifier(from_table), row_number);
                command2.CommandText = str2;
                SQLiteDataReader reader2 = command2.ExecuteReader();
                while (reader2.Read())
                {
                    row_data = reader2.GetString(col_number);
                }
            }
            catch (Exception exception2)
            {
                MessageBox.Show(exception2.Message);
            }
        }

        /// <summary>
        /// Returns the database object held by the given document and does not use this instance.
        /// </summary>
        public CDatabaseData GetActualDB(CInput pDoc)
        {
            return pDoc.m_pvDB;
        }

        /// <summary>
        /// The filename is stored before the open attempt, and m_dbCon is replaced by a new
        /// connection even when opening fails. After a false result m_dbCon is non-null but not
        /// open, and any earlier connection object is no longer referenced here.
        /// </summary>
        public bool OpenDB(string filename)
        {
            this.m_strFilename = filename;
            // The filename is inserted as the Data Source value of the SQLite connection string.
            string connectionString = string.Format("Data Source={0}", filename);
            this.m_dbCon = new SQLiteConnection();
            try
            {
                this.m_dbCon.ConnectionString = connectionString;
                this.m_dbCon.Open();
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }
        }

        public void ReadData(CInput pDoc, bool bReadingPVI, string filename)
        {
        }

        public void ReadExtraLongString(CInput pDoc, ref string[] szVesEle, Element pElement)
        {
        }

        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
        }

        public string m_strFilename;
        /// <summary>
        /// Created by OpenDB and shared by every query method and by CloseDB.
        /// </summary>
        public SQLiteConnection m_dbCon;
        public int nValue;
        public float fValue;
        public long lValue;
        public int[] nSetup;
        public string[] szVesEle;
    }
}
