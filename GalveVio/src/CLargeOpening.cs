namespace GalveVio
{
    /// <summary>
    /// Hub and area-replacement dimensions for a large opening, held as given.
    /// </summary>
    public class CLargeOpening
    {
        public float m_fBn;	//diameter for calculating area replacement
        public float m_fNozHubLen;	//length of nozzle hub
        public float m_fShellHubLen;	//shell hub length
        public float m_fNozzleLargeEndHubThk;	//nozzle welding large end hub thickness
        public float m_fLargeEndHubThkShell;	//shell large end hub thickness
        public float m_fSmallEndHubThkNozzle;	//nozzle welding small end hub thickness
        public float m_fSmallEndHubThkShell;	//shell small end hub thickness

        /// <summary>
        /// Parameter order differs from field order. Nozzle hub length and both nozzle thicknesses
        /// come before the shell values, so callers must follow this order.
        /// </summary>
        public CLargeOpening(float fBn, float fNozHubLen, float fNozzleLargeEndHubThk, float fSmallEndHubThkNozzle, float fShellHubLen, float fLargeEndHubThkShell, float fSmallEndHubThkShell)
        {
            m_fBn = fBn;
            m_fNozHubLen = fNozHubLen;
            m_fNozzleLargeEndHubThk = fNozzleLargeEndHubThk;
            m_fSmallEndHubThkNozzle = fSmallEndHubThkNozzle;
            m_fShellHubLen = fShellHubLen;
            m_fLargeEndHubThkShell = fLargeEndHubThkShell;
            m_fSmallEndHubThkShell = fSmallEndHubThkShell;
        }
        ~CLargeOpening()
        {

        }
    }
}
