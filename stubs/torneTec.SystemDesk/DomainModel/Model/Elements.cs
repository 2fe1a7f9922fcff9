// Stand-in for the host program's entity implementations (written from the component's callers):
// plain XML-backed holders. An AUTOSAR element keeps its short name, its package, its XML tag and
// its XML content (without namespace); packages and roots keep their children in lists. An element
// of a tag without a class here has a type of its own per tag, registered with AUTOSARMapper; an
// implementation's code descriptors, required artifacts, generated artifacts and required generator
// tools are read from its XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Xml.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.StandardizationTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SystemTemplate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.Model
{
    /// <summary>The common part of all entities: identity, owner, deletion, change notification.</summary>
    public abstract class BaseElement : IBaseElement
    {
        protected BaseElement(IBaseElement owner, string typeName, string xmlTag = null)
        {
            Owner = owner;
            ElementType = new ElementType(typeName, xmlTag);
        }

        public Guid SdId { get; } = Guid.NewGuid();

        public IBaseElement Owner { get; internal set; }

        public ElementType ElementType { get; }

        public bool IsDeleted { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual IProject GetProject()
        {
            for (IBaseElement e = this; e != null; e = e.Owner)
            {
                if (e is IProject project)
                {
                    return project;
                }
            }

            return null;
        }

        public ElementCheckResult CheckIsAlive() => new ElementCheckResult(!IsDeleted);

        public virtual ElementCheckResult CheckDelete() => new ElementCheckResult(!IsDeleted);

        public void Delete()
        {
            if (IsDeleted)
            {
                return;
            }

            OnDelete();
            IsDeleted = true;
            Notify(nameof(IsDeleted));
        }

        /// <summary>Takes the entity out of its owner's lists.</summary>
        protected virtual void OnDelete()
        {
        }

        /// <summary>Raises PropertyChanged.</summary>
        protected void Notify(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>Creates a value property that notifies this entity.</summary>
        protected EntityProperty<T> Property<T>(string name, T initialValue = default(T)) => new EntityProperty<T>(name, Notify, initialValue);

        public EntityImage ActualWpfImage => new EntityImage(ElementType.Name);

        public override string ToString() => ElementType + " " + EntityNamesAccess.GetName(this);
    }

    /// <summary>Gives the display name of an entity.</summary>
    internal static class EntityNamesAccess
    {
        internal static string GetName(IBaseElement element)
        {
            ElementNameHelper.GetMessageInfos(element, out _, out string name);
            return name;
        }
    }

    /// <summary>An entity that can be assigned to AUTOSAR project files.</summary>
    public abstract class SplittableElement : BaseElement, ISplittable
    {
        protected SplittableElement(IBaseElement owner, string typeName, string xmlTag = null) : base(owner, typeName, xmlTag)
        {
            ReadableSplitKey = Property<string>(nameof(ReadableSplitKey));
        }

        /// <summary>The project files the entity is assigned to (empty: those of its split carrier).</summary>
        public EntityList<IAutosarProjectFile> AssignedAutosarProjectFiles { get; } = new EntityList<IAutosarProjectFile>("AutosarProjectFileRefs");

        public virtual bool IsSplitable => true;

        public ISplitCarrier OwnerSplitCarrier
        {
            get
            {
                for (IBaseElement e = Owner; e != null; e = e.Owner)
                {
                    if (e is ISplitCarrier carrier)
                    {
                        return carrier;
                    }
                }

                return null;
            }
        }

        public EntityProperty<string> ReadableSplitKey { get; }

        public IEnumerable<IAutosarProjectFile> GetAutosarProjectFileRefs()
        {
            if (AssignedAutosarProjectFiles.Count > 0)
            {
                return AssignedAutosarProjectFiles.ToList();
            }

            IAutosarProjectFile inherited = (OwnerSplitCarrier as SplitCarrierElement)?.ActiveSplitCarrierRef.Value;
            return inherited != null ? new[] { inherited } : OwnerSplitCarrier?.GetAutosarProjectFileRefs() ?? Enumerable.Empty<IAutosarProjectFile>();
        }

        public bool BelongsToAutosarProjectFile(IAutosarProjectFile autosarProjectFile) => GetAutosarProjectFileRefs().Contains(autosarProjectFile);

        public ElementCheckResult CanMoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target) =>
            new ElementCheckResult(IsSplitable && target != null && source != target && BelongsToAutosarProjectFile(source));

        public void MoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target)
        {
            if (!CanMoveToAutosarProjectFile(source, target))
            {
                return;
            }

            List<IAutosarProjectFile> files = GetAutosarProjectFileRefs().Where(f => f != source).ToList();
            if (!files.Contains(target))
            {
                files.Add(target);
            }

            Assign(files);
        }

        public ElementCheckResult CanMoveToThisAutosarProjectFileOnly(IAutosarProjectFile target) =>
            new ElementCheckResult(IsSplitable && target != null && GetAutosarProjectFileRefs().Any(f => f != target));

        public void MoveToThisAutosarProjectFileOnly(IAutosarProjectFile target)
        {
            if (CanMoveToThisAutosarProjectFileOnly(target))
            {
                Assign(new[] { target });
            }
        }

        /// <summary>Assigns the entity to exactly these files.</summary>
        public void Assign(IEnumerable<IAutosarProjectFile> files)
        {
            List<IAutosarProjectFile> old = AssignedAutosarProjectFiles.ToList();
            AssignedAutosarProjectFiles.Clear();
            foreach (IAutosarProjectFile file in files.Distinct())
            {
                AssignedAutosarProjectFiles.Add(file);
            }

            foreach (AutosarProjectFile file in old.Concat(AssignedAutosarProjectFiles).Distinct().OfType<AutosarProjectFile>())
            {
                file.OnAssignmentChanged(this);
            }
        }
    }

    /// <summary>An entity whose content can be split over AUTOSAR project files.</summary>
    public abstract class SplitCarrierElement : SplittableElement, ISplitCarrier
    {
        protected SplitCarrierElement(IBaseElement owner, string typeName, string xmlTag = null) : base(owner, typeName, xmlTag)
        {
            ActiveSplitCarrierRef = Property<IAutosarProjectFile>(nameof(ActiveSplitCarrierRef));
            MainSplitCarrierRef = Property<IAutosarProjectFile>(nameof(MainSplitCarrierRef));
            UniqueAutosarProjectFileAssignment = Property(nameof(UniqueAutosarProjectFileAssignment), true);
        }

        public EntityProperty<IAutosarProjectFile> ActiveSplitCarrierRef { get; }

        public EntityProperty<IAutosarProjectFile> MainSplitCarrierRef { get; }

        public EntityProperty<bool> UniqueAutosarProjectFileAssignment { get; }

        public bool HasUniqueAutosarProjectFile() => GetAutosarProjectFileRefs().Take(2).Count() == 1;

        public ElementCheckResult CanAddSplitToAutosarProjectFile(IAutosarProjectFile target) =>
            new ElementCheckResult(IsSplitable && target != null && !BelongsToAutosarProjectFile(target));

        public void AddSplitToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (CanAddSplitToAutosarProjectFile(target))
            {
                Assign(GetAutosarProjectFileRefs().Concat(new[] { target }));
                UniqueAutosarProjectFileAssignment.Set(HasUniqueAutosarProjectFile());
            }
        }

        public virtual IEnumerable<IARSplittableDescriptor> GetSplittableReferenceDescriptors() => Enumerable.Empty<IARSplittableDescriptor>();

        public abstract IEnumerable<ISplittable> GetSplittables();
    }

    /// <summary>Path and root lookups of AUTOSAR objects.</summary>
    internal static class ArPaths
    {
        internal static IAutosar RootOf(IBaseElement element)
        {
            for (IBaseElement e = element?.Owner; e != null; e = e.Owner)
            {
                if (e is IAutosar autosar)
                {
                    return autosar;
                }
            }

            return null;
        }

        internal static string PathOf(IReferrable referrable)
        {
            string parent = referrable.OwningPackage?.AUTOSARPathName ?? string.Empty;
            return parent + "/" + referrable.ShortName.Value;
        }

        /// <summary>The element without namespaces (the model keeps AUTOSAR XML by local names).</summary>
        internal static XElement StripNamespaces(XElement element) =>
            new XElement(element.Name.LocalName,
                element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value)),
                element.Nodes().Select(n => n is XElement e ? (XNode)StripNamespaces(e) : n is XText t ? new XText(t.Value) : null).Where(n => n != null));

        internal static string ShortNameOf(XElement element) => element.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-NAME")?.Value.Trim();

        /// <summary>
        /// Writes the attributes and child nodes of the kept (namespace-free) XML, its elements in the namespace
        /// in scope of the writer (the AUTOSAR namespace of the document being written).
        /// </summary>
        internal static void WriteContent(XmlWriter writer, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                writer.WriteAttributeString(attribute.Name.LocalName, attribute.Value);
            }

            foreach (XNode node in element.Nodes())
            {
                if (node is XElement child)
                {
                    writer.WriteStartElement(child.Name.LocalName);
                    WriteContent(writer, child);
                    writer.WriteEndElement();
                }
                else
                {
                    node.WriteTo(writer);
                }
            }
        }
    }

    /// <summary>An AUTOSAR element of a package: its XML tag and its XML content.</summary>
    public class ArElement : SplittableElement, IPackageableElement
    {
        public ArElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null)
            : base(owningPackage, xmlTag, xmlTag)
        {
            XmlTag = xmlTag;
            ShortName = Property(nameof(ShortName), shortName);
            Xml = xml ?? new XElement(xmlTag, new XElement("SHORT-NAME", shortName));
            ShortName.PropertyChanged += (s, e) => ReadableSplitKey.Set(ShortName.Value);
            ReadableSplitKey.Set(shortName);
        }

        /// <summary>Creates the element of the type that fits the XML tag.</summary>
        public static ArElement Create(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null)
        {
            switch (xmlTag)
            {
                case "SWC-IMPLEMENTATION":
                    return new SwcImplementationElement(owningPackage, xmlTag, shortName, xml);
                case "BSW-IMPLEMENTATION":
                    return new ImplementationElement(owningPackage, xmlTag, shortName, xml);
                case "ECUC-MODULE-CONFIGURATION-VALUES":
                    return new EcucModuleConfigurationValuesElement(owningPackage, xmlTag, shortName, xml);
                case "ECUC-MODULE-DEF":
                    return new EcucModuleDefElement(owningPackage, xmlTag, shortName, xml);
                case "ECUC-VALUE-COLLECTION":
                    return new EcucValueCollectionElement(owningPackage, xmlTag, shortName, xml);
                case "SYSTEM":
                    return new SystemElement(owningPackage, xmlTag, shortName, xml);
                case "COMPOSITION-SW-COMPONENT-TYPE":
                    return new CompositionSwComponentTypeElement(owningPackage, xmlTag, shortName, xml);
                default:
                    return (ArElement)Activator.CreateInstance(ArElementTypes.For(xmlTag), owningPackage, xmlTag, shortName, xml);
            }
        }

        /// <summary>The element's AUTOSAR XML tag.</summary>
        public string XmlTag { get; }

        /// <summary>The element's XML (namespace-free), including its SHORT-NAME.</summary>
        public XElement Xml
        {
            get => keptXml;
            set
            {
                keptXml = value;
                OnXmlChanged();
            }
        }

        private XElement keptXml;

        /// <summary>Reads what the element takes from its XML (called when the XML is set).</summary>
        protected virtual void OnXmlChanged()
        {
        }

        public EntityProperty<string> ShortName { get; }

        public string AUTOSARPathName => ArPaths.PathOf(this);

        public string SplitKeyPathName => AUTOSARPathName;

        public IARPackage OwningPackage => Owner as IARPackage;

        public IAutosar RootAutosar => ArPaths.RootOf(this);

        public string SplitKey() => ShortName.Value;

        public void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null)
        {
            XElement xml = new XElement(Xml);
            XElement shortName = xml.Elements("SHORT-NAME").FirstOrDefault();
            if (shortName != null)
            {
                shortName.Value = ShortName.Value ?? string.Empty;
            }

            ArPaths.WriteContent(writer, xml);
        }

        protected override void OnDelete() => OwningPackage?.Elements.Remove(this);
    }

    /// <summary>
    /// The types of elements whose XML tag has no class of its own here: one type per tag, derived from
    /// <see cref="ArElement"/> and registered with <see cref="AUTOSARMapper"/>, so that the tag is found from the type.
    /// </summary>
    internal static class ArElementTypes
    {
        private static readonly Type[] ConstructorParameters = { typeof(IARPackage), typeof(string), typeof(string), typeof(XElement) };
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
        private static ModuleBuilder module;

        /// <summary>The type of elements with this XML tag, made and registered on first use.</summary>
        internal static Type For(string xmlTag)
        {
            lock (Types)
            {
                if (!Types.TryGetValue(xmlTag, out Type type))
                {
                    module = module ?? AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("torneTec.SystemDesk.ArElementTypes"), AssemblyBuilderAccess.Run)
                        .DefineDynamicModule("ArElementTypes");
                    string name = string.Concat(xmlTag.Split('-').Select(w => w.Substring(0, 1) + w.Substring(1).ToLowerInvariant())) + "Element";
                    TypeBuilder builder = module.DefineType(typeof(ArElement).Namespace + "." + name, TypeAttributes.Public | TypeAttributes.Class, typeof(ArElement));
                    ILGenerator il = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, ConstructorParameters).GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Ldarg_2);
                    il.Emit(OpCodes.Ldarg_3);
                    il.Emit(OpCodes.Ldarg_S, (byte)4);
                    il.Emit(OpCodes.Call, typeof(ArElement).GetConstructor(ConstructorParameters));
                    il.Emit(OpCodes.Ret);
                    type = builder.CreateType();
                    AUTOSARMapper.Register(xmlTag, type);
                    Types.Add(xmlTag, type);
                }

                return type;
            }
        }
    }

    /// <summary>An identifiable part of an implementation (a code descriptor, a dependency on an artifact), kept as its XML.</summary>
    public abstract class ImplementationPart : BaseElement, IIdentifiable
    {
        private readonly XElement xml;

        protected ImplementationPart(ImplementationElement implementation, string typeName, XElement xml) : base(implementation, typeName, xml.Name.LocalName)
        {
            this.xml = xml;
            ShortName = Property(nameof(ShortName), ArPaths.ShortNameOf(xml));
        }

        public EntityProperty<string> ShortName { get; }

        public string AUTOSARPathName => ((IReferrable)Owner).AUTOSARPathName + "/" + ShortName.Value;

        public string SplitKeyPathName => AUTOSARPathName;

        public IARPackage OwningPackage => ((IReferrable)Owner).OwningPackage;

        public IAutosar RootAutosar => ArPaths.RootOf(this);

        public string SplitKey() => ShortName.Value;

        public void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null) =>
            ArPaths.WriteContent(writer, xml);
    }

    /// <summary>A CODE of an implementation's CODE-DESCRIPTORS, read from the implementation's XML.</summary>
    public class CodeDescriptor : ImplementationPart, ICode
    {
        public CodeDescriptor(ImplementationElement implementation, XElement xml) : base(implementation, "Code", xml)
        {
            foreach (XElement engineeringObject in xml.Elements("ARTIFACT-DESCRIPTORS").Elements("AUTOSAR-ENGINEERING-OBJECT"))
            {
                ArtifactDescriptors.Add(new AutosarEngineeringObject(this, engineeringObject));
            }
        }

        public EntityList<IAutosarEngineeringObject> ArtifactDescriptors { get; } = new EntityList<IAutosarEngineeringObject>(nameof(ArtifactDescriptors));
    }

    /// <summary>A DEPENDENCY-ON-ARTIFACT of an implementation, read from the implementation's XML, with its ARTIFACT-DESCRIPTOR.</summary>
    public class DependencyOnArtifact : ImplementationPart, IDependencyOnArtifact
    {
        public DependencyOnArtifact(ImplementationElement implementation, XElement xml) : base(implementation, "DependencyOnArtifact", xml)
        {
            XElement descriptor = xml.Element("ARTIFACT-DESCRIPTOR");
            ArtifactDescriptor = Property<IAutosarEngineeringObject>(nameof(ArtifactDescriptor), descriptor != null ? new AutosarEngineeringObject(this, descriptor) : null);
        }

        public EntityProperty<IAutosarEngineeringObject> ArtifactDescriptor { get; }
    }

    /// <summary>An AUTOSAR-ENGINEERING-OBJECT read from its XML; the URIs of its files are the model's (a catalog fills them).</summary>
    public class AutosarEngineeringObject : BaseElement, IAutosarEngineeringObject
    {
        private readonly XElement xml;

        public AutosarEngineeringObject(IBaseElement owner, XElement xml) : base(owner, "AutosarEngineeringObject", "AUTOSAR-ENGINEERING-OBJECT")
        {
            this.xml = xml;
            ShortLabel = Property(nameof(ShortLabel), xml.Element("SHORT-LABEL")?.Value.Trim());
            Category = Property(nameof(Category), xml.Element("CATEGORY")?.Value.Trim());
            Domain = Property(nameof(Domain), xml.Element("DOMAIN")?.Value.Trim());
            foreach (XElement label in xml.Elements("REVISION-LABELS").Elements("REVISION-LABEL"))
            {
                RevisionLabels.Add(label.Value.Trim());
            }
        }

        public EntityProperty<string> ShortLabel { get; }

        public EntityProperty<string> Category { get; }

        public EntityProperty<string> Domain { get; }

        public EntityList<string> EngineeringObjectFileUris { get; } = new EntityList<string>(nameof(EngineeringObjectFileUris));

        public EntityList<string> RevisionLabels { get; } = new EntityList<string>(nameof(RevisionLabels));

        public string GetRevisionLabel() => RevisionLabels.FirstOrDefault();

        public void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null) =>
            ArPaths.WriteContent(writer, xml);
    }

    /// <summary>An implementation (BSW-IMPLEMENTATION and the base of SWC-IMPLEMENTATION).</summary>
    public class ImplementationElement : ArElement, IImplementation
    {
        public ImplementationElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
        }

        public EntityList<ICode> CodeDescriptors { get; } = new EntityList<ICode>(nameof(CodeDescriptors));

        /// <summary>
        /// The code descriptors are those of the CODE-DESCRIPTORS in the element's XML; the required artifacts, generated
        /// artifacts and required generator tools are the DEPENDENCY-ON-ARTIFACTs of its REQUIRED-ARTIFACTS,
        /// GENERATED-ARTIFACTS and REQUIRED-GENERATOR-TOOLS.
        /// </summary>
        protected override void OnXmlChanged()
        {
            CodeDescriptors.Clear();
            foreach (XElement code in Xml.Elements("CODE-DESCRIPTORS").Elements("CODE"))
            {
                CodeDescriptors.Add(new CodeDescriptor(this, code));
            }

            ReadDependencies(RequiredArtifacts, "REQUIRED-ARTIFACTS");
            ReadDependencies(GeneratedArtifacts, "GENERATED-ARTIFACTS");
            ReadDependencies(RequiredGeneratorTools, "REQUIRED-GENERATOR-TOOLS");
        }

        private void ReadDependencies(EntityList<IDependencyOnArtifact> dependencies, string listName)
        {
            dependencies.Clear();
            foreach (XElement dependency in Xml.Elements(listName).Elements("DEPENDENCY-ON-ARTIFACT"))
            {
                dependencies.Add(new DependencyOnArtifact(this, dependency));
            }
        }

        public EntityList<IDependencyOnArtifact> RequiredArtifacts { get; } = new EntityList<IDependencyOnArtifact>(nameof(RequiredArtifacts));

        public EntityList<IDependencyOnArtifact> GeneratedArtifacts { get; } = new EntityList<IDependencyOnArtifact>(nameof(GeneratedArtifacts));

        public EntityList<IDependencyOnArtifact> RequiredGeneratorTools { get; } = new EntityList<IDependencyOnArtifact>(nameof(RequiredGeneratorTools));
    }

    /// <summary>A SWC-IMPLEMENTATION.</summary>
    public class SwcImplementationElement : ImplementationElement, ISwcImplementation
    {
        public SwcImplementationElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
        }
    }

    /// <summary>An ECUC-MODULE-CONFIGURATION-VALUES.</summary>
    public class EcucModuleConfigurationValuesElement : ArElement, IEcucModuleConfigurationValues
    {
        public EcucModuleConfigurationValuesElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
            DefinitionRef = Property<IEcucModuleDef>(nameof(DefinitionRef));
            DefinitionFilename = Property<string>(nameof(DefinitionFilename));
            WorkingDirectory = Property<string>(nameof(WorkingDirectory));
        }

        public EntityProperty<IEcucModuleDef> DefinitionRef { get; }

        public EntityProperty<string> DefinitionFilename { get; }

        public EntityProperty<string> WorkingDirectory { get; }

        public string DefinitionReference() =>
            DefinitionRef.Value?.AUTOSARPathName ?? Xml.Elements("DEFINITION-REF").FirstOrDefault()?.Value.Trim();

        public void ResolveWorkingDirectory()
        {
            if (WorkingDirectory.Value != null)
            {
                WorkingDirectory.Set(Environment.ExpandEnvironmentVariables(WorkingDirectory.Value));
            }
        }

        public void SetDefaultWorkingDirectory() => WorkingDirectory.Set(".");
    }

    /// <summary>An ECUC-MODULE-DEF.</summary>
    public class EcucModuleDefElement : ArElement, IEcucModuleDef
    {
        public EcucModuleDefElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
        }
    }

    /// <summary>An ECUC-VALUE-COLLECTION.</summary>
    public class EcucValueCollectionElement : ArElement, IEcucValueCollection
    {
        public EcucValueCollectionElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
            EcucValues = new EntityList<IEcucModuleConfigurationValuesRefConditional>(nameof(EcucValues), () => new EcucModuleConfigurationValuesRefConditional(this));
        }

        public EntityList<IEcucModuleConfigurationValuesRefConditional> EcucValues { get; }
    }

    /// <summary>One ECUC-MODULE-CONFIGURATION-VALUES-REF-CONDITIONAL.</summary>
    public class EcucModuleConfigurationValuesRefConditional : BaseElement, IEcucModuleConfigurationValuesRefConditional
    {
        public EcucModuleConfigurationValuesRefConditional(IBaseElement owner) : base(owner, "ECUC-MODULE-CONFIGURATION-VALUES-REF-CONDITIONAL")
        {
            EcucModuleConfigurationValuesRef = Property<IEcucModuleConfigurationValues>(nameof(EcucModuleConfigurationValuesRef));
        }

        public EntityProperty<IEcucModuleConfigurationValues> EcucModuleConfigurationValuesRef { get; }

        public void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null)
        {
            if (EcucModuleConfigurationValuesRef.Value != null)
            {
                writer.WriteStartElement("ECUC-MODULE-CONFIGURATION-VALUES-REF");
                writer.WriteAttributeString("DEST", "ECUC-MODULE-CONFIGURATION-VALUES");
                writer.WriteString(EcucModuleConfigurationValuesRef.Value.AUTOSARPathName);
                writer.WriteEndElement();
            }
        }
    }

    /// <summary>A SYSTEM.</summary>
    public class SystemElement : ArElement, ISystem
    {
        public SystemElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
        }

        /// <summary>The root composition, if it is in the model.</summary>
        public ICompositionSwComponentType RootSoftwareComposition { get; set; }

        public ICompositionSwComponentType GetRootSoftwareCompositionTref() => RootSoftwareComposition;
    }

    /// <summary>A COMPOSITION-SW-COMPONENT-TYPE.</summary>
    public class CompositionSwComponentTypeElement : ArElement, ICompositionSwComponentType
    {
        public CompositionSwComponentTypeElement(IARPackage owningPackage, string xmlTag, string shortName, XElement xml = null) : base(owningPackage, xmlTag, shortName, xml)
        {
            ActiveSplitCarrierRef = Property<IAutosarProjectFile>(nameof(ActiveSplitCarrierRef));
            MainSplitCarrierRef = Property<IAutosarProjectFile>(nameof(MainSplitCarrierRef));
            UniqueAutosarProjectFileAssignment = Property(nameof(UniqueAutosarProjectFileAssignment), true);
        }

        public EntityList<ISwComponentPrototype> Components { get; } = new EntityList<ISwComponentPrototype>(nameof(Components));

        public EntityList<CustomStringAttribute> CustomStringAttributes { get; } = new EntityList<CustomStringAttribute>(nameof(CustomStringAttributes));

        public EntityList<IGraphicalCompositionDiagram> CompositionDiagrams { get; } = new EntityList<IGraphicalCompositionDiagram>(nameof(CompositionDiagrams));

        public EntityList<IGraphicalCompositionDiagram> ServiceConnectionDiagrams { get; } = new EntityList<IGraphicalCompositionDiagram>(nameof(ServiceConnectionDiagrams));

        public EntityProperty<IAutosarProjectFile> ActiveSplitCarrierRef { get; }

        public EntityProperty<IAutosarProjectFile> MainSplitCarrierRef { get; }

        public EntityProperty<bool> UniqueAutosarProjectFileAssignment { get; }

        public bool HasUniqueAutosarProjectFile() => GetAutosarProjectFileRefs().Take(2).Count() == 1;

        public ElementCheckResult CanAddSplitToAutosarProjectFile(IAutosarProjectFile target) => new ElementCheckResult(target != null && !BelongsToAutosarProjectFile(target));

        public void AddSplitToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (CanAddSplitToAutosarProjectFile(target))
            {
                Assign(GetAutosarProjectFileRefs().Concat(new[] { target }));
            }
        }

        public IEnumerable<IARSplittableDescriptor> GetSplittableReferenceDescriptors() => Enumerable.Empty<IARSplittableDescriptor>();

        public IEnumerable<ISplittable> GetSplittables() => Components.OfType<ISplittable>();
    }

    /// <summary>An AR-PACKAGE.</summary>
    public class ArPackage : SplitCarrierElement, IARPackage
    {
        public ArPackage(IBaseElement owner, string shortName) : base(owner, "ARPackage", "AR-PACKAGE")
        {
            ShortName = Property(nameof(ShortName), shortName);
            VariationPoint = Property<IARObject>(nameof(VariationPoint));
            ReadableSplitKey.Set(shortName);
            ShortName.PropertyChanged += (s, e) => ReadableSplitKey.Set(ShortName.Value);
        }

        public EntityProperty<string> ShortName { get; }

        public EntityList<IPackageableElement> Elements { get; } = new EntityList<IPackageableElement>(nameof(Elements), descriptor: ARPackageStatic.Elements);

        public EntityList<IARPackage> ArPackages { get; } = new EntityList<IARPackage>(nameof(ArPackages), descriptor: ARPackageStatic.ArPackages);

        public EntityList<IBlueprintPolicy> BlueprintPolicys { get; } = new EntityList<IBlueprintPolicy>(nameof(BlueprintPolicys));

        public EntityList<IARObject> ReferenceBases { get; } = new EntityList<IARObject>(nameof(ReferenceBases));

        public EntityProperty<IARObject> VariationPoint { get; }

        public string AUTOSARPathName => ArPaths.PathOf(this);

        public string SplitKeyPathName => AUTOSARPathName;

        public IARPackage OwningPackage => Owner as IARPackage;

        public IAutosar RootAutosar => ArPaths.RootOf(this);

        public string SplitKey() => ShortName.Value;

        /// <summary>The sub-package with the short name, created if missing.</summary>
        public ArPackage GetOrAddPackage(string shortName)
        {
            ArPackage package = ArPackages.OfType<ArPackage>().FirstOrDefault(p => p.ShortName.Value == shortName);
            if (package == null)
            {
                package = new ArPackage(this, shortName);
                ArPackages.Add(package);
            }

            return package;
        }

        public void BaseWriteToXml(XmlWriter writer)
        {
            writer.WriteElementString("SHORT-NAME", ShortName.Value);
        }

        public void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null)
        {
            BaseWriteToXml(writer);
            if (!writeChildren)
            {
                return;
            }

            List<IPackageableElement> elements = Elements.Where(e => (skippedObjects == null || !skippedObjects.Contains(e)) && (filter == null || filter(e))).ToList();
            if (elements.Count > 0)
            {
                writer.WriteStartElement("ELEMENTS");
                foreach (IPackageableElement element in elements)
                {
                    writer.WriteStartElement((element as ArElement)?.XmlTag ?? AUTOSARMapper.Dest(element.GetType()));
                    element.WriteToXml(writer, skippedObjects, true, filter);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            List<IARPackage> packages = ArPackages.Where(p => (skippedObjects == null || !skippedObjects.Contains(p)) && (filter == null || filter(p))).ToList();
            if (packages.Count > 0)
            {
                writer.WriteStartElement("AR-PACKAGES");
                foreach (IARPackage package in packages)
                {
                    writer.WriteStartElement("AR-PACKAGE");
                    package.WriteToXml(writer, skippedObjects, true, filter);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        public override IEnumerable<ISplittable> GetSplittables() => Elements.Cast<ISplittable>().Concat(ArPackages);

        protected override void OnDelete()
        {
            if (Owner is IARPackage parent)
            {
                parent.ArPackages.Remove(this);
            }
            else if (Owner is IAutosar root)
            {
                root.ArPackages.Remove(this);
            }
        }
    }
}
