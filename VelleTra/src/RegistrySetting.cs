/*
 * Keeps a display colour for each vessel part type plus a default folder path, and moves them
 * between these public fields and values under the key returned by
 * CAppSetting.GetInventorPluginKey. Colours are stored as Win32 COLORREF integers. ToColorRef
 * packs a Color before each write through cr.UpdateKey, and ToColor unpacks a value that has been
 * read back. GetFromRegistry overwrites the fields with stored values and keeps a field's current
 * value when its entry is absent, so the field initialisers act as first-run defaults. Callers
 * change fields in memory and then persist them with SaveAllToRegistry or SaveToRegistry. ResetAll
 * only rewrites memory.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace VelleTra
{
    /// <summary>
    /// Callers read and assign the public Color fields directly. The Save methods write from these
    /// same fields, and GetFromRegistry and ResetAll write into them.
    /// </summary>
    public class RegistrySetting
    {
        /// <summary>
        /// These are the startup defaults. ResetAll repeats the same RGB values, so a default must
        /// be changed in both places to keep a reset and a first run consistent. The three-argument
        /// Color.FromArgb gives alpha 255.
        /// </summary>
        public Color CylinderColor = Color.FromArgb(192,192,192);
        public Color EllipseColor = Color.FromArgb(192,192,192);
        public Color SphereColor = Color.FromArgb(192, 192, 192);
        public Color TorisphereColor = Color.FromArgb(192,192,192);
        public Color ConeColor = Color.FromArgb(192, 192, 192);
		public Color BodyFlangeColor = Color.FromArgb(192,192,192);
		public Color WeldedFlatColor = Color.FromArgb(192,192,192);
        public Color SkirtColor = Color.FromArgb(192,192,192);
        public Color InsulationColor = Color.FromArgb(255,0,255);
        public Color StructuralLegColor = Color.FromArgb(128,0,0);
        public Color LugColor = Color.FromArgb(192,192,192);
		public Color PipeLegColor = Color.FromArgb(0,255,0);
		public Color LiftingLugColor = Color.FromArgb(139,0,139);
        public Color Appendix9JacketColor = Color.FromArgb(139,69,19);
        public Color HalfPipeJacketColor = Color.FromArgb(0,255,0);
        public Color NozzleColor = Color.FromArgb(0,255,0);
        public Color SaddleColor = Color.FromArgb(128,0,0);
        public Color TrayColor = Color.FromArgb(192,192,192);
        public Color BarRingColor = Color.FromArgb(0,255,0);
        public Color BarBSRingColor = Color.FromArgb(0,255,0);
        public Color BaseRingColor = Color.FromArgb(192,192,192);
        public Color StructuralRingsColor = Color.FromArgb(128,0,0);
        public Color PlatformColor = Color.FromArgb(0,255,255);
        public Color ClipColor = Color.FromArgb(255,211,155);
        public Color TubeSheetColor = Color.FromArgb(205, 127, 50);
        public Color LiningColor = Color.FromArgb(0,0,128);
        public Color expJointColor = Color.FromArgb(0, 70, 255);
        /// <summary>
        /// PackingColor and LiquidColor have no Entry constant, and no method here reads or writes
        /// them, so they only ever hold in-memory values.
        /// </summary>
        public Color PackingColor = Color.FromArgb(255, 255, 0);
        public Color LiquidColor = Color.FromArgb(0, 0, 128);
        /// <summary>
        /// Starts as the current user's Desktop path. GetDefaultDirectoryPath falls back to the
        /// same folder when no value is stored.
        /// </summary>
        public string DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        /// <summary>
        /// These strings are the registry value names. Renaming one hides previously saved settings
        /// from GetFromRegistry, which then keeps the field's current value. SaveToRegistry also
        /// matches colorName against them, so they must stay distinct constants for the switch
        /// cases.
        /// </summary>
        public const string CylinderColorEntry = "Cylinder";
        public const string EllipseColorEntry = "Ellipse";
        public const string SphereColorEntry = "Sphere";
        public const string TorisphereColorEntry = "Torisphere";
        public const string ConeColorEntry = "Cone";
        public const string BodyFlangeColorEntry = "Body Flange";
        public const string WeldedFlatColorEntry = "Welded Flat";
        public const string SkirtColorEntry = "Skirt";
        public const string InsulationColorEntry = "Insulation";
        public const string StructuralLegColorEntry = "Structural Leg";
        public const string LugColorEntry = "Lug";
        public const string PipeLegColorEntry = "Pipe Leg";
        public const string LiftingLugColorEntry = "Lifting Lug";
        public const string Appendix9JacketColorEntry = "Appendix 9 Jacket";
        public const string HalfPipeJacketColorEntry = "Half Pipe Jacket";
        public const string NozzleColorEntry = "Nozzle";
        public const string SaddleColorEntry = "Saddle";
        public const string TrayColorEntry = "Tray";
        public const string BarRingColorEntry = "Bar Ring";
        public const string BarBSRingColorEntry = "Bar BS Ring";
        public const string BaseRingColorEntry = "Base Ring";
        public const string StructuralRingsColorEntry = "Structural Rings";
        public const string PlatformColorEntry = "Platform";
        public const string ClipColorEntry = "Clip";
        /// <summary>
        /// The constant, the field TubeSheetColor and the stored name "Tubesheet Assembly" are
        /// spelled differently. Only the string value matters for storage.
        /// </summary>
        public const string TubesheetColorEntry = "Tubesheet Assembly";
        public const string LiningColorEntry = "Lining";
        public const string ExpJointColorEntry = "Expansion Joint";
        public const string DefaultDirectoryEntry = "Default Directory";

        /// <summary>
        /// Stores the path string as it stands. Nothing checks that the folder exists.
        /// </summary>
        public void SaveDefaultDirectoryPath(CAppSetting cr)
        {
            // The key is fetched afresh on every call, because the class keeps no handle between
            // calls.
            RegistryKey regKey = cr.GetInventorPluginKey();
            cr.UpdateKey(regKey, DefaultDirectoryEntry, DefaultDirectory);
        }

        public void GetDefaultDirectoryPath(CAppSetting cr)
        {
            RegistryKey regKey = cr.GetInventorPluginKey();

            // GetValue returns the Desktop path when the value is missing. The cast expects a
            // string value and throws InvalidCastException if the stored entry holds another type,
            // such as a DWORD.
            DefaultDirectory = (string)regKey.GetValue(DefaultDirectoryEntry, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        /// <summary>
        /// Writes the same 26 colour entries that GetFromRegistry reads. Each entry is an
        /// independent value, so the order of the writes does not matter.
        /// </summary>
        public void SaveAllToRegistry(CAppSetting cr)
        {
            RegistryKey regKey = cr.GetInventorPluginKey();

            cr.UpdateKey(regKey, ExpJointColorEntry, ToColorRef(expJointColor));
            cr.UpdateKey(regKey, CylinderColorEntry, ToColorRef(CylinderColor));
            cr.UpdateKey(regKey, EllipseColorEntry, ToColorRef(EllipseColor));
            cr.UpdateKey(regKey, TorisphereColorEntry, ToColorRef(TorisphereColor));
            cr.UpdateKey(regKey, SphereColorEntry, ToColorRef(SphereColor));
            cr.UpdateKey(regKey, InsulationColorEntry, ToColorRef(InsulationColor));
            cr.UpdateKey(regKey, LiningColorEntry, ToColorRef(LiningColor));
            cr.UpdateKey(regKey, BaseRingColorEntry, ToColorRef(BaseRingColor));
            cr.UpdateKey(regKey, NozzleColorEntry, ToColorRef(NozzleColor));
            cr.UpdateKey(regKey, PlatformColorEntry, ToColorRef(PlatformColor));
            cr.UpdateKey(regKey, SaddleColorEntry, ToColorRef(SaddleColor));
            cr.UpdateKey(regKey, TrayColorEntry, ToColorRef(TrayColor));
            cr.UpdateKey(regKey, LugColorEntry, ToColorRef(LugColor));
            cr.UpdateKey(regKey, ConeColorEntry, ToColorRef(ConeColor));
            cr.UpdateKey(regKey, WeldedFlatColorEntry, ToColorRef(WeldedFlatColor));
            cr.UpdateKey(regKey, BodyFlangeColorEntry, ToColorRef(BodyFlangeColor));
            cr.UpdateKey(regKey, BarRingColorEntry, ToColorRef(BarRingColor));
            cr.UpdateKey(regKey, StructuralRingsColorEntry, ToColorRef(StructuralRingsColor));
            cr.UpdateKey(regKey, SkirtColorEntry, ToColorRef(SkirtColor));
            cr.UpdateKey(regKey, TubesheetColorEntry, ToColorRef(TubeSheetColor));
            cr.UpdateKey(regKey, StructuralLegColorEntry, ToColorRef(StructuralLegColor));
            cr.UpdateKey(regKey, PipeLegColorEntry, ToColorRef(PipeLegColor));
            cr.UpdateKey(regKey, LiftingLugColorEntry, ToColorRef(LiftingLugColor));
            cr.UpdateKey(regKey, Appendix9JacketColorEntry, ToColorRef(Appendix9JacketColor));
            cr.UpdateKey(regKey, HalfPipeJacketColorEntry, ToColorRef(HalfPipeJacketColor));
            cr.UpdateKey(regKey, ClipColorEntry, ToColorRef(ClipColor));
        }
        /// <summary>
        /// Writes a single colour chosen by its Entry name. For example, SaveToRegistry(cr,
        /// "Nozzle") stores ToColorRef(NozzleColor) under "Nozzle". The key is opened before the
        /// switch even when no write follows.
        /// </summary>
        public void SaveToRegistry(CAppSetting cr,string colorName)
        {
            RegistryKey regKey = cr.GetInventorPluginKey();

            // The match is exact and case-sensitive, so "nozzle" fails to match. A name that
            // matches no case, including null, falls through and writes nothing, without raising
            // an error.
            switch (colorName)
            {
                case ExpJointColorEntry: 
                    cr.UpdateKey(regKey, ExpJointColorEntry, ToColorRef(expJointColor));
                    break;
                case NozzleColorEntry: 
                    cr.UpdateKey(regKey, NozzleColorEntry, ToColorRef(NozzleColor));
                    break;
                case CylinderColorEntry: 
                    cr.UpdateKey(regKey, CylinderColorEntry, ToColorRef(CylinderColor));
                    break;
                case EllipseColorEntry: 
                    cr.UpdateKey(regKey, EllipseColorEntry, ToColorRef(EllipseColor));
                    break;
                case TorisphereColorEntry: 
                    cr.UpdateKey(regKey, TorisphereColorEntry, ToColorRef(TorisphereColor));
                    break;
                case SphereColorEntry: 
                    cr.UpdateKey(regKey, SphereColorEntry, ToColorRef(SphereColor));
                    break;
                case InsulationColorEntry: 
                    cr.UpdateKey(regKey, InsulationColorEntry, ToColorRef(InsulationColor));
                    break;
                case LiningColorEntry: 
                    cr.UpdateKey(regKey, LiningColorEntry, ToColorRef(LiningColor));
                    break;
                case BaseRingColorEntry: 
                    cr.UpdateKey(regKey, BaseRingColorEntry, ToColorRef(BaseRingColor));
                    break;
                case PlatformColorEntry: 
                    cr.UpdateKey(regKey, PlatformColorEntry, ToColorRef(PlatformColor));
                    break;
                case SaddleColorEntry: 
                    cr.UpdateKey(regKey, SaddleColorEntry, ToColorRef(SaddleColor));
                    break;
                case TrayColorEntry: 
                    cr.UpdateKey(regKey, TrayColorEntry, ToColorRef(TrayColor));
                    break;
                case LugColorEntry: 
                    cr.UpdateKey(regKey, LugColorEntry, ToColorRef(LugColor));
                    break;
                case ConeColorEntry: 
                    cr.UpdateKey(regKey, ConeColorEntry, ToColorRef(ConeColor));
                    break;
                case WeldedFlatColorEntry: 
                    cr.UpdateKey(regKey, WeldedFlatColorEntry, ToColorRef(WeldedFlatColor));
                    break;
                case BodyFlangeColorEntry: 
                    cr.UpdateKey(regKey, BodyFlangeColorEntry, ToColorRef(BodyFlangeColor));
                    break;
                case BarRingColorEntry: 
                    cr.UpdateKey(regKey, BarRingColorEntry, ToColorRef(BarRingColor));
                    break;
                case StructuralRingsColorEntry: 
                    cr.UpdateKey(regKey, StructuralRingsColorEntry, ToColorRef(StructuralRingsColor));
                    break;
                case SkirtColorEntry: 
                    cr.UpdateKey(regKey, SkirtColorEntry, ToColorRef(SkirtColor));
                    break;
                case TubesheetColorEntry: 
                    cr.UpdateKey(regKey, TubesheetColorEntry, ToColorRef(TubeSheetColor));
                    break;
                case StructuralLegColorEntry: 
                    cr.UpdateKey(regKey, StructuralLegColorEntry, ToColorRef(StructuralLegColor));
                    break;
                case PipeLegColorEntry: 
                    cr.UpdateKey(regKey, PipeLegColorEntry, ToColorRef(PipeLegColor));
                    break;
                case LiftingLugColorEntry: 
                    cr.UpdateKey(regKey, LiftingLugColorEntry, ToColorRef(LiftingLugColor));
                    break;
                case Appendix9JacketColorEntry: 
                    cr.UpdateKey(regKey, Appendix9JacketColorEntry, ToColorRef(Appendix9JacketColor));
                    break;
                case HalfPipeJacketColorEntry: 
                    cr.UpdateKey(regKey, HalfPipeJacketColorEntry, ToColorRef(HalfPipeJacketColor));
                    break;
                case ClipColorEntry: 
                    cr.UpdateKey(regKey, ClipColorEntry, ToColorRef(ClipColor));
                    break;
            }
        }

        /// <summary>
        /// Each line passes the field's current colour, packed, as the GetValue default, so an
        /// absent value leaves the field unchanged. For example, with no stored Nozzle entry, the
        /// default 65280 (0,255,0 packed as 0x00FF00) converts back to Color (0,255,0).
        /// Convert.ToInt32 accepts the boxed int that a DWORD value yields, and also numeric
        /// strings. Non-numeric content throws, which stops the remaining fields from loading.
        /// </summary>
        public void GetFromRegistry(CAppSetting cr)
        {
            RegistryKey regKey = cr.GetInventorPluginKey();

            expJointColor = ToColor(Convert.ToInt32(regKey.GetValue(ExpJointColorEntry, ToColorRef(expJointColor))));
            CylinderColor = ToColor(Convert.ToInt32(regKey.GetValue(CylinderColorEntry, ToColorRef(CylinderColor))));
            EllipseColor = ToColor(Convert.ToInt32(regKey.GetValue(EllipseColorEntry, ToColorRef(EllipseColor))));
            TorisphereColor = ToColor(Convert.ToInt32(regKey.GetValue(TorisphereColorEntry, ToColorRef(TorisphereColor))));
            SphereColor = ToColor(Convert.ToInt32(regKey.GetValue(SphereColorEntry, ToColorRef(SphereColor))));
            InsulationColor = ToColor(Convert.ToInt32(regKey.GetValue(InsulationColorEntry, ToColorRef(InsulationColor))));
            LiningColor = ToColor(Convert.ToInt32(regKey.GetValue(LiningColorEntry, ToColorRef(LiningColor))));
            BaseRingColor = ToColor(Convert.ToInt32(regKey.GetValue(BaseRingColorEntry, ToColorRef(BaseRingColor))));
            NozzleColor = ToColor(Convert.ToInt32(regKey.GetValue(NozzleColorEntry, ToColorRef(NozzleColor))));
            PlatformColor = ToColor(Convert.ToInt32(regKey.GetValue(PlatformColorEntry, ToColorRef(PlatformColor))));
            SaddleColor = ToColor(Convert.ToInt32(regKey.GetValue(SaddleColorEntry, ToColorRef(SaddleColor))));
            TrayColor = ToColor(Convert.ToInt32(regKey.GetValue(TrayColorEntry, ToColorRef(TrayColor))));
            ConeColor = ToColor(Convert.ToInt32(regKey.GetValue(ConeColorEntry, ToColorRef(ConeColor))));
            WeldedFlatColor = ToColor(Convert.ToInt32(regKey.GetValue(WeldedFlatColorEntry, ToColorRef(WeldedFlatColor))));
            BodyFlangeColor = ToColor(Convert.ToInt32(regKey.GetValue(BodyFlangeColorEntry, ToColorRef(BodyFlangeColor))));
            BarRingColor = ToColor(Convert.ToInt32(regKey.GetValue(BarRingColorEntry, ToColorRef(BarRingColor))));
            StructuralRingsColor = ToColor(Convert.ToInt32(regKey.GetValue(StructuralRingsColorEntry, ToColorRef(StructuralRingsColor))));
            SkirtColor = ToColor(Convert.ToInt32(regKey.GetValue(SkirtColorEntry, ToColorRef(SkirtColor))));
            TubeSheetColor = ToColor(Convert.ToInt32(regKey.GetValue(TubesheetColorEntry, ToColorRef(TubeSheetColor))));
            StructuralLegColor = ToColor(Convert.ToInt32(regKey.GetValue(StructuralLegColorEntry, ToColorRef(StructuralLegColor))));
            PipeLegColor = ToColor(Convert.ToInt32(regKey.GetValue(PipeLegColorEntry, ToColorRef(PipeLegColor))));
            LiftingLugColor = ToColor(Convert.ToInt32(regKey.GetValue(LiftingLugColorEntry, ToColorRef(LiftingLugColor))));
            Appendix9JacketColor = ToColor(Convert.ToInt32(regKey.GetValue(Appendix9JacketColorEntry, ToColorRef(Appendix9JacketColor))));
            HalfPipeJacketColor = ToColor(Convert.ToInt32(regKey.GetValue(HalfPipeJacketColorEntry, ToColorRef(HalfPipeJacketColor))));
            LugColor = ToColor(Convert.ToInt32(regKey.GetValue(LugColorEntry, ToColorRef(LugColor))));
            ClipColor = ToColor(Convert.ToInt32(regKey.GetValue(ClipColorEntry, ToColorRef(ClipColor))));
        }

        /// <summary>
        /// Restores the listed colours in memory only. cr is not used and nothing is written, so
        /// call SaveAllToRegistry afterwards to make the reset persist. DefaultDirectory is left
        /// untouched.
        /// </summary>
        public void ResetAll(CAppSetting cr)
        {
            CylinderColor = Color.FromArgb(192,192,192);
            EllipseColor = Color.FromArgb(192,192,192);
            TorisphereColor = Color.FromArgb(192,192,192);
            SphereColor = Color.FromArgb(192,192,192);
            ConeColor = Color.FromArgb(192,192,192);
            WeldedFlatColor = Color.FromArgb(192,192,192);
            BodyFlangeColor = Color.FromArgb(192,192,192);
            SkirtColor = Color.FromArgb(192,192,192);

            InsulationColor = Color.FromArgb(255,0,255);
            NozzleColor = Color.FromArgb(0,255,0);
            LiningColor = Color.FromArgb(0,0,128);
            BaseRingColor = Color.FromArgb(192,192,192);
            PlatformColor = Color.FromArgb(0,255,255);
            SaddleColor = Color.FromArgb(128,0,0);
            TrayColor = Color.FromArgb(192,192,192);
            TubeSheetColor = Color.FromArgb(205, 127, 50);
            BarRingColor = Color.FromArgb(0,255,0);
            StructuralRingsColor = Color.FromArgb(128,0,0);
            StructuralLegColor = Color.FromArgb(128,0,0);
            PipeLegColor = Color.FromArgb(0,255,0);
            LiftingLugColor = Color.FromArgb(139,0,139);
            LugColor = Color.FromArgb(192,192,192);
            Appendix9JacketColor = Color.FromArgb(139,69,19);
            HalfPipeJacketColor = Color.FromArgb(0,255,0);
			ClipColor = Color.FromArgb(255,211,155);
            PackingColor = Color.FromArgb(255, 255, 0);
            expJointColor = Color.FromArgb(0, 70, 255);
            LiquidColor = Color.FromArgb(0, 0, 128);

		}
        /// <summary>
        /// Packs the colour into the Win32 COLORREF layout 0x00BBGGRR, with red in the low byte.
        /// Example: Color (0,70,255) gives 0 | 70&lt;&lt;8 | 255&lt;&lt;16 = 0xFF4600 = 16729600.
        /// Alpha is dropped, so the top byte is always zero and the result is never negative.
        /// </summary>
        internal static int ToColorRef(Color color)
        {
		    int colorref = color.R | (color.G << 8) | (color.B << 16);
		    return colorref;
        }
        /// <summary>
        /// Reverses ToColorRef. Each shift moves one byte to the bottom and LoByte keeps it, so
        /// 0xFF4600 yields R 0x00, G 0x46 (70) and B 0xFF (255). Any top byte is ignored, so a
        /// negative or out-of-range int still produces an opaque colour.
        /// </summary>
        internal static Color ToColor(int color)
        {
            byte R = LoByte(color);
            byte G = LoByte(color >> 8);
            byte B = LoByte(color >> 16);
            return Color.FromArgb(R,G,B);
        }
        /// <summary>
        /// Keeps only the low 8 bits, so 0xFF46 becomes 0x46.
        /// </summary>
        internal static byte LoByte(int value)
        {
            return (byte)(value & 0xFF);
        }
    }
}
