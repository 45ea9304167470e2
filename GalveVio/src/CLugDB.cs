namespace GalveVio
{
    /// <summary>
    /// Turns the lug support records into a CLug on its element. The short record creates the
    /// lug; the long record of the same node adds its plate, gusset and pad sizes.
    /// </summary>
    class CLugDB : CDatabaseData
    {
        public CLugDB()
        {
        }

        /// <summary>
        /// Short record: 3 distance, 4 number of lugs, 5 lug angle, 6 type, 7 distance to mid
        /// point, 8 width, 9 weight, 10 bolt diameter, 11 root area, 12 threads.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            if (pElement == null)
                return;
            CLug pLug = new CLug(int.Parse(szVesDtl[0]), szVesDtl[2], float.Parse(szVesDtl[3]));
            pLug.m_nNumber = int.Parse(szVesDtl[4]);
            pLug.m_fLugAngle = float.Parse(szVesDtl[5]);
            pLug.m_nType = int.Parse(szVesDtl[6]);
            pLug.m_fDistMidPoint = float.Parse(szVesDtl[7]);
            pLug.m_fWidth = float.Parse(szVesDtl[8]);
            pLug.m_fWeight = float.Parse(szVesDtl[9]);
            pLug.m_fBoltDiameter = float.Parse(szVesDtl[10]);
            pLug.m_fRootArea = float.Parse(szVesDtl[11]);
            pLug.m_fThreads = float.Parse(szVesDtl[12]);
            pElement.SetLug(pLug);
        }

        /// <summary>
        /// Long record: 3 top plate width, 4 top thickness, 5 top plate circumferential width,
        /// 6 bottom width, 7 bottom length, 8 bottom thickness, 9 gusset height, 10 gusset
        /// thickness, 11 gusset distance, 12 gusset width, 13 pad width, 14 pad length, 15 pad
        /// thickness. It is skipped when the element has no lug from a short record.
        /// </summary>
        public void ReadExtraLongString(CInput pDoc, string[] szVesEle, Element pElement)
        {
            if (pElement == null || pElement.GetLug() == null)
                return;
            CLug pLug = pElement.GetLug();
            pLug.m_fTopWidth = float.Parse(szVesEle[3]);
            pLug.m_fTopThkness = float.Parse(szVesEle[4]);
            pLug.m_fTopPlateCircWidth = float.Parse(szVesEle[5]);
            pLug.m_fBottomWidth = float.Parse(szVesEle[6]);
            pLug.m_fBottomLength = float.Parse(szVesEle[7]);
            pLug.m_fBottomThkness = float.Parse(szVesEle[8]);
            pLug.m_fGussetHeight = float.Parse(szVesEle[9]);
            pLug.m_fGussetThkness = float.Parse(szVesEle[10]);
            pLug.m_fGussetDistance = float.Parse(szVesEle[11]);
            pLug.m_fGussetWidth = float.Parse(szVesEle[12]);
            pLug.m_fPadWidth = float.Parse(szVesEle[13]);
            pLug.m_fPadLength = float.Parse(szVesEle[14]);
            pLug.m_fPadThickness = float.Parse(szVesEle[15]);
        }
    }
}
