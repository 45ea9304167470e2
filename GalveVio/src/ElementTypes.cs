namespace GalveVio
{
    /// <summary>
    /// Section kinds of a vessel file; members are numbered from 0 in declaration order, so
    /// inserting or reordering changes the numeric values.
    /// </summary>
    public enum ElementTypes
    {
        SETUP,
        UNIT,
        TITLEPAGE,
        GLOBALDATA,
        WINDDATA, 
        SEISMICDATA,
        ELEMENTDATA,
        API579, 
        SADDLE,
        PLATFORM,
        PACKING, 
        LIQUID, 
        INSULATION,
        LINING,
        RING,
        NOZZLE,
        TRAY,  
        LEG, 
        LUG, 
        WEIGHT,
        FORCEMOM,
        HALFPIPE, 
        CLIP,
        LIFTINGLUG,
        APPENDIX9,
        SKIRTDATA,
        BASERING,
        BODYFLANGE, 
        INFORMATIONDB,
        TUBESHEET

    }


    /// <summary>Element type codes of the element records (field 2).</summary>
    public enum ELEM_TYPE { ELEM_PIPE = 1, ELEM_ELLIPSOIDAL_HEAD = 2, ELEM_TORISPHERICAL_HEAD = 3, ELEM_CONE = 5 }

    public enum ElementType1 { SKIRT_ELE = 8 }

    /// <summary>Element orientation codes 1 and 2, the vertical ones.</summary>
    public enum ORIENTATION { TallVertical = 1, ShortVertical = 2 }

    /// <summary>
    /// Element types (record field 2) a platform may hang from: the shell, the heads, the cone and
    /// the skirt.
    /// </summary>
    public enum EType { EL_ELEVEL = 1, EL_LEG = 2, EL_LUG = 3, EL_BRACKET = 4, EL_SADDLE = 5, EL_SKIRT = 8 }

    public enum TubeSheetType { UTube, FixedTubeSheet }

    public class CUtilityClassDefine
    {
        public enum CWE_INFO { CWEDataSize = 96 }
        public enum GEOM { geoShell = 1 }
        public enum LOCATION { ID }
        public enum DL { DL_ASME_VIII_Div_2 = 1 }
    }
}
