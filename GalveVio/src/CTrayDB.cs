/*
 * CTrayDB turns one split record into a CTray and appends it to a cylinder's tray list.
 */
using System;
using System.Data.SQLite;

namespace GalveVio
{
    class CTrayDB:CDatabaseData
    {
        public CTrayDB() :base()
        {
        }

        public void ReadLongString(CInput pDoc, String[] szVesDtl, Element pElement)
        {

            // Parsed before the element check, so a malformed node number throws even when no tray
            // is added.
            int fromNode = Int32.Parse(szVesDtl[0]);
           
            if(pElement == null || pElement.type() != Element.ProductType.T_CYLINDER)
                return;

            string strDetailID = szVesDtl[2];         
            CTray tray = null;
            // Fields 3 to 9 feed CTray's constructor in order; field 1 is not read.
            tray = new CTray(fromNode, strDetailID.Trim(), float.Parse(szVesDtl[3]),
                                float.Parse(szVesDtl[4]), Int32.Parse(szVesDtl[5]),
                                float.Parse(szVesDtl[6]), float.Parse(szVesDtl[7]),
                                float.Parse(szVesDtl[8]), float.Parse(szVesDtl[9]));

            ((CCylinder)pElement).GetTrayList().Add(tray);

        }

    }

}
