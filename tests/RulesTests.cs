using System.Collections.Generic;
using System.Linq;
using GalveVio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules of the library that reading and drawing rest on.
    /// </summary>
    public class RulesTests
    {
        [Theory]
        [InlineData(true, 0, 0, 30f)]     // zero out, clockwise: as entered
        [InlineData(true, 0, 1, 330f)]    // counter-clockwise turns the other way
        [InlineData(true, 1, 0, 210f)]    // zero to the right
        [InlineData(false, 0, 0, 60f)]    // horizontal, zero along the axis
        [InlineData(false, 2, 1, 30f)]    // horizontal default: zero up the axis, counter-clockwise
        public void LayoutAnglesFollowTheZeroDirectionAndRotation(bool vertical, int zero, int rotation, float expected)
        {
            CInput input = new CInput { m_bVertical = vertical, m_nZeroDirection = zero, m_nRotationDirection = rotation };
            Assert.Equal(expected, Global.ConvertLayoutAngle(30f, 0, input));
        }

        [Fact]
        public void NozzleSizesComeFromThePipeTableAndTheConeAngleFromItsEnds()
        {
            CInput input = new CInput();
            input.Read(TestHost.MakeSample("vessel"));
            List<Element> elements = input.GetElementList();

            // N1: 6 in schedule 40 on an outside-diameter basis.
            CNozzle n1 = (CNozzle)((List<List<object>>)elements[2].m_details).Where(l => l != null).SelectMany(l => l).First();
            n1.GetActualSize(input);
            Assert.Equal(6.625f, n1.m_fActualDiameter, 3);
            Assert.Equal(0.28f, n1.m_fActualThkness, 3);

            // The cone goes from 60 to 40 in over 48 in: atan(10 / 48).
            CCone cone = (CCone)elements[3];
            cone.ComputeHalfApexAngle();
            Assert.Equal(11.77f, cone.m_fComputedAngle, 2);

            // A size the table doesn't hold leaves the values as they were.
            float id = -1, od = -1;
            Global.GetPipeProps("40", 7f, ref id, ref od, 0);
            Assert.Equal(-1f, od);
            Global.GetPipeProps("40", 150f, ref id, ref od, 1);
            Assert.Equal(6.625f, od);
            // XS and XXS are columns of their own.
            Global.GetPipeProps("XS", 2f, ref id, ref od, 0);
            Assert.Equal(2.375f - 2 * 0.218f, id, 3);
            Global.GetPipeProps("XXS", 2f, ref id, ref od, 0);
            Assert.Equal(2.375f - 2 * 0.436f, id, 3);
        }

        [Fact]
        public void SectionsComeFromTheShapeTableAndAnUnknownOneStaysEmpty()
        {
            float[] data = new float[28];
            Global.GetShapeDimArray(0, "W8x31", ref data);
            Assert.Equal(1f, data[21]);
            Assert.Equal(8f, data[1]);

            float[] unknown = new float[28];
            Global.GetShapeDimArray(0, "W99x1", ref unknown);
            Assert.All(unknown, v => Assert.Equal(0f, v));
        }

        [Fact]
        public void TheBendAngleIsTheAngleBetweenTheRuns()
        {
            float angle = 0;
            new VelleTra.HCalBend().CalculateBend(0, 0, 0, 2, 0, 0, 2, 0, 0, 2, 3, 0, 1f, 2f, ref angle);
            Assert.Equal(90f, angle, 3);
            Assert.Equal(180f, new CVector3D(0, 0, 0, 1, 1, 1) ^ new CVector3D(0, 0, 0, -2, -2, -2), 3);
            // A run's rotation is its angle from the vessel axis, upward or downward.
            Assert.Equal(36.87f, new CVector3D(0, 0, 0, 3, 0, 4).GetTheta(), 2);
            Assert.Equal(143.13f, new CVector3D(0, 0, 0, 3, 0, -4).GetTheta(), 2);
        }

        [Fact]
        public void ATrayJoinsTheTraysOfItsCylinder()
        {
            CInput input = new CInput();
            input.Read(TestHost.MakeSample("vessel"));
            CCylinder cylinder = (CCylinder)input.GetElementList()[2];
            CTray tray = new CTray(cylinder.m_nFromNode, "T1", 2f, 2f, 5, 100f, 1f, 62.4f, 10f);

            new CDatabaseData().AddToList(cylinder, tray);

            Assert.Same(tray, cylinder.GetTrayList().Last());
            Assert.Empty(cylinder.GetSaddleList());
        }
    }
}
