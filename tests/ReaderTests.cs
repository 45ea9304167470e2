/*
 * Reads the vessel and horizontal samples that TestHost.MakeSample writes with CInput, then checks
 * the resulting elements, details, attachments, units and setup flags. Other tests change the
 * sample's SQLite database before reading it. SetDetailField rewrites one fixed-width 16-character
 * field of a record's Data column, and raw SQL changes the file version or adds tables and
 * records. These edits cover short packed fields, an option newer than the file and an
 * out-of-range version. The last test parses a text file of bracketed keys with VesselSummary.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using GalveVio;
using Xunit;

namespace Tests
{
    public class ReaderTests
    {
        static CInput Read(string path)
        {
            // A new CInput for each path, so no reader state carries over between calls.
            CInput input = new CInput();
            input.Read(path);
            return input;
        }

        static IEnumerable<CDetail> Details(Element element)
        {
            // m_details is a list of lists, some of them null. The null ones are skipped, and the
            // rest are flattened in order and cast to CDetail, which throws if any item is not
            // one.
            return ((List<List<object>>)element.m_details).Where(l => l != null).SelectMany(l => l).Cast<CDetail>();
        }

        [Fact]
        public void VerticalSampleReadsEveryElementWithItsDetails()
        {
            string path = TestHost.MakeSample("vessel");
            CInput input = Read(path);
            List<Element> elements = input.GetElementList();

            Assert.True(input.m_bVertical);
            // Element type codes and inside diameters, listed in file order.
            Assert.Equal(new[] { 8, 2, 1, 5, 1, 7, 3 }, elements.Select(e => e.m_nType));
            Assert.Equal(new[] { 60f, 60f, 60f, 60f, 40f, 40f, 40f }, elements.Select(e => e.m_fInsideDiameter));
            Assert.Equal(20f, elements[2].m_fDistance);
            // The third element's details in the order they were read, followed by the class each
            // record became.
            Assert.Equal(new[] { "N1", "N2", "R1", "TRAYS", "CLIP1" }, Details(elements[2]).Select(d => d.m_strDetailID));
            Assert.Equal(new[] { typeof(CNozzle), typeof(CNozzle), typeof(CBarRing), typeof(CTray), typeof(CClip) }, Details(elements[2]).Select(d => d.GetType()));
            Assert.IsType<CSectionRing>(Details(elements[4]).First());
            Assert.IsType<CPlatform>(Details(elements[4]).Last());
            Assert.NotNull(elements[2].GetLeg());
            Assert.NotNull(elements[2].m_pInsulation);
            Assert.NotNull(elements[2].m_pHalfPipeJacket);
            Assert.NotNull(elements[4].m_pLining);
            Assert.NotNull(elements[4].GetLiftingLug());
            Assert.NotNull(elements[4].m_pAppendix9Jacket);
            Assert.NotNull(((CSkirt)elements[0]).m_pBasering);

            // The lug's short record makes it, its long record of the same node adds the plates.
            CLug lug = elements[4].GetLug();
            Assert.Equal(4, lug.m_nNumber);
            Assert.Equal(6f, lug.m_fBottomWidth);

            // Units and labels come from the file; the log goes beside it.
            Assert.Equal("ft", input.m_unitLabel.m_strLength);
            Assert.Equal(1f, input.m_unit.m_fDiameter);
            // The expected path is joined with a backslash, so the sample named vessel gives its
            // folder plus \vessel.txt whatever the platform's separator.
            Assert.Equal(System.IO.Path.GetDirectoryName(path) + "\\vessel.txt", input.GetLogHandler().GetLogFilePath());
            // GetProperties is keyed by resource strings, here the element type label.
            Assert.Equal("Cylinder", elements[2].GetProperties()[GalveVio.Properties.Resources.ElementType]);
        }

        [Fact]
        public void HorizontalSampleReadsTheExchangerWithSaddlesAndTubesheet()
        {
            CInput input = Read(TestHost.MakeSample("horizontal"));
            List<Element> elements = input.GetElementList();

            Assert.False(input.m_bVertical);
            Assert.Equal(new[] { 6, 1, 1, 5, 1, 4 }, elements.Select(e => e.m_nType));
            Assert.IsType<CSaddle>(Details(elements[2]).Single());
            Assert.NotNull(((CCone)elements[3]).m_pToricone);
            // The enum is cast to int to compare it with the int field.
            Assert.Equal((int)TubeSheetType.UTube, input.m_pTubesheetMain.m_nTubeSheetType);
            Assert.NotNull(input.m_pTubesheet);
            // Every element, the hemisphere too, lists its properties.
            Assert.Equal("Sphere", elements[5].GetProperties()[GalveVio.Properties.Resources.ElementType]);
        }

        /// <summary>
        /// Puts value in the 16-character slot of one field of a record (row id) of a table.
        /// </summary>
        internal static void SetDetailField(string path, int id, int field, string value, string table = "VesselDetailData")
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                // SQLite's substr counts from 1. substr(Data, 1, field*16) keeps the fields before
                // this one, the value padded to 16 characters comes next, and the rest follows
                // from character field*16 + 17, skipping the old 16. For field 2, characters 1 to
                // 32 stay, 33 to 48 are replaced and 49 onward follow. A value longer than 16 is
                // not cut, so it lengthens the record and shifts every later field.
                SQLiteCommand command = new SQLiteCommand("UPDATE " + table + " SET Data = substr(Data, 1, @start) || @value || substr(Data, @start + 17) WHERE rowid = @id", connection);
                command.Parameters.AddWithValue("@start", field * 16);
                command.Parameters.AddWithValue("@value", value.PadRight(16));
                // The id is matched against SQLite's rowid, not against a column of the table.
                command.Parameters.AddWithValue("@id", id);
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void PackedFieldsShorterThanTheirSlotsAreReadWhole()
        {
            string path = TestHost.MakeSample("vessel");
            // The jacket's code, stress ratio and material number without their second value, the
            // legs' check flags with only the first group, and the base ring's blank column 31.
            SetDetailField(path, 15, 14, "0");
            SetDetailField(path, 15, 12, "17100");
            SetDetailField(path, 15, 15, "SA-516");
            SetDetailField(path, 5, 28, "0001");
            // An empty value becomes 16 spaces, that is, a blank field.
            SetDetailField(path, 6, 31, "", "VesselDetailDataLong");
            // The body flange designed from a record of its own, with a thickness of 8 characters.
            SetDetailField(path, 6, 28, "Y", "ElementData");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                // A new long record of 64 fields, each padded to 16 characters. All are 0 except
                // the four set below, and field 18 holds 8 characters in its 16-character slot.
                string[] fields = Enumerable.Repeat("0", 64).ToArray();
                fields[0] = "60";
                fields[1] = "22";
                fields[3] = "Weld Neck    II";
                fields[18] = "0.125000";
                // The record is inserted as rowid 7, and HeaderRecord.Additional is raised by one
                // in the same command, keeping that count in step with the added record.
                SQLiteCommand command = new SQLiteCommand("INSERT INTO VesselDetailDataLong VALUES (7, @data); UPDATE HeaderRecord SET Additional = Additional + 1", connection);
                command.Parameters.AddWithValue("@data", string.Concat(fields.Select(f => f.PadRight(16))));
                command.ExecuteNonQuery();
            }

            List<Element> elements = Read(path).GetElementList();

            // Each object whose record was given a shortened or blank field is still built.
            Assert.NotNull(elements[2].m_pHalfPipeJacket);
            Assert.NotNull(elements[2].GetLeg());
            Assert.NotNull(((CSkirt)elements[0]).m_pBasering);
            Assert.NotNull(((CBodyFlange)elements[5]).m_pFlange);
        }

        [Fact]
        public void AnOptionNewerThanTheFileStaysOff()
        {
            string path = TestHost.MakeSample("vessel");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                // A 4.0 file with flags 13 and 14 stored on; flag 14 came with 4.3.
                new SQLiteCommand("UPDATE FileVersion SET Version = 4.0; CREATE TABLE SetupDbandMisc (C0, C1, C2); INSERT INTO SetupDbandMisc VALUES (0, 0, 1);" +
                    "CREATE TABLE SetupNozzles (C0, C1); INSERT INTO SetupNozzles VALUES (0, 1)", connection).ExecuteNonQuery();
            }

            // Both setup tables store 1 in their last column, yet for this 4.0 file the read keeps
            // flag 13 on and flag 14 off.
            CInput input = Read(path);

            Assert.True(input.m_bSetup[13]);
            Assert.False(input.m_bSetup[14]);
        }

        [Fact]
        public void AVersionOutsideOneToSixteenIsRefused()
        {
            string path = TestHost.MakeSample("vessel");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                // 17 is one above the range of versions the reader accepts.
                new SQLiteCommand("UPDATE FileVersion SET Version = 17", connection).ExecuteNonQuery();
            }

            CInput input = null;
            // Read runs inside CloseMessageBoxes, and the lambda assigns input so the reader can
            // still be checked after its message is closed.
            var messages = TestHost.CloseMessageBoxes(() => input = Read(path));

            Assert.Contains("This input file is corrupted and cannot be opened", messages.Single());
            // The refused file leaves an empty element list, not null.
            Assert.Empty(input.GetElementList());
        }

        [Fact]
        public void VesselSummaryKeepsTheListedKeysAndTheFirstValue()
        {
            string path = System.IO.Path.GetTempFileName();
            // A kept key, the Empty key twice, and a key that the summary does not keep.
            System.IO.File.WriteAllLines(path, new[] { "[Vessel Design Code] ASME VIII-1", "[Empty] 12000", "[Empty] 99", "[Other] x" });

            Dictionary<string, string> summary = new VesselSummary().Read(path);

            Assert.Equal("ASME VIII-1", summary["Vessel Design Code"]);
            // [Empty] is stored as Empty Weight with its first value, 12000, and the 99 on the
            // repeated key is dropped.
            Assert.Equal("12000", summary["Empty Weight"]);
            // [Other] is not kept, so two entries remain.
            Assert.Equal(2, summary.Count);
        }
    }
}
