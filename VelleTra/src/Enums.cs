namespace VelleTra
{
    /// <summary>Kinds that may sit beside a jacketed head.</summary>
    public enum ElementType { Nozzle, BSNozzle, Appendix_9_Jacket }

    /// <summary>Head figure numbers of an Appendix 9 jacket (m_nJacketHeadNumActual).</summary>
    public enum JacketHead { Elliptical, TorisphericalBump, Hemispherical }

    /// <summary>Element type codes (element record field 2).</summary>
    public enum ELEMENTTYPE { CONE = 5 }
}
