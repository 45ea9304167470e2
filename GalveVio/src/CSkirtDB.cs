using System.Windows.Forms;
//
namespace GalveVio{
// Purpose:	Created for reading and write only extra long string for skirt element
//
    public class CSkirtDB : CDatabaseData{

        public CSkirtDB()
		{}

        ~CSkirtDB()
		{}

        //Method created to read only extra long string for skirt element
		public void ReadExtraLongString( CInput pDoc, ref string[] szVesEle, Element pElement){
            int nNode = int.Parse (szVesEle[0]);
            if(pElement == null)
                return;
            string szToken = szVesEle[2];
            // Only a skirt flagged with openings gets opening data; any other element is left
            // unchanged.
            if( pElement.m_nType == (int)ElementType1.SKIRT_ELE  && ((CSkirt)pElement).m_bHasOpenings )	{
                int i,j; float fData = 0.0f;
				j=int.Parse(szVesEle[2]);
				((CSkirt)pElement).m_pSkirtAccData = new CSkirtAccData();
				((CSkirt)pElement).m_pSkirtAccData.m_nFromNode=int.Parse(szVesEle[0]);
				((CSkirt)pElement).m_pSkirtAccData.m_nNumOpenings=j;
				((CSkirt)pElement).m_pSkirtAccData.m_fCutHeight=float.Parse(szVesEle[3]);
				// Pre-incremented before each read, so values start at field 4: opening i, value k
				// is field 4 + 6*i + k (opening 1, value 2 is field 12).
				int szVesEleCnt = 3;

				((CSkirt)pElement).m_pSkirtAccData.m_fOpeningData = new float[10,6];
                for(i=0;i<j;i++){
                    for(int k=0;k<6;k++)
	                {
		                szVesEleCnt++;
		                fData=float.Parse(szVesEle[szVesEleCnt]);
						((CSkirt)pElement).m_pSkirtAccData.m_fOpeningData[i,k] = fData;
	                }
                }//end of for
            }//for skirt
		}//ReadExtraLongString


	}//CSkirtDB
}//namespace
