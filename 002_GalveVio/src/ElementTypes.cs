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

}
