using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Inventor;
using Xunit;

namespace Tests
{
    public class LoadTests
    {
        /// <summary>
        /// Loads the sample through the add-in's Load button; returns the folder of its parts.
        /// </summary>
        static string Load(string sample, out string input, out HostApplication application, Action<string> change = null)
        {
            VelleTra.StandardAddInServer addIn;
            application = TestHost.Activate(out addIn);
            input = TestHost.MakeSample(sample);
            change?.Invoke(input);
            Assert.Empty(TestHost.Load(application, input));
            TestHost.ClosePanels();
            addIn.Deactivate();
            return VelleTra.IGlobalRenderer.GetTempFolderPath(input, false);
        }

        /// <summary>
        /// The listings of the parts of one type. Element parts are numbered across the loads of a
        /// session, so they are taken together.
        /// </summary>
        static string Part(string folder, string type, string name = "*")
        {
            return string.Join("\n", Directory.GetFiles(System.IO.Path.Combine(folder, type), name + ".ipt").Select(System.IO.File.ReadAllText));
        }

        static List<double[]> Points(string text, string pattern)
        {
            return Regex.Matches(text, pattern).Cast<Match>()
                .Select(m => Enumerable.Range(1, 3).Select(i => double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray()).ToList();
        }

        [Fact]
        public void LoadingTheVerticalSampleSavesAPartPerElementAndDetailAndTheAssembly()
        {
            string input;
            string folder = Load("vessel", out input, out _);

            string[] parts = Directory.GetFiles(folder, "*.ipt", SearchOption.AllDirectories)
                .Select(p => System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(p))).Distinct().ToArray();
            Assert.Equal(new[] { "Appendix 9 Jacket", "Bar Ring", "Body Flange", "Clip", "Cone", "Cylinder", "Ellipse", "Half Pipe Jacket",
                "Insulation", "Lifting Lug", "Lining", "Lug", "Nozzle", "Pipe Leg", "Platform", "Skirt", "Structural Leg", "Structural Rings",
                "Torisphere", "Tray" }, parts.OrderBy(p => p, StringComparer.Ordinal));

            // The first shell course: 60 in inside diameter, 0.5 in wall, 20 ft long, starting
            // above the 10 ft skirt and the 2 in head (centimetres in the host).
            Assert.Contains("cylinder/cone from (0, 309.881, 0) to (0, 919.481, 0), radii 77.47 x 77.47", Part(folder, "Cylinder"));

            string assembly = System.IO.File.ReadAllText(Directory.GetFiles(folder, "*.iam").Single());
            Assert.Matches("\"Cylinder(\\d+)\" from " + folder + "/Cylinder/Cylinder\\1.ipt", assembly);
            Assert.Contains("Level of detail \"Nozzle\"", assembly);
            Assert.Contains("Design view \"Nozzle\"", assembly);

            string log = System.IO.File.ReadAllText(System.IO.Path.ChangeExtension(input, ".txt"));
            Assert.Contains("Model loading started", log);
            Assert.Contains("Model loading finished", log);
        }

        [Fact]
        public void LoadingTheHorizontalSampleLaysTheElementsAlongX()
        {
            string input;
            HostApplication application;
            string folder = Load("horizontal", out input, out application);

            foreach (string type in new[] { "Saddle", "Tubesheet Assembly", "Sphere", "Welded Flat", "Cone" })
                Assert.NotEmpty(Part(folder, type));
            Assert.Contains("Tube Area in^2 = ", Part(folder, "Tubesheet Assembly"));
            // The channel course, 36 in inside with a 0.5 in wall and 2 ft long, runs along X from
            // the flat head (which, on an inside diameter, does not move the next element).
            Assert.Contains("cylinder/cone from (0, 0, 0) to (60.96, 0, 0), radii 46.99 x 46.99", Part(folder, "Cylinder"));
            // Each course opens a hidden part for the tubesheet assembly; none stays open.
            Assert.DoesNotContain(application.Documents.Items, d => d is PartDocument);
        }

        [Fact]
        public void ADownwardTubesheetDoesNotMoveTheNextElement()
        {
            string input;
            string folder = Load("horizontal", out input, out _, path => ReaderTests.SetDetailField(path, 1, 27, "1", "Tubesheet"));

            // The course after the cone starts where it does with the tubesheet facing up.
            Assert.Contains("cylinder/cone from (236.22, 0, 0) to (541.02, 0, 0)", Part(folder, "Cylinder"));
        }

        [Fact]
        public void ASumpHeadsLugIsRecordedAndDrawnIntoTheHead()
        {
            VelleTra.StandardAddInServer addIn;
            HostApplication application = TestHost.Activate(out addIn);
            GalveVio.CInput input = new GalveVio.CInput();
            input.Read(TestHost.MakeSample("vessel"));
            GalveVio.CEllipse head = (GalveVio.CEllipse)input.GetElementList()[1];
            head.m_bSumpHead = true;
            head.SetLug(input.GetElementList()[4].GetLug());
            PartDocument part = (PartDocument)application.Documents.Add(DocumentTypeEnum.kPartDocumentObject, "", false);
            Point center = application.TransientGeometry.CreatePoint(0, 0, 0);

            Assert.NotNull(new VelleTra.IEllipse().Draw3D(ref center, part, input, head));
            Assert.Contains(input.GetOccurrenceDictionary(), pair => pair.Key == "Lug" && pair.Value.StartsWith("LUGS"));
            addIn.Deactivate();
        }

        [Fact]
        public void NozzleFlangesComeFromTheFlangeTableOrTheFallback()
        {
            string input;
            string folder = Load("vessel", out input, out _);
            const string hole = @"cylinder/cone from \(([-\d.]+), ([-\d.]+), ([-\d.]+)\) to \([-\d., ]+\), radii 1\.1112";

            // N1, 6 in class 150: eight 7/8 in holes on the 9.5 in bolt circle of the table.
            List<double[]> holes = Points(Part(folder, "Nozzle", "N1").Split('\n').First(l => l.Contains("radii 1.1112")), hole);
            Assert.Equal(8, holes.Count);
            double[] axis = Enumerable.Range(0, 3).Select(i => holes.Average(h => h[i])).ToArray();
            foreach (double[] h in holes)
                Assert.Equal(9.5 / 2 * 2.54, Math.Sqrt(Enumerable.Range(0, 3).Sum(i => (h[i] - axis[i]) * (h[i] - axis[i]))), 0.001);

            // N2, class 600, is not in the table: the flange is drawn from the pipe size instead.
            Assert.DoesNotContain("radii 1.1112", Part(folder, "Nozzle", "N2"));
            Assert.Contains("Nozzle Flange Class = 600", Part(folder, "Nozzle", "N2"));
        }
    }
}
