/*
 * Renders a CBarBSRing detail as a 3D bar ring through the inherited DrawBarRing3D, converting its
 * diameters to radii.
 */
using Inventor;
using GalveVio;

namespace VelleTra
{
    public class IBarBSRing : IRing
    {
        public IBarBSRing()
        {
        }

        ~IBarBSRing()
        {
        }

        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {
            // Throws InvalidCastException if pDetail is not a CBarBSRing.
            CBarBSRing pBarRing = (CBarBSRing)pDetail;
            DrawBarRing3D(ref center, pDoc, oPartDoc, pDetail, pParent, pBarRing.m_fInsideDiameter / 2.0f, pBarRing.m_fOutsideDiameter / 2.0f);
            return null;
        }
    }
}
