/*
 * Draws a section-profile ring for a CSectionRing detail by passing its distance, section ID,
 * database and stored ring location to the inherited DrawSectionRing3D.
 */
using Inventor;
using GalveVio;

namespace VelleTra
{
    public class ISectionRing : IRing
    {
        public ISectionRing()
        {
        }

        ~ISectionRing()
        {
        }

        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc,
                                            Element pParent, CDetail pDetail, IElement IParent)
        {
            CSectionRing oSRing = (CSectionRing)pDetail;
            DrawSectionRing3D(ref center, pDoc, oPartDoc, pDetail, pParent, oSRing.m_fRingDistance, oSRing.m_strSectionID,
                              oSRing.m_nRingDatabase, oSRing.m_nRingLocation);
            return null;

        }//End of function Draw3D        
    }//End of class
}//End of namespace
