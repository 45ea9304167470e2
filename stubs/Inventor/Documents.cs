// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program).
// This file: documents, their plain text listing (SaveAs), property sets, materials, render styles,
// assemblies with occurrences and representations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Inventor
{
    public class Documents : HostList<Document>
    {
        private readonly HostApplication m_application;
        private int m_created;

        // Documents saved to a file, by full file name, for the occurrences placed from that file.
        internal readonly Dictionary<string, HostDocument> Saved = new Dictionary<string, HostDocument>(StringComparer.OrdinalIgnoreCase);

        internal Documents(HostApplication application)
        {
            m_application = application;
        }

        /// <summary>
        /// The TemplateFileName and CreateVisible arguments are ignored in this stub, whereas
        /// Inventor builds the new document from the given template; here the document is just
        /// named "Part" or "Assembly" plus a running count.
        /// </summary>
        public Document Add(DocumentTypeEnum DocumentType, string TemplateFileName, bool CreateVisible)
        {
            m_created++;
            HostDocument document;
            if (DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                document = new HostAssemblyDocument(m_application, "Assembly" + m_created);
            else
                document = new HostPartDocument(m_application, "Part" + m_created);
            Items.Add(document);
            return document;
        }

        /// <summary>
        /// The host's own form of a file name: full, with the platform's separators.
        /// </summary>
        internal static string FullName(string fileName)
        {
            return System.IO.Path.GetFullPath(fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        internal HostDocument Find(string fileName)
        {
            HostDocument document;
            Saved.TryGetValue(FullName(fileName), out document);
            return document;
        }
    }

    public interface _Document
    {
    }

    public interface Document : _Document
    {
        string DisplayName { get; set; }
        string FullFileName { get; }
        FileInfoObject File { get; }
        PropertySets PropertySets { get; }
        DocumentEvents DocumentEvents { get; }
        void SetThumbnailSaveOption(ThumbnailSaveOptionEnum SaveOption, string ImageFullFileName);
        void SaveAs(string FileName, bool SaveCopyAs);
        void Save();
        void Close(bool SkipSave);
    }

    public interface PartDocument : Document
    {
        PartComponentDefinition ComponentDefinition { get; }
        RenderStyles RenderStyles { get; }
        MaterialAsset ActiveMaterial { get; set; }
    }

    public interface AssemblyDocument : Document
    {
        AssemblyComponentDefinition ComponentDefinition { get; }
        void Update();
    }

    public class FileInfoObject
    {
        internal FileInfoObject(string fullFileName)
        {
            FullFileName = fullFileName;
        }

        public string FullFileName { get; private set; }
    }

    /// <summary>
    /// What part and assembly documents share: names, properties, events, saving and closing.
    /// </summary>
    public abstract class HostDocument : Document
    {
        protected readonly HostApplication m_application;

        /// <summary>
        /// Only the user defined property set is created in this stub, whereas an Inventor document
        /// also carries its standard property sets, such as the summary and design tracking ones.
        /// </summary>
        protected HostDocument(HostApplication application, string displayName)
        {
            m_application = application;
            DisplayName = displayName;
            FullFileName = "";
            ((HostPropertySets)PropertySets).Items.Add(new HostPropertySet("Inventor User Defined Properties"));
        }

        public string DisplayName { get; set; }
        public string FullFileName { get; internal set; }
        public PropertySets PropertySets { get; } = new HostPropertySets();
        public DocumentEvents DocumentEvents { get; } = new HostDocumentEvents();

        public FileInfoObject File
        {
            get { return new FileInfoObject(FullFileName); }
        }

        /// <summary>
        /// Empty body in this stub: no thumbnail is kept, whereas Inventor stores the chosen
        /// thumbnail with the document.
        /// </summary>
        public void SetThumbnailSaveOption(ThumbnailSaveOptionEnum SaveOption, string ImageFullFileName)
        {
        }

        /// <summary>
        /// Writes the listing to the file. A copy leaves this document's own file name as it was.
        /// </summary>
        public void SaveAs(string FileName, bool SaveCopyAs)
        {
            HostDocument saved = SaveCopyAs ? (HostDocument)MemberwiseClone() : this;
            saved.FullFileName = Documents.FullName(FileName);
            m_application.Documents.Saved[saved.FullFileName] = saved;
            saved.Save();
        }

        public void Save()
        {
            // Writes a plain text listing in this stub, not the native part or assembly file that
            // Inventor writes.
            using (StreamWriter writer = new StreamWriter(FullFileName))
            {
                writer.WriteLine(GetType().Name.Substring(4) + " \"" + DisplayName + "\"");
                foreach (HostPropertySet set in PropertySets)
                {
                    writer.WriteLine("Property set \"" + set.Name + "\"");
                    foreach (KeyValuePair<string, object> property in set.Values)
                        writer.WriteLine("  " + property.Key + " = " + property.Value);
                }
                WriteListing(writer);
            }
        }

        protected abstract void WriteListing(TextWriter writer);

        /// <summary>
        /// SkipSave is ignored in this stub, so closing never saves anything, and the close event
        /// is raised only before the close, whereas Inventor can save changes and raises the event
        /// before and after.
        /// </summary>
        public void Close(bool SkipSave)
        {
            ((HostDocumentEvents)DocumentEvents).Raise(EventTimingEnum.kBefore);
            m_application.Documents.Items.Remove(this);
        }
    }

    public class HostPartDocument : HostDocument, PartDocument
    {
        internal HostPartDocument(HostApplication application, string displayName) : base(application, displayName)
        {
            ComponentDefinition = new HostPartComponentDefinition();
        }

        public PartComponentDefinition ComponentDefinition { get; private set; }
        public RenderStyles RenderStyles { get; } = new HostRenderStyles();
        private MaterialAsset m_material = new HostMaterialAsset("Generic");

        /// <summary>
        /// The document keeps its own copy of the material it is given.
        /// </summary>
        public MaterialAsset ActiveMaterial
        {
            get { return m_material; }
            set { m_material = new HostMaterialAsset(value.DisplayName); }
        }

        protected override void WriteListing(TextWriter writer)
        {
            writer.WriteLine("Material \"" + m_material.DisplayName + "\"");
            PartFeatures features = ComponentDefinition.Features;
            for (int number = 1; number <= features.Count; number++)
            {
                PartFeature feature = features[number];
                writer.WriteLine("Feature " + number + ": " + feature);
                for (int i = 1; i <= feature.SurfaceBodies.Count; i++)
                    writer.WriteLine("  Body " + i + ": " + feature.SurfaceBodies[i]);
            }
        }
    }

    public class HostAssemblyDocument : HostDocument, AssemblyDocument
    {
        internal HostAssemblyDocument(HostApplication application, string displayName) : base(application, displayName)
        {
            ComponentDefinition = new HostAssemblyComponentDefinition(this);
        }

        public AssemblyComponentDefinition ComponentDefinition { get; private set; }

        internal HostApplication Application
        {
            get { return m_application; }
        }

        /// <summary>
        /// Empty body in this stub, whereas Inventor recomputes the assembly.
        /// </summary>
        public void Update()
        {
        }

        protected override void WriteListing(TextWriter writer)
        {
            RepresentationsManager manager = ComponentDefinition.RepresentationsManager;
            int number = 1;
            foreach (HostComponentOccurrence occurrence in ComponentDefinition.Occurrences)
                writer.WriteLine("Occurrence " + number++ + ": " + occurrence);
            foreach (HostLevelOfDetailRepresentation lod in manager.LevelOfDetailRepresentations)
                writer.WriteLine("Level of detail " + lod.Describe(manager.ActiveLevelOfDetail, ComponentDefinition.Occurrences));
            foreach (HostDesignViewRepresentation view in manager.DesignViewRepresentations)
                writer.WriteLine("Design view " + view.Describe(manager.ActiveDesignView, ComponentDefinition.Occurrences));
        }
    }

    public interface PropertySets : IEnumerable
    {
    }

    public class HostPropertySets : HostList<PropertySet>, PropertySets
    {
    }

    public interface PropertySet
    {
        string Name { get; }
        void Add(object PropValue, string Name);
    }

    /// <summary>
    /// Named values; adding a name again replaces its value.
    /// </summary>
    public class HostPropertySet : PropertySet
    {
        public HostPropertySet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// Adding a name that is already in the set replaces its value in this stub, whereas
        /// Inventor's PropertySet.Add fails for such a name.
        /// </summary>
        public void Add(object PropValue, string Name)
        {
            Values[Name] = PropValue;
        }
    }

    public class AssetLibrary
    {
        public MaterialAssets MaterialAssets { get; } = new MaterialAssets();
    }

    public class MaterialAssets : HostList<MaterialAsset>
    {
    }

    public interface MaterialAsset
    {
        string DisplayName { get; set; }
    }

    public class HostMaterialAsset : MaterialAsset
    {
        public HostMaterialAsset(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; set; }
    }

    public interface RenderStyles
    {
        int Count { get; }
        RenderStyle this[int Index] { get; }
        RenderStyle Add(string Name);
    }

    public class HostRenderStyles : HostList<RenderStyle>, RenderStyles
    {
        public RenderStyle Add(string Name)
        {
            RenderStyle style = new HostRenderStyle(Name);
            Items.Add(style);
            return style;
        }
    }

    public interface RenderStyle
    {
        string Name { get; }
        void SetDiffuseColor(byte Red, byte Green, byte Blue);
    }

    public class HostRenderStyle : RenderStyle
    {
        public HostRenderStyle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public byte Red { get; private set; }
        public byte Green { get; private set; }
        public byte Blue { get; private set; }

        public void SetDiffuseColor(byte Red, byte Green, byte Blue)
        {
            this.Red = Red;
            this.Green = Green;
            this.Blue = Blue;
        }

        public override string ToString()
        {
            return "\"" + Name + "\" (" + Red + ", " + Green + ", " + Blue + ")";
        }
    }

    public interface AssemblyComponentDefinition
    {
        ComponentOccurrences Occurrences { get; }
        RepresentationsManager RepresentationsManager { get; }
    }

    public class HostAssemblyComponentDefinition : AssemblyComponentDefinition
    {
        internal HostAssemblyComponentDefinition(HostAssemblyDocument document)
        {
            RepresentationsManager = new RepresentationsManager(document);
            Occurrences = new HostComponentOccurrences(document.Application, RepresentationsManager);
        }

        public ComponentOccurrences Occurrences { get; private set; }
        public RepresentationsManager RepresentationsManager { get; private set; }
    }

    public interface ComponentOccurrences : IEnumerable
    {
        ComponentOccurrence Add(string FullDocumentName, Matrix Position);
    }

    /// <summary>
    /// Places a file; the document is the one saved to that file, or else a new empty part named after it.
    /// </summary>
    public class HostComponentOccurrences : HostList<ComponentOccurrence>, ComponentOccurrences
    {
        private readonly HostApplication m_application;
        private readonly RepresentationsManager m_manager;

        internal HostComponentOccurrences(HostApplication application, RepresentationsManager manager)
        {
            m_application = application;
            m_manager = manager;
        }

        /// <summary>
        /// Inventor opens the named file from disk; this stub only reuses a document saved earlier
        /// in the same run, or else makes an empty part for any file name without checking that the
        /// file exists.
        /// </summary>
        public ComponentOccurrence Add(string FullDocumentName, Matrix Position)
        {
            HostDocument document = m_application.Documents.Find(FullDocumentName);
            if (document == null)
            {
                string fullName = Documents.FullName(FullDocumentName);
                document = new HostPartDocument(m_application, System.IO.Path.GetFileNameWithoutExtension(fullName)) { FullFileName = fullName };
                m_application.Documents.Saved[fullName] = document;
            }
            ComponentOccurrence occurrence = new HostComponentOccurrence(document, Position, m_manager);
            Items.Add(occurrence);
            return occurrence;
        }
    }

    public interface ComponentOccurrence
    {
        ComponentDefinition Definition { get; }
        bool Visible { get; set; }
        void Suppress(bool SkipDocumentSave);
    }

    public class ComponentDefinition
    {
        internal ComponentDefinition(object document)
        {
            Document = document;
        }

        public object Document { get; private set; }
    }

    /// <summary>
    /// Visibility is kept per design view and suppression per level of detail, as the active ones
    /// are when they are set.
    /// </summary>
    public class HostComponentOccurrence : ComponentOccurrence
    {
        private readonly RepresentationsManager m_manager;
        internal readonly HashSet<object> HiddenIn = new HashSet<object>();
        internal readonly HashSet<object> SuppressedIn = new HashSet<object>();

        internal HostComponentOccurrence(HostDocument document, Matrix position, RepresentationsManager manager)
        {
            Definition = new ComponentDefinition(document);
            Position = position;
            m_manager = manager;
        }

        public ComponentDefinition Definition { get; private set; }
        public Matrix Position { get; private set; }

        public bool Visible
        {
            get { return !HiddenIn.Contains(m_manager.ActiveDesignView); }
            set
            {
                if (value)
                    HiddenIn.Remove(m_manager.ActiveDesignView);
                else
                    HiddenIn.Add(m_manager.ActiveDesignView);
            }
        }

        public bool Suppressed
        {
            get { return SuppressedIn.Contains(m_manager.ActiveLevelOfDetail); }
        }

        public void Suppress(bool SkipDocumentSave)
        {
            // SkipDocumentSave is ignored in this stub.
            SuppressedIn.Add(m_manager.ActiveLevelOfDetail);
        }

        public override string ToString()
        {
            HostDocument document = (HostDocument)Definition.Document;
            return "\"" + document.DisplayName + "\" from " + document.FullFileName + ", " + Position
                + (Visible ? "" : ", hidden") + (Suppressed ? ", suppressed" : "");
        }
    }

    /// <summary>
    /// Starts with a master level of detail and a master design view, both active.
    /// </summary>
    public class RepresentationsManager
    {
        internal RepresentationsManager(HostAssemblyDocument document)
        {
            HostLevelOfDetailRepresentations lods = new HostLevelOfDetailRepresentations(document, this);
            HostDesignViewRepresentations views = new HostDesignViewRepresentations(this);
            LevelOfDetailRepresentations = lods;
            DesignViewRepresentations = views;
            ActiveLevelOfDetail = lods.Create("Master", LevelOfDetailEnum.kMasterLevelOfDetailRepresentation);
            ActiveDesignView = views.Create("Master", DesignViewTypeEnum.kMasterDesignViewType);
        }

        public LevelOfDetailRepresentations LevelOfDetailRepresentations { get; private set; }
        public DesignViewRepresentations DesignViewRepresentations { get; private set; }
        public LevelOfDetailRepresentation ActiveLevelOfDetail { get; internal set; }
        public DesignViewRepresentation ActiveDesignView { get; internal set; }
    }

    public interface LevelOfDetailRepresentations : IEnumerable
    {
        LevelOfDetailRepresentation Add(string Name);
    }

    public class HostLevelOfDetailRepresentations : HostList<LevelOfDetailRepresentation>, LevelOfDetailRepresentations
    {
        private readonly HostAssemblyDocument m_document;
        private readonly RepresentationsManager m_manager;

        internal HostLevelOfDetailRepresentations(HostAssemblyDocument document, RepresentationsManager manager)
        {
            m_document = document;
            m_manager = manager;
        }

        public LevelOfDetailRepresentation Add(string Name)
        {
            return Create(Name, LevelOfDetailEnum.kCustomLevelOfDetailRepresentation);
        }

        internal LevelOfDetailRepresentation Create(string name, LevelOfDetailEnum kind)
        {
            LevelOfDetailRepresentation lod = new HostLevelOfDetailRepresentation(name, kind, m_document, m_manager);
            Items.Add(lod);
            return lod;
        }
    }

    public interface LevelOfDetailRepresentation
    {
        string Name { get; }
        LevelOfDetailEnum LevelOfDetail { get; }
        void Activate(bool SkipDocumentSave);
    }

    public class HostLevelOfDetailRepresentation : LevelOfDetailRepresentation
    {
        private readonly HostAssemblyDocument m_document;
        private readonly RepresentationsManager m_manager;

        internal HostLevelOfDetailRepresentation(string name, LevelOfDetailEnum kind, HostAssemblyDocument document, RepresentationsManager manager)
        {
            Name = name;
            LevelOfDetail = kind;
            m_document = document;
            m_manager = manager;
        }

        public string Name { get; private set; }
        public LevelOfDetailEnum LevelOfDetail { get; private set; }

        /// <summary>
        /// Makes this the active level of detail, raising the activation event before and after.
        /// </summary>
        public void Activate(bool SkipDocumentSave)
        {
            // SkipDocumentSave is ignored in this stub.
            HostRepresentationEvents events = (HostRepresentationEvents)m_document.Application.RepresentationEvents;
            events.Raise(m_document, this, EventTimingEnum.kBefore);
            m_manager.ActiveLevelOfDetail = this;
            events.Raise(m_document, this, EventTimingEnum.kAfter);
        }

        internal string Describe(object active, ComponentOccurrences occurrences)
        {
            int count = 0;
            foreach (HostComponentOccurrence occurrence in occurrences)
                if (occurrence.SuppressedIn.Contains(this))
                    count++;
            return "\"" + Name + "\" (" + LevelOfDetail + (active == this ? ", active" : "") + "): " + count + " suppressed";
        }
    }

    public interface DesignViewRepresentations : IEnumerable
    {
        DesignViewRepresentation Add(string Name, bool Private);
    }

    public class HostDesignViewRepresentations : HostList<DesignViewRepresentation>, DesignViewRepresentations
    {
        private readonly RepresentationsManager m_manager;

        internal HostDesignViewRepresentations(RepresentationsManager manager)
        {
            m_manager = manager;
        }

        public DesignViewRepresentation Add(string Name, bool Private)
        {
            // The Private argument is ignored in this stub, whereas Inventor uses it to make a
            // private design view.
            return Create(Name, DesignViewTypeEnum.kCustomDesignViewType);
        }

        internal DesignViewRepresentation Create(string name, DesignViewTypeEnum kind)
        {
            DesignViewRepresentation view = new HostDesignViewRepresentation(name, kind, m_manager);
            Items.Add(view);
            return view;
        }
    }

    public interface DesignViewRepresentation
    {
        string Name { get; }
        DesignViewTypeEnum DesignViewType { get; }
        void Activate();
    }

    public class HostDesignViewRepresentation : DesignViewRepresentation
    {
        private readonly RepresentationsManager m_manager;

        internal HostDesignViewRepresentation(string name, DesignViewTypeEnum kind, RepresentationsManager manager)
        {
            Name = name;
            DesignViewType = kind;
            m_manager = manager;
        }

        public string Name { get; private set; }
        public DesignViewTypeEnum DesignViewType { get; private set; }

        public void Activate()
        {
            m_manager.ActiveDesignView = this;
        }

        internal string Describe(object active, ComponentOccurrences occurrences)
        {
            int count = 0;
            foreach (HostComponentOccurrence occurrence in occurrences)
                if (occurrence.HiddenIn.Contains(this))
                    count++;
            return "\"" + Name + "\" (" + DesignViewType + (active == this ? ", active" : "") + "): " + count + " hidden";
        }
    }
}
