using GalveVio;

namespace GalveVio 
{
    internal class CClipDB : CDatabaseData
    {
        public CClipDB()
        {
        }

        /// <summary>
        /// Builds a clip from one split record and appends it to the element's clip list; the
        /// record must hold at least 34 fields, and any missing or unparsable field throws before
        /// anything is added.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            int keyval = int.Parse(szVesDtl[0]);
            // A null element is checked only after field 0 has been parsed, so a bad key still
            // throws even when there is nothing to attach to.
            if (pElement == null)
                return;

            string attName = szVesDtl[2];

            bool bCold = false;
            // Integer flags in the record map to booleans: any non-zero value counts as true, zero
            // as false.
            if (int.Parse(szVesDtl[7]) != 0)
                bCold = true;

            bool bLongBolt = false;
            if (int.Parse(szVesDtl[31]) != 0)
                bLongBolt = true;

            bool bUserRF = false;
            if (int.Parse(szVesDtl[33]) != 0)
                bUserRF = true;


            CClip pClip = null;
            pClip = new CClip(keyval, attName, float.Parse(szVesDtl[3]), float.Parse(szVesDtl[4]),	//Dfrom and DFromTan
                        float.Parse(szVesDtl[5]), float.Parse(szVesDtl[6]),	//Thickness, Long seam eff
                        bCold,	//Cold Spun
                        float.Parse(szVesDtl[8]),	//Elastic Mid Thickness
                        float.Parse(szVesDtl[9]),	//Radius
                        float.Parse(szVesDtl[10]),	//Lug Number
                        float.Parse(szVesDtl[11]),	//Bolt corrosion
                        float.Parse(szVesDtl[12]),	//Bolting Modulus
                        float.Parse(szVesDtl[13]),	//Bolting Allow Sigma
                        float.Parse(szVesDtl[14]),	//Bolt Diameter
                        float.Parse(szVesDtl[15]),	//Clip eccentricity
                        float.Parse(szVesDtl[16]),	//Vertical Backing Strip Width
                        float.Parse(szVesDtl[17]),	//Horizontal Backing Strip Width
                        float.Parse(szVesDtl[18]),	//Support angle
                        float.Parse(szVesDtl[19]),	//Column spacing
                        float.Parse(szVesDtl[20]),	//Vert Load
                        float.Parse(szVesDtl[21]),	//Horiz Load
                        float.Parse(szVesDtl[22]),	//M1
                        float.Parse(szVesDtl[23]),	//M2
                        float.Parse(szVesDtl[24]),	//M5
                        float.Parse(szVesDtl[25]),	//Torsion
                        float.Parse(szVesDtl[26]),	//Plate thickness
                        float.Parse(szVesDtl[27]),	//Height
                        float.Parse(szVesDtl[28]),	//Width
                        float.Parse(szVesDtl[29]),	//Angle
                        float.Parse(szVesDtl[30]),	//Length
                        bLongBolt,	//bLongBolt
                        float.Parse(szVesDtl[32]),	//Radius Factor
                        bUserRF
                        );

            // Duplicates are not checked; reading the same record twice adds a second clip.
            pElement.GetClipList().Add(pClip);

        }		//ReadLongString
    }
}
