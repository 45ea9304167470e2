/*
 * Reads a lining record from szVesDtl, fields 3 to 6 giving distance, height, thickness and
 * density, and attaches the new CLining to the parent element with SetLining; a null parent
 * returns without building anything.
 */
using System.Data.Sql;
using System.Data.SqlClient;


namespace GalveVio
{
    class CLiningDB : CDatabaseData
    {
        public CLiningDB()
        {
        }
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        { 
            int nFromNode;
            string strDetailID;

            nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;

            strDetailID = szVesDtl[2];

        

            CLining pLining = null;

            pLining = new CLining(nFromNode
                            ,  strDetailID
                            ,  float.Parse(szVesDtl[3])
                            ,  float.Parse(szVesDtl[4])
                            ,  float.Parse(szVesDtl[5])
                            ,  float.Parse(szVesDtl[6]));
            pElement.SetLining(pLining);
        }
    }
}
