/*
 * Draws a section-profile ring for a CSectionBSRing detail. It picks the shell side from the
 * ring's radius and passes that side, with the ring's distance, section ID and database, to the
 * inherited DrawSectionRing3D.
 */
using Inventor;
using GalveVio;

namespace VelleTra
{
    public class ISectionBSRing : IRing
    {
        public ISectionBSRing()
        {
        }

        ~ISectionBSRing()
        {
        }

        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc,
                                            Element pParent, CDetail pDetail, IElement IParent)
        {
            CSectionBSRing oSBSRing = (CSectionBSRing)pDetail;

            int nRingSide = 1;
            // Side 0 is used when the radius is below half the inside diameter, and 1 otherwise.
            // For example, diameter 60 and radius 28 give 0.
            if (oSBSRing.m_fRadius < (pParent.m_fInsideDiameter / 2.0f))
            {
                //draw inside
                nRingSide = 0;
            }

            DrawSectionRing3D(ref center, pDoc, oPartDoc, pDetail, pParent, oSBSRing.m_fRingDistance, oSBSRing.m_strSectionID,
                              oSBSRing.m_nRingDatabase, nRingSide);

            return null;

        }//End of function Draw3D        
    }//End of class
}//End of namespace
