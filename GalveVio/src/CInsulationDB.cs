/*
 * Builds a CInsulation from a split text row and attaches it to the given element.
 */
using System.Windows.Forms;
using System.Data.SQLite;

namespace GalveVio
{
    public class CInsulationDB:CDatabaseData
    {
        public CInsulationDB()
        {
        }

        ~CInsulationDB()
        {
        }

        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {

            int lElementId = int.Parse(szVesDtl[0]);
            // The id is parsed before this check, so a malformed first field throws even when
            // pElement is null.
            if (pElement == null)
            {
                return;
            }

            string szMaterial = szVesDtl[2];
            string szIsCleading = szVesDtl[7];
            // Fields 3 to 6 go through float.Parse and field 7 is passed as text.
            CInsulation pInsulation = new CInsulation(lElementId, szMaterial, float.Parse(szVesDtl[3])
                , float.Parse(szVesDtl[4]), float.Parse(szVesDtl[5]), float.Parse(szVesDtl[6]), szIsCleading);
            pElement.SetInsulation(pInsulation);

        }


    }
}
