/*
 * Builds one revolved solid for a cone section in an Inventor part document and returns a
 * transient copy of its body. Draw scales the two end points and opens a sketch on a work plane
 * offset to the bottom point's Z. It then draws a closed half-section of the cone wall. Each end
 * is either a straight segment fConeThickness long, or a pair of concentric arcs when that end's
 * knuckle radius is positive, and two lines join the ends along the wall. Which knuckle radius
 * goes to which end depends on whether the bottom or the top radius is larger, and
 * cone.m_nOrientation chooses whether points are offset along sketch X or Y. The section is
 * revolved a full turn about the line between the two centre points, then coloured, or hidden when
 * IsDummy is set.
 */
#region USING DIRECTIVES
using System;
using GalveVio;
using Inventor;
using Color = System.Drawing.Color;
using VelleTra;
#endregion

namespace VelleTra
{
    /// <summary>
    /// Keeps no state of its own. Every value Draw uses arrives through its arguments or comes from
    /// IGlobalRenderer and Global.
    /// </summary>
    public class IToriCone
    {
        #region Constructor
        /// <summary>
        /// The constructor and the finalizer are both empty, so creating an instance sets up
        /// nothing that Draw relies on.
        /// </summary>
        public IToriCone()
        {

        }

        /// <summary>
        /// Finalizer 
        /// </summary>
        ~IToriCone()
        {
        }
        #endregion


        /// <summary>
        /// This function is used to Extract the cone data and create the Inventor ToriCone model.
        /// This method creates a single cone model, e.g. it will not 
        /// group more than one cone components under the single cone into one node.
        /// </summary>
        /// <param name="oPartDoc"></param>  	    The part document the model is created in
        /// <param name="coneBottom"></param>	    The bottom node's x and y values
        /// <param name="coneTop"></param>		    The top node's x and y values
        /// <param name="bottomRadius"></param>	    The cone's bottom radius
        /// <param name="topRadius"></param>		The cone's top radius
        /// <param name="fHalfApexAngle"></param>	half angle at the apex
        /// <param name="fConeLength"></param>	    cone's length
        /// <param name="nDrawingInsideOutside"></param> 
        public SurfaceBody Draw(PartDocument oPartDoc,
                                    Point coneBottom, 
                                    Point coneTop, 
                                    float bottomRadius, 
                                    float topRadius,
                                    float fHalfApexAngle, 
                                    float fConeLength, 
                                    int nDrawingInsideOutside,
                                    float fConeThickness, 
                                    CCone cone, bool IsDummy = false) 
        {
            // The angle loops below split fHalfApexAngle into theTorusSize - 1 equal steps and run
            // six passes each. This value therefore sets the step size and the pass count; it is
            // not read from cone.
            int theTorusSize = 6; // get preset par
            int j = 0;
            // Each coordinate of both end points is scaled by 0.393701 here and multiplied by
            // IGlobalRenderer.InchtoCmMultiplier whenever it becomes sketch geometry. The radii,
            // the thickness and the knuckle radii skip this first scaling and get only the second.
            coneBottom.X *= 0.393701f;
            coneBottom.Y *= 0.393701f;
            coneBottom.Z *= 0.393701f;
            coneTop.X *= 0.393701f;
            coneTop.Y *= 0.393701f;
            coneTop.Z *= 0.393701f;


            
            // firstAng, secondAng, leftAngle and rigntAngle hold degrees and pass through
            // Global.DegreeToRadian before reaching Inventor. halfArc, computed further down, is
            // already in radians.
            float firstAng = 0.0f;
            float secondAng = 0.0f;

            float leftAngle = 0;
            float rigntAngle = 0;

            float angle = 0;
        
            // firstAng stays 0 for orientations 1 and 2, so the bottom arcs then start on the
            // sketch's major-axis direction.
            firstAng = angle;

            Inventor.Application iApplication = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition partComponentDefinition = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry transientGeometry = iApplication.TransientGeometry;

            // The sketch plane is parallel to the part's third work plane and offset by the scaled
            // bottom Z. The 2D points below then use only the X and Y of the end points.
            WorkPlane workPlane = partComponentDefinition.WorkPlanes.AddByPlaneAndOffset(partComponentDefinition.WorkPlanes[3],
                        coneBottom.Z * IGlobalRenderer.InchtoCmMultiplier, true);

            PlanarSketch sketch = partComponentDefinition.Sketches.Add(workPlane, false);

            // p0 and p1 become the axis ends, and p2 and p6 the bottom and top arc centres. p4,
            // p5, p7 and p8 are the straight-end points, used when the matching knuckle radius is
            // zero or less.
            UnitVector2d unitVector2d = null;
            SketchPoint p0 = null;
            SketchPoint p1 = null;
            SketchPoint p2 = null;
            SketchPoint p3 = null;
            SketchPoint p4 = null;
            SketchPoint p5 = null;
            SketchPoint p6 = null;
            SketchPoint p7 = null;
            SketchPoint p8 = null;
            SketchEllipticalArc curve1 = null;
            SketchEllipticalArc curve2 = null;
            SketchEllipticalArc curve3 = null;
            SketchEllipticalArc curve4 = null;
            SketchLine line = null;
            Profile nodeProfile = null;
            SketchLine line2;
            float deltaAngle;
            float torusRadius;
            float chordLength;
            float envelopCenterToTorusCenter;
            float halfArc;
            float arcLength;
            float delta;
            SketchLine line3;
            SketchLine line4;
            SketchLine line5;
            // With the bottom radius larger, the bottom end gets the knuckle of m_fLargeRadius and
            // the top end the knuckle of m_fSmallRadius. Equal radii take neither this branch nor
            // the one below, so p0, p1 and nodeProfile stay null when the axis line and the
            // revolve are built.
            if (bottomRadius > topRadius)
            {
                if(cone.m_pToricone.m_fLargeRadius>0.001f)
                {
                    // Six passes leave secondAng at the value before the last step, 5 ×
                    // (fHalfApexAngle / 5). For example, fHalfApexAngle = 30 gives steps of 6°, so
                    // secondAng ends near 30 and angle near 36. A radius of 0.001 or less gives a
                    // sweep of 0 instead, yet any radius above 0 still takes the arc branches
                    // below.
                    for (j = 0; j < theTorusSize; j++)
                    {
                        secondAng = angle;
                        angle += (float)(fHalfApexAngle / (theTorusSize - 1));
                    }
                }
                else
                     secondAng = 0.0f;
                
                // p0 and p1 are the centres of the two ends; they are used only at the end, as the
                // revolve axis.
                p0 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                p1 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);

                unitVector2d = transientGeometry.CreateUnitVector2d(1, 0);

                // Orientations 1 and 2 lay the radius out along sketch X, and 3 and 4 along sketch
                // Y. Any other value adds none of p2, p4 or p5.
                switch (cone.m_nOrientation)
                {
                    case 1:
                    case 2:
                        // The centre is set back by the knuckle radius from the rim, so the arc of
                        // radius m_fLargeRadius at angle 0 passes through coneBottom.X +
                        // bottomRadius.
                        if (cone.m_pToricone.m_fLargeRadius > 0)
                            p2 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X + bottomRadius - cone.m_pToricone.m_fLargeRadius) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        else
                        {
                            // Without a knuckle, the bottom end is a straight segment from the rim
                            // outward to rim + fConeThickness.
                            p4 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X + bottomRadius) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            p5 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X + bottomRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                    case 3:
                    case 4:
                        if (cone.m_pToricone.m_fLargeRadius > 0)
                        {
                            p2 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y + bottomRadius - cone.m_pToricone.m_fLargeRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            // This pair leaves secondAng unchanged and sets firstAng to 90 -
                            // secondAng, so the arc ends at 90°. From a centre at Y + bottomRadius
                            // - m_fLargeRadius, that end lands on the rim at Y + bottomRadius. For
                            // fHalfApexAngle = 30 the arc runs from 60° for 30°.
                            firstAng = 90.0f - secondAng;
                            secondAng = 90.0f - firstAng;


                        }
                        else
                        {
                            p4 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y + bottomRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            p5 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y + bottomRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                }
                line2 = null;
                if (cone.m_pToricone.m_fLargeRadius > 0)
                {
                    // halfArc works out to 2·asin(R·sin δ / (R + t)), where R is the knuckle
                    // radius, t is fConeThickness and δ = secondAng. halfArc / 2 is then the angle
                    // at which the wider circle reaches the height R·sin δ above the major axis,
                    // the height of the inner arc's far end. Example: R = 10, t = 1, δ = 30 gives
                    // a chord of 10, R + t = 11, envelopCenterToTorusCenter = 11 - √96 ≈ 1.202 and
                    // halfArc / 2 ≈ 0.472 rad, about 27.0°. The square root needs R·|sin δ| ≤ R +
                    // t.
                    deltaAngle = secondAng;
                    torusRadius = cone.m_pToricone.m_fLargeRadius;
                    chordLength = (float)(2.0 * torusRadius * Math.Sin(Global.DegreeToRadian(deltaAngle)));
                    torusRadius = torusRadius + fConeThickness;
                    envelopCenterToTorusCenter = torusRadius - (float)Math.Sqrt(torusRadius * torusRadius - chordLength * chordLength / 4);
                    halfArc = (float)(2.0 * Math.Acos(1.0 - (envelopCenterToTorusCenter / torusRadius)));

                    // SketchEllipticalArcs.Add takes the centre, the major-axis direction, the
                    // major and minor radii, a start angle and a sweep angle; equal radii make
                    // each arc circular. curve1 is the knuckle circle itself, and curve2 is that
                    // circle widened by fConeThickness.
                    curve1 = sketch.SketchEllipticalArcs.Add(p2, unitVector2d, cone.m_pToricone.m_fLargeRadius * IGlobalRenderer.InchtoCmMultiplier, cone.m_pToricone.m_fLargeRadius * IGlobalRenderer.InchtoCmMultiplier, Global.DegreeToRadian(firstAng), Global.DegreeToRadian(secondAng));

                    // For orientations 3 and 4, curve2's start is moved so that its sweep of
                    // halfArc / 2 ends at firstAng + secondAng, the same 90° as curve1. In the
                    // example, firstAng goes from 60 to 60 + (30 - 27.0) = 63.0.
                    if (cone.m_nOrientation > 2)
                    {
                        arcLength = halfArc;
                        delta = (float)(secondAng - arcLength * 180 / Math.PI / 2);
                        firstAng = firstAng + delta;
                    }
                    curve2 = sketch.SketchEllipticalArcs.Add(p2, unitVector2d, (cone.m_pToricone.m_fLargeRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier,
                                            (cone.m_pToricone.m_fLargeRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, Global.DegreeToRadian(firstAng), halfArc / 2);
                    // Both arcs share an angle at one end: 0° at their starts for orientations 1
                    // and 2, 90° at their ends for 3 and 4. This line closes the fConeThickness
                    // gap between them there.
                    if (cone.m_nOrientation <= 2)
                        line2 = sketch.SketchLines.AddByTwoPoints(curve1.StartSketchPoint, curve2.StartSketchPoint);
                    else
                        line2 = sketch.SketchLines.AddByTwoPoints(curve1.EndSketchPoint, curve2.EndSketchPoint);
                }
                else
                    line2 = sketch.SketchLines.AddByTwoPoints(p4, p5);
                    
                
                // The top knuckle's sweep restarts from the full fHalfApexAngle, which leftAngle
                // keeps. The countdown below leaves rigntAngle near 0; for fHalfApexAngle = 30 it
                // passes through 30, 24, 18, 12, 6 and 0.
                angle = (float)(fHalfApexAngle);
                leftAngle = angle;

                if (cone.m_pToricone.m_fSmallRadius > 0.001f)
                {
                    // j runs from theTorusSize to 11, which is six passes, the same count as the
                    // bottom loop.
                    for (j = theTorusSize; j < 12; j++)
                    {
                        rigntAngle = angle;
                        angle -= (float)(fHalfApexAngle / (theTorusSize - 1));
                    }
                }
                else
                    rigntAngle = 0;

                // Top arcs are measured from the negative X direction, mirroring the bottom arcs.
                unitVector2d = transientGeometry.CreateUnitVector2d(-1, 0);
                switch (cone.m_nOrientation)
                {
                    case 1:
                    case 2:
                        // The centre sits beyond the top rim by m_fSmallRadius + fConeThickness.
                        // At angle 0 the arc of radius m_fSmallRadius reaches coneTop.X +
                        // topRadius + fConeThickness, and the arc of radius m_fSmallRadius +
                        // fConeThickness reaches coneTop.X + topRadius.
                        if(cone.m_pToricone.m_fSmallRadius>0)
                        p6 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X + topRadius + cone.m_pToricone.m_fSmallRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        else
                        {
                            p7 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X + topRadius) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            p8 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X + topRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                    case 3:
                    case 4:
                        if (cone.m_pToricone.m_fSmallRadius > 0)
                        {
                                p6 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y + topRadius + cone.m_pToricone.m_fSmallRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier), true);
                                // As at the bottom, this pair leaves leftAngle unchanged and sets
                                // rigntAngle to 90 - leftAngle, so curve3 ends at 90°.
                                rigntAngle = 90 - leftAngle;
                                leftAngle = 90 - rigntAngle;

                        }
                        else
                        {
                            p7 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y + topRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            p8 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y + topRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                }
                line3 = null;
                line4 = null;
                line5 = null;
                if (cone.m_pToricone.m_fSmallRadius > 0)
                {
                    // This is the same chord and offset computation as for the bottom knuckle, now
                    // with m_fSmallRadius and δ = leftAngle.
                    deltaAngle = leftAngle;
                    torusRadius = cone.m_pToricone.m_fSmallRadius;
                    chordLength =(float) (2.0 * torusRadius * Math.Sin(Global.DegreeToRadian(deltaAngle)));
                    torusRadius = torusRadius + fConeThickness;
                    envelopCenterToTorusCenter = torusRadius - (float)Math.Sqrt(torusRadius * torusRadius - chordLength * chordLength / 4);
                    halfArc = (float)(2.0 * Math.Acos(1.0 - (envelopCenterToTorusCenter / torusRadius)));

                    curve3 = sketch.SketchEllipticalArcs.Add(p6, unitVector2d, cone.m_pToricone.m_fSmallRadius * IGlobalRenderer.InchtoCmMultiplier, cone.m_pToricone.m_fSmallRadius * IGlobalRenderer.InchtoCmMultiplier, 
                        Global.DegreeToRadian(rigntAngle), Global.DegreeToRadian(leftAngle));

                    if (cone.m_nOrientation > 2)
                    {
                        arcLength = halfArc;
                        delta = (float)(leftAngle - arcLength * 180 / System.Math.PI / 2);
                        leftAngle = leftAngle + delta;
                    }
                    // curve4 starts at rigntAngle, the same start angle as curve3, and sweeps
                    // halfArc / 2.
                    curve4 = sketch.SketchEllipticalArcs.Add(p6, unitVector2d, (cone.m_pToricone.m_fSmallRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, (cone.m_pToricone.m_fSmallRadius + fConeThickness) * IGlobalRenderer.InchtoCmMultiplier,
                        Global.DegreeToRadian(rigntAngle), halfArc / 2);

                    // The top closing line joins the two arc ends that share an angle. line4 and
                    // line5 then run the length of the wall: line4 from curve1 to curve4, and
                    // line5 from curve2 to curve3.
                    if (cone.m_nOrientation <= 2)
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(curve3.StartSketchPoint, curve4.StartSketchPoint);

                        if (cone.m_pToricone.m_fLargeRadius > 0)
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(curve1.EndSketchPoint, curve4.EndSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(curve2.EndSketchPoint, curve3.EndSketchPoint);
                        }


                        else
                        {
                           // With no bottom knuckle, p4 and p5 from the straight bottom end take
                           // the place of the far ends of curve1 and curve2.
                           line4 = sketch.SketchLines.AddByTwoPoints(p4, curve4.EndSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(p5, curve3.EndSketchPoint);
                        }
                    }
                    else
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(curve3.EndSketchPoint, curve4.EndSketchPoint);
                        if (cone.m_pToricone.m_fLargeRadius > 0)
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(curve1.StartSketchPoint, curve4.StartSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(curve2.StartSketchPoint, curve3.StartSketchPoint);
                        }


                        else
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(p4, curve4.StartSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(p5, curve3.StartSketchPoint);
                        }
                    }
                }
                else
                {
                    // With no top knuckle, the top end is the straight segment from p7 to p8,
                    // joined to the far ends of curve1 and curve2. With no knuckle at either end,
                    // it is joined to p4 and p5, giving a four-sided section.
                    if (cone.m_pToricone.m_fLargeRadius > 0)
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(p7, p8);
                        line4 = sketch.SketchLines.AddByTwoPoints(line3.StartSketchPoint, curve1.EndSketchPoint);
                        line5 = sketch.SketchLines.AddByTwoPoints(line3.EndSketchPoint, curve2.EndSketchPoint);
                    }
                    else
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(p7, p8);
                        line4 = sketch.SketchLines.AddByTwoPoints(line2.StartSketchPoint, line3.StartSketchPoint);
                        line5 = sketch.SketchLines.AddByTwoPoints(line2.EndSketchPoint, line3.EndSketchPoint);
                    }
                }

                // The profile is built from the sketch geometry present now. The axis line is
                // added only after this, so it stays out of the profile. Missing.Value leaves the
                // optional arguments omitted.
                nodeProfile = sketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
            else if (topRadius > bottomRadius)
            {
                // With the top radius larger, the construction is the same but the knuckles are
                // swapped: m_fSmallRadius at the bottom and m_fLargeRadius at the top. Each rim is
                // also offset toward −X or −Y instead of +X or +Y.
                angle = (float)(0.0);
                firstAng = angle;


                if (cone.m_pToricone.m_fSmallRadius > .001f)
                {
                    for (j = 0; j < theTorusSize; j++)
                    {
                        secondAng = angle;
                        angle += (float)(fHalfApexAngle / (theTorusSize - 1));
                    }
                }
                else
                    secondAng = 0;
                p0 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                p1 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);

                unitVector2d = transientGeometry.CreateUnitVector2d(1, 0);

                switch (cone.m_nOrientation)
                {
                    case 1:
                    case 2:
                        // The centre is at coneBottom.X − bottomRadius − m_fSmallRadius. With the
                        // +X major axis, the arc of radius m_fSmallRadius at angle 0 touches
                        // coneBottom.X − bottomRadius.
                        if(cone.m_pToricone.m_fSmallRadius>0)
                        p2 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X - bottomRadius - cone.m_pToricone.m_fSmallRadius) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        else
                        {
                              p4 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X - bottomRadius ) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                              p5 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneBottom.X - bottomRadius-fConeThickness ) * IGlobalRenderer.InchtoCmMultiplier, coneBottom.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                    case 3:
                    case 4:
                        if (cone.m_pToricone.m_fSmallRadius > 0)
                        {
                            p2 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y - bottomRadius - cone.m_pToricone.m_fSmallRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            // As in the other branch, secondAng is kept and firstAng becomes 90 -
                            // secondAng, so curve1 ends at 90°.
                            firstAng = 90 - secondAng;
                            secondAng = 90 - firstAng;


                        }
                        else
                        {
                            p4 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y - bottomRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            p5 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneBottom.X * IGlobalRenderer.InchtoCmMultiplier, (coneBottom.Y - bottomRadius-fConeThickness) * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                }
                line2 = null;
                if(cone.m_pToricone.m_fSmallRadius>0)
                {
                    deltaAngle = secondAng;
                    torusRadius = cone.m_pToricone.m_fSmallRadius;
                    chordLength = (float)(2 * torusRadius * Math.Sin(Global.DegreeToRadian(deltaAngle)));
                    torusRadius = torusRadius + fConeThickness;
                    envelopCenterToTorusCenter =(float)( torusRadius - (Math.Sqrt(torusRadius * torusRadius - chordLength * chordLength / 4)));
                    halfArc = (float)(2.0f * (Math.Acos(1 - envelopCenterToTorusCenter / torusRadius)));


                    curve1 = sketch.SketchEllipticalArcs.Add(p2, unitVector2d, cone.m_pToricone.m_fSmallRadius * IGlobalRenderer.InchtoCmMultiplier, cone.m_pToricone.m_fSmallRadius * IGlobalRenderer.InchtoCmMultiplier,
                        Global.DegreeToRadian(firstAng), Global.DegreeToRadian(secondAng));

                    if (cone.m_nOrientation > 2)
                    {
                        arcLength = halfArc;
                        delta = (float)(secondAng - arcLength * 180 / System.Math.PI / 2);
                        firstAng = firstAng + delta;
                    }
                    curve2 = sketch.SketchEllipticalArcs.Add(p2, unitVector2d, (cone.m_pToricone.m_fSmallRadius+fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, (cone.m_pToricone.m_fSmallRadius+fConeThickness) * IGlobalRenderer.InchtoCmMultiplier,
                        Global.DegreeToRadian(firstAng), halfArc / 2);

                    if (cone.m_nOrientation <= 2)
                        line2 = sketch.SketchLines.AddByTwoPoints(curve1.StartSketchPoint, curve2.StartSketchPoint);


                    else
                        line2 = sketch.SketchLines.AddByTwoPoints(curve1.EndSketchPoint, curve2.EndSketchPoint);
                    
                }
                else 
                 line2 = sketch.SketchLines.AddByTwoPoints(p4, p5);
                
                // Here the top sweep loop is guarded by m_fLargeRadius. When the loop is skipped,
                // leftAngle becomes 0 and rigntAngle keeps its initial 0.
                if (cone.m_pToricone.m_fLargeRadius > 0.001f)
                {
                    angle = fHalfApexAngle;
                    leftAngle = angle;

                    for(j=0;j<theTorusSize;j++)
                    {
                        rigntAngle = angle;
                        angle -= (float)(fHalfApexAngle / (theTorusSize - 1));
                    }
                }
                else
                    leftAngle = 0;
                

                unitVector2d = transientGeometry.CreateUnitVector2d(-1, 0);
                switch (cone.m_nOrientation)
                {
                    case 1:
                    case 2:
                        // The centre is at coneTop.X − topRadius + m_fLargeRadius. With the −X
                        // major axis, the arc of radius m_fLargeRadius at angle 0 reaches
                        // coneTop.X − topRadius.
                        if(cone.m_pToricone.m_fLargeRadius>0)
                        p6 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X - topRadius + cone.m_pToricone.m_fLargeRadius) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        else
                        {
                             p7 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X - topRadius ) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                              p8 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d((coneTop.X - topRadius -fConeThickness ) * IGlobalRenderer.InchtoCmMultiplier, coneTop.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                    case 3:
                    case 4:
                        if(cone.m_pToricone.m_fLargeRadius>0)
                        {
                            p6 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X  * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y - topRadius + cone.m_pToricone.m_fLargeRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            // Again rigntAngle becomes 90 - leftAngle while leftAngle is kept, so
                            // curve3 ends at 90°.
                            rigntAngle = 90 - leftAngle;
                            leftAngle = 90 - rigntAngle;
                        }
                        else
                        {
                             p7 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X  * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y - topRadius ) * IGlobalRenderer.InchtoCmMultiplier), true);
                             p8 = sketch.SketchPoints.Add(transientGeometry.CreatePoint2d(coneTop.X  * IGlobalRenderer.InchtoCmMultiplier, (coneTop.Y - topRadius -fConeThickness ) * IGlobalRenderer.InchtoCmMultiplier), true);
                        }
                        break;
                }
                line3 = null;
                line4 = null;
                line5 = null;
                if (cone.m_pToricone.m_fLargeRadius > 0)
                {
                    deltaAngle = leftAngle;
                    torusRadius = cone.m_pToricone.m_fLargeRadius;
                    chordLength = (float)(2 * torusRadius * Math.Sin(Global.DegreeToRadian(deltaAngle)));
                    torusRadius = torusRadius + fConeThickness;
                    envelopCenterToTorusCenter = (float)(torusRadius - (Math.Sqrt(torusRadius * torusRadius - chordLength * chordLength / 4)));
                    halfArc = (float)(2.0 * (Math.Acos(1 - envelopCenterToTorusCenter / torusRadius)));

                    curve3 = sketch.SketchEllipticalArcs.Add(p6, unitVector2d, cone.m_pToricone.m_fLargeRadius * IGlobalRenderer.InchtoCmMultiplier, cone.m_pToricone.m_fLargeRadius * IGlobalRenderer.InchtoCmMultiplier,
                        Global.DegreeToRadian(rigntAngle), Global.DegreeToRadian(leftAngle));

                    if (cone.m_nOrientation > 2)
                    {
                        arcLength = halfArc;
                        delta = (float)(leftAngle - arcLength * 180 / System.Math.PI / 2);
                        leftAngle = leftAngle + delta;
                    }

                    curve4 = sketch.SketchEllipticalArcs.Add(p6, unitVector2d, (cone.m_pToricone.m_fLargeRadius+fConeThickness) * IGlobalRenderer.InchtoCmMultiplier, (cone.m_pToricone.m_fLargeRadius+fConeThickness) * IGlobalRenderer.InchtoCmMultiplier,
                        Global.DegreeToRadian(rigntAngle), halfArc / 2);

                    // The arc ends that share an angle are joined first. The wall lines then pair
                    // curve1 with curve4 and curve2 with curve3, or use line2's ends when the
                    // bottom has no knuckle.
                    if (cone.m_nOrientation <= 2)
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(curve3.StartSketchPoint, curve4.StartSketchPoint);
                        if (cone.m_pToricone.m_fSmallRadius > 0)
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(curve1.EndSketchPoint, curve4.EndSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(curve2.EndSketchPoint, curve3.EndSketchPoint);
                        }
                        else
                        {
                            // line2 ends at p5, which joins curve4, and starts at p4, which joins
                            // curve3.
                            line4 = sketch.SketchLines.AddByTwoPoints(line2.EndSketchPoint, curve4.EndSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(line2.StartSketchPoint, curve3.EndSketchPoint);
                        }


                    }
                    else
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(curve3.EndSketchPoint, curve4.EndSketchPoint);
                        if (cone.m_pToricone.m_fSmallRadius > 0)
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(curve1.StartSketchPoint, curve4.StartSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(curve2.StartSketchPoint, curve3.StartSketchPoint);
                        }
                        else
                        {
                            line4 = sketch.SketchLines.AddByTwoPoints(line2.EndSketchPoint, curve4.StartSketchPoint);
                            line5 = sketch.SketchLines.AddByTwoPoints(line2.StartSketchPoint, curve3.StartSketchPoint);
                        }

                    }

                }
                else
                {
                    if (cone.m_pToricone.m_fSmallRadius > 0)
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(p7, p8);
                        line4 = sketch.SketchLines.AddByTwoPoints(line3.StartSketchPoint, curve1.EndSketchPoint);
                        line5 = sketch.SketchLines.AddByTwoPoints(line3.EndSketchPoint, curve2.EndSketchPoint);
                    }
                    else
                    {
                        line3 = sketch.SketchLines.AddByTwoPoints(p7, p8);
                        line4 = sketch.SketchLines.AddByTwoPoints(line2.StartSketchPoint, line3.StartSketchPoint);
                        line5 = sketch.SketchLines.AddByTwoPoints(line2.EndSketchPoint, line3.EndSketchPoint);
                    }
                }
                // The profile is again taken before the axis line is drawn, so the axis is not
                // part of it.
                nodeProfile = sketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }

            // The axis runs from the bottom centre to the top centre. Revolving the section
            // through 2π about it, as a new body, sweeps the section into a closed ring solid.
            line = sketch.SketchLines.AddByTwoPoints(p0, p1);
            PartFeatures partFeatures = partComponentDefinition.Features;
            RevolveFeatures revolveFeatures = partFeatures.RevolveFeatures;


            RevolveFeature revolveFeature = revolveFeatures.AddByAngle(nodeProfile, line, 2 * Math.PI,
                PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
               PartFeatureOperationEnum.kNewBodyOperation);

            // A normal call applies the cone colour from the registry settings as an override
            // render style. A dummy call hides the revolve's first surface body instead.
            if (!IsDummy)
            {
                // Color the surface body that form from revolution to the specified RGB color
                Color color = IGlobalRenderer.GetRegistrySetting().ConeColor;
                RenderStyle renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cone Color");
                // Features is indexed from 1, so Features[Count] is the most recently added
                // feature, here the revolve created just above.
                PartFeature partFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                partFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideStyleSource, renderStyle);
            }
            else
                revolveFeature.SurfaceBodies[1].Visible = false;



            // The returned body is a copy made through TransientBRep, separate from the revolve
            // feature that stays in the part document.
            TransientBRep tr = IGlobalRenderer.GetApplication().TransientBRep;
            SurfaceBody surface = tr.Copy(revolveFeature.SurfaceBodies[1]);
            return surface;

        }



    }
}
