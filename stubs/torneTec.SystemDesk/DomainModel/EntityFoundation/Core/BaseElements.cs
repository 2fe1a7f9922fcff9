// Stand-in for the host program's entity foundation core: base element, splitting of elements over AUTOSAR project files (written from the component's callers).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Every entity of the host's model.</summary>
    public interface IBaseElement : INotifyPropertyChanged
    {
        /// <summary>The entity's identity.</summary>
        Guid SdId { get; }

        /// <summary>The entity that owns this one (null for a project).</summary>
        IBaseElement Owner { get; }

        /// <summary>The entity's type, for display.</summary>
        ElementType ElementType { get; }

        /// <summary>Whether the entity has been deleted.</summary>
        bool IsDeleted { get; }

        /// <summary>The project the entity belongs to.</summary>
        IProject GetProject();

        /// <summary>Whether the entity still lives in its project.</summary>
        ElementCheckResult CheckIsAlive();

        /// <summary>Whether the entity may be deleted.</summary>
        ElementCheckResult CheckDelete();

        /// <summary>Deletes the entity.</summary>
        void Delete();
    }

    /// <summary>An entity with an icon.</summary>
    public interface IContainsIcons
    {
        /// <summary>The entity's current icon.</summary>
        EntityImage ActualWpfImage { get; }
    }

    /// <summary>An open dialog (a sandbox transaction) on a project: changes are kept only if committed.</summary>
    public interface IDialogContainer : IDisposable
    {
        /// <summary>Whether the changes are kept when the container is disposed.</summary>
        bool CommitDialog { get; set; }
    }

    /// <summary>One custom sort entry of a view.</summary>
    public interface ICustomSortingElement
    {
        /// <summary>The sorted child.</summary>
        Guid ChildElement { get; }
    }

    /// <summary>The views that keep a custom sort order.</summary>
    public enum CustomSortingElementViewIdEnum
    {
        ARView,
    }

    /// <summary>An entity that can be assigned to one or more AUTOSAR project files.</summary>
    public interface ISplittable : IBaseElement, IContainsIcons
    {
        /// <summary>Whether the entity can be split over project files.</summary>
        bool IsSplitable { get; }

        /// <summary>The nearest split carrier above the entity.</summary>
        ISplitCarrier OwnerSplitCarrier { get; }

        /// <summary>The entity's split key, readable.</summary>
        EntityProperty<string> ReadableSplitKey { get; }

        /// <summary>The project files the entity is assigned to.</summary>
        IEnumerable<IAutosarProjectFile> GetAutosarProjectFileRefs();

        bool BelongsToAutosarProjectFile(IAutosarProjectFile autosarProjectFile);

        ElementCheckResult CanMoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target);

        void MoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target);

        ElementCheckResult CanMoveToThisAutosarProjectFileOnly(IAutosarProjectFile target);

        void MoveToThisAutosarProjectFileOnly(IAutosarProjectFile target);
    }

    /// <summary>An entity whose content can be split over several AUTOSAR project files.</summary>
    public interface ISplitCarrier : ISplittable
    {
        /// <summary>The project file that receives new content.</summary>
        EntityProperty<IAutosarProjectFile> ActiveSplitCarrierRef { get; }

        /// <summary>The project file that holds the entity itself.</summary>
        EntityProperty<IAutosarProjectFile> MainSplitCarrierRef { get; }

        /// <summary>Whether all content is in one project file (changes are notified).</summary>
        EntityProperty<bool> UniqueAutosarProjectFileAssignment { get; }

        bool HasUniqueAutosarProjectFile();

        ElementCheckResult CanAddSplitToAutosarProjectFile(IAutosarProjectFile target);

        void AddSplitToAutosarProjectFile(IAutosarProjectFile target);

        /// <summary>The split carrier's references that can be split.</summary>
        IEnumerable<IARSplittableDescriptor> GetSplittableReferenceDescriptors();

        /// <summary>The split carrier's splittable children.</summary>
        IEnumerable<ISplittable> GetSplittables();
    }

    /// <summary>One part of a split carrier in one AUTOSAR project file.</summary>
    public interface ISplit : ISplittable
    {
        /// <summary>The project file of this part.</summary>
        IAutosarProjectFile GetAutosarProjectFile();
    }

    /// <summary>A reference list of a split carrier whose references can be split.</summary>
    public interface IARSplittableDescriptor : INotifyPropertyChanged
    {
        /// <summary>The name of the reference property, for display.</summary>
        string GetGuiPropertyName { get; }

        /// <summary>The references and their project file assignments.</summary>
        EntityList<SplittableObjectReferenceState> SplittableAutosarReferences { get; }
    }

    /// <summary>One splittable reference and the project files it is assigned to.</summary>
    public class SplittableObjectReferenceState
    {
        private readonly List<IAutosarProjectFile> autosarProjectFiles;

        /// <summary>The reference's identity.</summary>
        public Guid OrId { get; }

        /// <summary>The referenced object.</summary>
        public object Target { get; }

        /// <summary>The project files the reference is assigned to.</summary>
        public IList<IAutosarProjectFile> GetAutosarProjectFileRefs() => autosarProjectFiles;
    }

    /// <summary>Identifies one splittable reference of a split carrier.</summary>
    public class SplittableAutosarReferenceId
    {
        public SplittableAutosarReferenceId(IARSplittableDescriptor descriptor, SplittableObjectReferenceState state, ISplitCarrier ownerSplitCarrier = null)
        {
            Descriptor = descriptor;
            State = state;
            OwnerSplitCarrier = ownerSplitCarrier;
        }

        public IARSplittableDescriptor Descriptor { get; }

        public SplittableObjectReferenceState State { get; }

        public ISplitCarrier OwnerSplitCarrier { get; }

        public Guid OrId => State?.OrId ?? Guid.Empty;

        public string ReadableSplitKey() => State?.Target?.ToString() ?? string.Empty;

        public IEnumerable<IAutosarProjectFile> GetAutosarProjectFileRefs() => State?.GetAutosarProjectFileRefs() ?? new List<IAutosarProjectFile>();

        public ElementCheckResult CanAddSplitToAutosarProjectFile(IAutosarProjectFile target) =>
            target != null && !GetAutosarProjectFileRefs().Contains(target) ? ElementCheckResult.Ok : ElementCheckResult.Empty;

        public void AddSplitToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (CanAddSplitToAutosarProjectFile(target))
            {
                State.GetAutosarProjectFileRefs().Add(target);
            }
        }

        public ElementCheckResult CanMoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target) =>
            target != null && source != target && GetAutosarProjectFileRefs().Contains(source) ? ElementCheckResult.Ok : ElementCheckResult.Empty;

        public void MoveToAutosarProjectFile(IAutosarProjectFile source, IAutosarProjectFile target)
        {
            if (CanMoveToAutosarProjectFile(source, target))
            {
                IList<IAutosarProjectFile> files = State.GetAutosarProjectFileRefs();
                files.Remove(source);
                if (!files.Contains(target))
                {
                    files.Add(target);
                }
            }
        }

        public ElementCheckResult CanMoveToThisAutosarProjectFileOnly(IAutosarProjectFile target) =>
            target != null && GetAutosarProjectFileRefs().Any(f => f != target) ? ElementCheckResult.Ok : ElementCheckResult.Empty;

        public void MoveToThisAutosarProjectFileOnly(IAutosarProjectFile target)
        {
            if (CanMoveToThisAutosarProjectFileOnly(target))
            {
                IList<IAutosarProjectFile> files = State.GetAutosarProjectFileRefs();
                files.Clear();
                files.Add(target);
            }
        }
    }

    /// <summary>An ECU configuration: an AUTOSAR root of its own, kept in the project.</summary>
    public interface IEcuConfiguration : IAutosar
    {
        EntityProperty<string> Name { get; }

        /// <summary>The system the configuration was derived from.</summary>
        EntityProperty<AUTOSAR.SystemTemplate.ISystem> SourceSystemRef { get; }

        EntityProperty<AUTOSAR.ECUCDescriptionTemplate.IEcucValueCollection> EcucValueCollectionRef { get; }

        /// <summary>The ECU extract of the configuration.</summary>
        EntityProperty<AUTOSAR.SystemTemplate.ISystem> EcuExtractSystemRef { get; }

        EntityProperty<bool> IsAsync { get; }

        void ReadAndRemoveCustomPropertiesFromAdminData(bool readName, bool removeOnly);

        void WriteCustomPropertiesToAdminData();
    }

    /// <summary>A graphical diagram of a composition.</summary>
    public interface IGraphicalCompositionDiagram : IBaseElement
    {
        EntityProperty<string> Name { get; }
    }

    /// <summary>Names and types of entities for messages.</summary>
    public static class ElementNameHelper
    {
        /// <summary>Gives the type name and short name of an entity.</summary>
        public static void GetMessageInfos(IBaseElement element, out string typeName, out string shortName)
        {
            typeName = element?.ElementType?.ToString() ?? string.Empty;
            shortName = element == null ? string.Empty : EntityNames.GetName(element);
        }

        /// <summary>Delays the creation of unique names until the result is disposed (the stand-in model makes none).</summary>
        public static IDisposable DelayUniqueNameCreation()
        {
            return new DelegateDisposable(() => { });
        }
    }

    /// <summary>Finds a display name of an entity.</summary>
    internal static class EntityNames
    {
        internal static string GetName(IBaseElement element)
        {
            switch (element)
            {
                case AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable referrable:
                    return referrable.ShortName.Value;
                case IAutosarProjectFile file:
                    return file.Uri.Value;
                case IImportExportFile file:
                    return file.Path.Value;
                case IEcuConfiguration ecuConfiguration:
                    return ecuConfiguration.Name.Value;
                case IImportExportGroup group:
                    return group.Name.Value;
                case IGraphicalCompositionDiagram diagram:
                    return diagram.Name.Value;
                case IProject project:
                    return project.Name.Value;
                default:
                    return element.ElementType?.ToString();
            }
        }
    }

    /// <summary>Runs an action on dispose.</summary>
    internal sealed class DelegateDisposable : IDisposable
    {
        private Action action;

        public DelegateDisposable(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            action?.Invoke();
            action = null;
        }
    }
}
