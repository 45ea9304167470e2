/*
 * Holds the dimensions, materials and options of a floating head, its main flange and its backing
 * ring as public fields, with no behaviour of its own. Callers can pass every value at once to the
 * long constructor, which copies each argument into its field. They can also use the empty
 * constructor and assign fields directly. Other code then reads the fields; nothing here checks,
 * converts or derives any value.
 */
namespace GalveVio
{
    /// <summary>
    /// 浮动管板结构的信息
    /// </summary>
    public class CFloatingHead
    {
        /// <summary>
        /// The backing ring dimension and material fields below are stored whether this flag is
        /// true or false, because the constructor copies them unconditionally.
        /// </summary>
        public bool m_nIsBackingRing;	// [x]是否具有背衬环
        public float m_fBackingRingID;	// [x]背衬环的内径	
        public float m_fBackingRingOD;  // [x]背衬环外径 
        public string m_strBackingRingMatl;	// [x]背衬环的材料
        public float m_fBackingRingThickness; // [x]背衬环厚度

        public float m_fTubeCA;     // [x]管板的腐蚀裕量
        public float m_fCrownRadius;	//[ ]管板的大半径尺寸	
        public float m_fDesignTemperature;	//[x]设计温度
        public string m_strDescription;    //[x]浮动管板结构的描述
        public float m_fFlangeTopDist;  //[x]浮动管板的顶部边缘到顶部管板的轴线距离（深度）
        public float m_fHeadThickness;  //[x]浮动管板的厚度，需考虑锥角大小

        public float m_fHR;	 // [x]浮动管板的外凸部分的高度
        public string m_strFloheadMaterial;	 // [x]浮动管板的材料
        public int m_nSplits;           // [x]管板的旋转对称的份数
        public float m_fQ;              // [x]筒体最大折边外半径	    // 传给计算模块用的
        public bool m_bFlangeSlotted;   // [x]浮动管板是否开槽
        public bool m_bSohrensCalc;     // [ ]在bUFloat为真的情况下，sohrensCalc==true,管板计算；sohrensCalc==false,附加环计算;
        public int m_nFloHeadType;     // [x]浮动管板的类型
        //    0 = ASME 2:1 Ellipse, 1 = Torispherical, 2 = Hemispherical, 3 = Conical,
        //    -999 = No Head   // 	X1 = Divided Head ( X1 = 0,1,2)
        //   	X1 = 0 - Dished/Conical Head,
        //   	X1 = 1 - Ellipsoidal/Hemispherical Head,
        //   	X1 = 2 - Ellipsoidal/Conical Head

        public float m_fShellCA;        // [x]作用在折边上的筒体内部或外部介质设计温度

        /// <summary>
        /// The material objects sit beside the material name strings, and the constructor sets the
        /// names and objects independently. Nothing here keeps a name and its object in step.
        /// </summary>
        public CMat m_FloHeadMat;       // 浮动管板材料
        public CMat m_BackingRingMat;   // 背衬环材料
        public CMat m_FlangeMat;        // 主法兰材料
        public CBSMat m_BSFloHeadMat;   // 浮动管板标准材料
        public CBSMat m_BSBackingRingMat;   // 背衬环标准材料
        public CBSMat m_BSFlangeMat;    // 主法兰标准材料

        public float m_fFlangeID;      // [x]主法兰的内直径
        public float m_fFlangeOD;      // [x]主法兰的外直径
        public float m_fFlangeFaceOD;// [x]密封面外圆直径 与管箱连接法兰的外直径
        public float m_fFlangeFaceID;   // [x]密封面内圆直径 与管箱连接法兰的内直径
        public float m_fFlangeThk;      // [x]主法兰的公称厚度
        /// <summary>
        /// No constructor parameter sets this field, so it stays null after either constructor
        /// until a caller assigns it.
        /// </summary>
        public string m_strFlangeMaterial;	// [x]主法兰的材料
        public bool m_bCalcF;           // [x]按等效法兰确定主法兰厚度，hL的方法
        public int m_nGaskFullOpt;  // [x]垫片类型:密封元件的铺放形式 =0为密封元件铺设在法兰全宽上; =1为密封元件的内径小于法兰或凸缘的密封圈内径，并且密封元件宽度b不大于6.4mm;=2为密封元件布置在法兰或凸缘的密封圈的内径和外径之间
        public float m_fBackingRingG;       // [x]背衬环与管箱内壁不接触部分外径


        /// <summary>
        /// Parameters are positional, and their order differs from the field order. The six
        /// material objects come as head, backing ring, head standard, backing ring standard,
        /// flange, then flange standard. FlangeFaceID comes before FlangeFaceOD. fBackingRingOD
        /// comes after FlangeThk rather than with the other ring values. Swapping two neighbours of
        /// the same type still compiles, so a wrong order goes unnoticed.
        /// </summary>
        public CFloatingHead(bool nIsBackingRing,
            float fBackingRingID,
            string strBackingRingMatl,
            float fBackingRingThickness,
            float fTubeCA,
            float fCrownRadius,
            float fDesignTemperature,
            string strDescription,
            float fFlangeTopDist,
            float fHeadThickness,
            float fHR,
            string strFloheadMaterial,
            int nSplits,
            float fQ,
            bool bFlangeSlotted,
            bool bSohrensCalc,
            int nFloHeadType,
            float fShellCA,
            CMat FloHeadMat,
            CMat BackingRingMat,
            CBSMat BSFloHeadMat,
            CBSMat BSBackingRingMat,
            CMat FlangeMat,
            CBSMat BSFlangeMat,
            float FlangeID,
            float FlangeOD,
            float FlangeFaceID,
            float FlangeFaceOD,
            float FlangeThk,
            float fBackingRingOD,
            bool bCalcF,
            int nGaskFullOpt,
            float fBackingRingG)
        {
            m_nIsBackingRing = nIsBackingRing;
            m_fBackingRingID = fBackingRingID;
            m_strBackingRingMatl = strBackingRingMatl;
            m_fBackingRingThickness = fBackingRingThickness;

            m_fTubeCA = fTubeCA;
            m_fCrownRadius = fCrownRadius;
            m_fDesignTemperature = fDesignTemperature;
            m_strDescription = strDescription;
            m_fFlangeTopDist = fFlangeTopDist;
            m_fHeadThickness = fHeadThickness;

            m_fHR = fHR;
            m_strFloheadMaterial = strFloheadMaterial;
            m_nSplits = nSplits;
            m_fQ = fQ;
            m_bFlangeSlotted = bFlangeSlotted;
            m_bSohrensCalc = bSohrensCalc;
            m_nFloHeadType = nFloHeadType;
            m_fShellCA = fShellCA;

            m_FloHeadMat = FloHeadMat;
            m_BackingRingMat = BackingRingMat;
            m_BSFloHeadMat = BSFloHeadMat;
            m_BSBackingRingMat = BSBackingRingMat;
            m_FlangeMat = FlangeMat;
            m_BSFlangeMat = BSFlangeMat;

            m_fFlangeID = FlangeID;
            m_fFlangeOD = FlangeOD;
            m_fFlangeFaceID = FlangeFaceID;
            m_fFlangeFaceOD = FlangeFaceOD; // 法兰密封面外径
            m_fFlangeThk = FlangeThk;
            m_fBackingRingOD = fBackingRingOD;

            m_bCalcF = bCalcF;
            m_nGaskFullOpt = nGaskFullOpt;
            m_fBackingRingG = fBackingRingG;


        }

        /// <summary>
        /// Leaves every field at its default: zero for numbers, false for flags and null for
        /// strings. This means m_nFloHeadType starts at 0, the first listed code, not the no-head
        /// code.
        /// </summary>
        public CFloatingHead()
        {
        }

        /// <summary>
        /// The finalizer body is empty, so it releases nothing.
        /// </summary>
        ~CFloatingHead()
        {
        }


    }
}
