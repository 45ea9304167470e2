/*
 * Renders a CBarRing detail as a 3D bar ring via the inherited DrawBarRing3D, halving its
 * diameters into radii.
 */
using Inventor;
using GalveVio;

namespace VelleTra
{
    public class IBarRing : IRing
    {
        public IBarRing()
        {
        }

        ~IBarRing()
        {
        }

        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {
            CBarRing pBarRing = (CBarRing)pDetail;
            DrawBarRing3D(ref center, pDoc, oPartDoc, pDetail, pParent, pBarRing.m_fInsideDiameter / 2.0f, pBarRing.m_fOutsideDiameter / 2.0f);
            // Always returns null, so callers receive no object collection.
            return null; ;
        }
    }
}
