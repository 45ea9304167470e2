using System;

namespace GalveVio
{
    public class CDesignData
    {
        /************ Design */
        public int m_nFatiguePressureCases;                     // UG-55 Loading Cases (overload from m_FatiguePressureCyclePoints below)
        /// <summary>
        /// The array is allocated at its full length of 60 when the object is created, so only the
        /// first m_nFatiguePressureCases entries hold cycle points; an index of 60 or more throws
        /// IndexOutOfRangeException, so the case count must stay at or below 60.
        /// </summary>
        public float[] m_FatiguePressureCyclePoints = new float[60];
        public int m_nRadDeg;		                    // Element Radiography Degree
        public float m_fBarThickness;		            // Estimated Bar Thickness for Stiffeners
        public bool m_bUseTable;			            // Use Saddle Dimensions from Table

        public float m_fImpactFactor;                   // ASCE 2002
        public float m_fRigDistance1;                   // ASCE 2002
        public float m_fRigDistance2;                   // ASCE 2002

        /// <summary>
        /// Float fields default to 0 when no stored value is read, and a zero pressure or
        /// temperature here cannot be told apart from an entered zero.
        /// </summary>
        public float m_fDesignPressure;               // Ranged of Design Values
        public float m_fDesignExtPressure;            // Ranged of Design Values
        public float m_fDesignTemperature;            // Ranged of Design Values
        public float m_fDesignExtTemperature;         // Ranged of Design Values
        public int m_nHydrotestType;                  // Hydrotest Type to use in the Design
        public int m_nHydrotestPosition;              // Hydrotest Position. Vertical or Horizontal ("0" == Vertical)
        public float m_fProjectionFromTop;            // Element Length Above Upper Seam
        public float m_fProjectionFromBottom;         // Element Length Below Lower Seam
        public float m_fProjectionFromBottom_Ope;     // Element Length Below Lower Seam (opposite vessel)
        public float m_fMinMetalTemperature;          // Minimum Metal Temperature for Design
        public float m_fFlangeDistanceToTop;          // Largest Flange OD/2 for Mid and Long Flange Distance to Top Seam	
        /// <summary>
        /// String fields start as null rather than empty, so comparisons should guard against null
        /// when the reader has not set them.
        /// </summary>
        public string m_strConstructionType;          // Type of Construction
        public string m_strSpecialService;             // Lethal Service (L), Cycle Service (C) or NO Special Service (N)
        public string m_strRadiographyDegree;          // Radiography Degree to use in the Design

        public float m_fMiscWeightPercent;            // Miscellaneous Weight Percentage
        /// <summary>
        /// Flag fields of type char stay '\0' until the reader assigns them. That value matches no
        /// letter, so a test against a specific letter fails on an unfilled object.
        /// </summary>
        public char m_chUseHLStress;                  // Use H or L Stress Failure Mode
        public char m_chSelectIntPres;                // Select Internal Design Pressure
        public char m_chSelectExtPres;                // Select External Design Pressure
        public char m_chSelectAxialStress;            // Select Failure Mode
        public char m_chSelectStiffRing;              // Select Stiffener Ring Location
        public char m_chUseHydroAllow;                // Use the Hydrotest Allowed Stress
        public char m_chIsExchanger;                  // Is a TEMA Exchanger (excluded from Lateral Loads)
        public char m_chUseVortex;                    // Use Wind-Vortex Calculations
        public char m_chHydroCorroded;                // Hydrotest in Corroded Condition

        // Based on "Nozzle.cs" 
        public int m_nDesignCode;            // (1)AD-Merkblätter 2000; (2)Stoomwezen; (3)BS5500-97; (4)ASME-1; (5)GOST R52857.4-2007; (6)AD-S1-2008; (7)AD-2000-2010
        public char m_chNzDesign1;           // Reduction Factor for B31.1 Designs
        public char m_chNzDesign4;           // Lug at Zero Degree
        public char m_chNzDesign5;           // Consider Pressure thrust Calc's   
        public char m_chNzDesign6;           // Use Newest Code Edition
        public char m_chNzDesign7;           // Optional Calc. for Rectangular Notch Shape Reinforcement
        public bool m_bUse1_10;              // CL.1, add a code case to do the stress calculations similar to Fab in One

        public char m_chPlatformOption;
        public char m_chPackingOption;
        public char m_chTrayOption;
        public char m_chInsulationOption;
        public char m_chLiningOption;

        public float m_fMAWP;
        public float m_fMAWPNC;
        public float m_fUserHydroPressure;

        public int m_nPlatAreaCalc;

        /* wind ring stiffener */
        public int m_nRingType;
        public bool m_bAngWay;
        /* end */

        public bool m_bVarybyCase;

        public bool m_bCorrWEWF;

        public bool m_bYield90;
        public bool m_bIsStack;
        public string m_strASCEExposure;

        public float m_fFactorOfSafety;
        public float m_fMeanWindSpeed;
        public bool m_bIsStackLined;

        public float m_fImportance;

        public int m_nSaddleCode;            // saddle design code or mafi PIG (for designing structural member)
        public float m_fAddOpePressure;

        public int m_nLegDatabase;
        public int m_nNozzleSortOpt;

        public bool m_bSaddleWeightNew;
        public float m_fWiScalar;
        public float m_fEqScalar;
        public int m_nIntermediateSupports;
        public bool m_bUsingMultipliers;
        /// <summary>
        /// Holds up to 20 load case names. Slots that are never filled stay null, so code reading
        /// these names has to allow for null.
        /// </summary>
        public string[] m_strLoadCase = new string[20];
        /// <summary>
        /// This array is allocated at 40 entries, twice the length of m_strLoadCase. The two arrays
        /// are indexed separately, so neither length can be assumed from the other.
        /// </summary>
        public float[] m_fLoadCaseMultipliers = new float[40];

        public bool m_bSaddleWIandEQ;

        public bool m_bNoUG20f;

        public int m_nIapp7orIapp10;

        /// <summary>
        /// The position codes and the two distances below are set separately; a distance means
        /// nothing without the position code it belongs to.
        /// </summary>
        public int m_nVertDatumPosition;
        public int m_nHorzDatumPosition;
        public float m_fDatumDistanceHorz;
        public float m_fDatumDistanceVert;

        public bool m_bUseAbsoluteDatumEntry;
        public float m_fDatumDistance;

        public bool m_bNoVortexForHOvrD15;
    };
} 
