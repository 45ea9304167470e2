// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program) that holds
// the members GalveVio and VelleTra call, so that the add-in builds and runs without the host.
// This file: the application object, the add-in site, transient objects, shared helpers and enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Inventor
{
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
        void ExecuteCommand(int CommandID);
        object Automation { get; }
    }

    public interface ApplicationAddInSite
    {
        Application Application { get; }
    }

    public partial interface Application
    {
        TransientBRep TransientBRep { get; }
        TransientObjects TransientObjects { get; }
        Documents Documents { get; }
        FileManager FileManager { get; }
        UserInterfaceManager UserInterfaceManager { get; }
        CommandManager CommandManager { get; }
        RepresentationEvents RepresentationEvents { get; }
        View ActiveView { get; }
        AssetLibrary ActiveMaterialLibrary { get; }
        void CreateFileDialog(out FileDialog Dialog);
    }

    /// <summary>
    /// The one application object; everything else is reached from it.
    /// </summary>
    public class HostApplication : Application
    {
        public HostApplication()
        {
            Documents = new Documents(this);
            ActiveMaterialLibrary.MaterialAssets.Items.Add(new HostMaterialAsset("Generic"));
        }

        public TransientGeometry TransientGeometry { get; } = new HostTransientGeometry();
        public TransientBRep TransientBRep { get; } = new HostTransientBRep();
        public TransientObjects TransientObjects { get; } = new TransientObjects();
        public Documents Documents { get; private set; }
        public FileManager FileManager { get; } = new FileManager();
        public UserInterfaceManager UserInterfaceManager { get; } = new HostUserInterfaceManager();
        public CommandManager CommandManager { get; } = new CommandManager();
        public RepresentationEvents RepresentationEvents { get; } = new HostRepresentationEvents();
        public View ActiveView { get; } = new View();
        public AssetLibrary ActiveMaterialLibrary { get; } = new AssetLibrary();

        /// <summary>
        /// The file name every file dialog answers with; empty when none was set.
        /// </summary>
        public string FileDialogAnswer { get; set; } = "";

        public void CreateFileDialog(out FileDialog Dialog)
        {
            Dialog = new HostFileDialog(this);
        }
    }

    public class HostAddInSite : ApplicationAddInSite
    {
        public HostAddInSite(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }
    }

    public class View
    {
        /// <summary>
        /// Does nothing here; Inventor's Fit zooms the view to show the whole model.
        /// </summary>
        public void Fit(bool Animate)
        {
        }
    }

    public class FileManager
    {
        /// <summary>
        /// Ignores SystemOfMeasure, DraftingStandard and Client and gives a bare file name picked
        /// only by document type, where Inventor returns the path of the matching template file.
        /// </summary>
        public string GetTemplateFile(DocumentTypeEnum DocumentType, SystemOfMeasureEnum SystemOfMeasure, DraftingStandardEnum DraftingStandard, object Client = null)
        {
            return DocumentType == DocumentTypeEnum.kAssemblyDocumentObject ? "Standard.iam" : "Standard.ipt";
        }
    }

    public class TransientObjects
    {
        /// <summary>
        /// The Collection argument is ignored and the collection always starts empty, unlike
        /// Inventor, which fills it from the objects passed.
        /// </summary>
        public ObjectCollection CreateObjectCollection(object Collection = null)
        {
            return new HostObjectCollection();
        }
    }

    public interface ObjectCollection : IEnumerable
    {
        int Count { get; }
        object this[int Index] { get; }
        void Add(object Item);
    }

    public class HostObjectCollection : HostList<object>, ObjectCollection
    {
        public void Add(object Item)
        {
            Items.Add(Item);
        }
    }

    public interface NameValueMap
    {
    }

    public class HostNameValueMap : NameValueMap
    {
    }

    /// <summary>
    /// A 1-based list in creation order, the base of the collections.
    /// </summary>
    public class HostList<T> : IEnumerable
    {
        public readonly List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int Index]
        {
            get { return Items[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    internal static class Text
    {
        public static string F(double value)
        {
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }

        public static string P(double x, double y, double z)
        {
            return "(" + F(x) + ", " + F(y) + ", " + F(z) + ")";
        }
    }

    public enum DocumentTypeEnum { kPartDocumentObject, kAssemblyDocumentObject }
    public enum SystemOfMeasureEnum { kDefaultSystemOfMeasure, kEnglishSystemOfMeasure }
    public enum DraftingStandardEnum { kDefault_DraftingStandard }
    public enum ThumbnailSaveOptionEnum { kActiveWindow, kActiveWindowOnSave }
    public enum CommandTypesEnum { kShapeEditCmdType }
    public enum ButtonDisplayEnum { kDisplayTextInLearningMode }
    public enum DockingStateEnum { kFloat, kDockTop, kDockLeft }
    public enum EventTimingEnum { kBefore, kAfter }
    public enum HandlingCodeEnum { kEventNotHandled }
    public enum LevelOfDetailEnum { kMasterLevelOfDetailRepresentation, kCustomLevelOfDetailRepresentation }
    public enum DesignViewTypeEnum { kMasterDesignViewType, kCustomDesignViewType }
    public enum BooleanTypeEnum { kBooleanTypeDifference, kBooleanTypeCut, kBooleanTypeIntersect }
    public enum BaseFeatureOutputTypeEnum { kSolidOutputType, kSurfaceOutputType }
    public enum PartFeatureOperationEnum { kJoinOperation, kNewBodyOperation }
    public enum PartFeatureExtentDirectionEnum { kPositiveExtentDirection, kNegativeExtentDirection, kSymmetricExtentDirection }
    public enum StyleSourceTypeEnum { kOverrideRenderStyle, kOverrideRenderStyleSource, kOverrideStyleSource, kOverrideMaterialStyle, kAssetBrowserStyleSource, kPartOverrideStyle, kSourcePartFeatureStyle }
    public enum SweepTypeEnum { kPathSweepType }
}
